/*
 * Drives the game camera: frames the current level, follows the player when the level asks for it,
 * plays the short camera sequences for items, doors and a stuck robot, and carries the rewind
 * screen effect. Declared with the members its callers use; the bodies come later.
 */
using System;
using UnityEngine;

public class CameraHandler : MonoBehaviour
{
	public Camera cam;

	public RewindEffect rewind;

	public bool follow;

	public void AdjustScreen(float time, Vector3 focus = default(Vector3))
	{
		throw new NotImplementedException();
	}

	public void Follow(bool value)
	{
		throw new NotImplementedException();
	}

	public void PlayerWinItemSequence(bool value)
	{
		throw new NotImplementedException();
	}

	public void PlayerStuckSequence(float time)
	{
		throw new NotImplementedException();
	}

	public void PlayerOpenDoorSequence(GameObject door)
	{
		throw new NotImplementedException();
	}
}
