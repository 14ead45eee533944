/*
 * Screen effect shown on the camera while the player rewinds: the ramp offset and fade are tweened
 * in and out by Gameplay, and the component is switched on and off with enabled.
 */
using UnityEngine;

public class RewindEffect : MonoBehaviour
{
	public float rampOffset;

	public float fade;
}
