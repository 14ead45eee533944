/*
 * Destroys its GameObject lifetime seconds after it starts. The lifetime may be set right after
 * AddComponent, since the countdown begins in Start.
 */
using UnityEngine;

public class DestroyAfterTime : MonoBehaviour
{
	public float lifetime = 1f;

	private void Start()
	{
		Object.Destroy(base.gameObject, lifetime);
	}
}
