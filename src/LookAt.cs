/*
 * Each frame turns the object to face target, then applies the fix Euler offset in local space.
 * When no target is set, OnEnable falls back to the player's GameObject.
 */
using UnityEngine;

public class LookAt : MonoBehaviour
{
	public GameObject target;

	public Vector3 fix;

	public Quaternion rot;

	public void OnEnable()
	{
		if (target == null && SharedData.player.gameObject)
		{
			target = SharedData.player.gameObject;
		}
	}

	private void Update()
	{
		if (target != null)
		{
			base.transform.LookAt(target.transform);
			base.transform.localRotation *= Quaternion.Euler(fix);
		}
	}
}
