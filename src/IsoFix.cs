/*
 * Orients the object along the main camera's forward direction, then rotates it by the fixPosition
 * Euler angles, -45 on X by default. This runs on enable, and also every frame while active is
 * set, but only when fix is true.
 */
using UnityEngine;

public class IsoFix : MonoBehaviour
{
	public bool active;

	public bool fix = true;

	public Vector3 fixPosition = new Vector3(-45f, 0f, 0f);

	private void OnEnable()
	{
		Fix();
	}

	private void Update()
	{
		if (active)
		{
			Fix();
		}
	}

	private void Fix()
	{
		if (fix)
		{
			base.transform.rotation = Quaternion.LookRotation(Camera.main.transform.forward) * Quaternion.Euler(fixPosition);
		}
	}
}
