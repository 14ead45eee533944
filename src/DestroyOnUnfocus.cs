/*
 * While enabled, listens to the world manager's beforeLoadingNewPrefab event and, when it fires,
 * destroys its own GameObject after destroyDelay seconds.
 */
using UnityEngine;

public class DestroyOnUnfocus : MonoBehaviour
{
	public float destroyDelay = 3f;

	public void OnDestroyOnUnfocus()
	{
		if (base.gameObject != null)
		{
			Object.Destroy(base.gameObject, destroyDelay);
		}
	}

	private void OnDisable()
	{
		if (base.gameObject != null)
		{
			SharedData.worldManager.beforeLoadingNewPrefab -= OnDestroyOnUnfocus;
		}
	}

	private void OnEnable()
	{
		SharedData.worldManager.beforeLoadingNewPrefab += OnDestroyOnUnfocus;
	}
}
