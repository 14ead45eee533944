/*
 * Prepares a spawned prefab each time it is enabled. Every non-null PickOneGameObject entry is
 * turned off, then the one a ShuffleBag returns is turned on. DisableOnBatterySaver entries follow
 * SharedData.quality. When DestroyOnUnfocus has entries, OnDestroyOnUnfocus is added to the world
 * manager's beforeLoadingNewPrefab event; it waits destroyDelay seconds and then destroys those
 * entries, while OnDisable stops the wait and removes the handler.
 */
using UnityEngine;
using System.Collections;

public class PrefabData : MonoBehaviour {
	
	public Level level;
	public string uid;
	public GameObject[] PickOneGameObject;
	public GameObject[] DisableOnBatterySaver;
	public float	destroyDelay	= 3.0f;
	public GameObject[] DestroyOnUnfocus;

	void Start()
	{
	}
	
	public void OnDestroyOnUnfocus()
	{
		StartCoroutine("DestroyElements");
	}

	IEnumerator DestroyElements()
	{
		yield return new WaitForSeconds(destroyDelay);
		
		if (this.gameObject != null)
		{
			foreach (GameObject element in DestroyOnUnfocus)
			{
				Destroy(element);
			}
		}
	}

	void OnDisable()
	{
		// This is the same length test as OnEnable, so the handler is only removed when it was
		// added.
		if (DestroyOnUnfocus.Length > 0)
		{
			StopCoroutine("DestroyElements");
			// unregister event
			SharedData.worldManager.beforeLoadingNewPrefab -= OnDestroyOnUnfocus;
		}
	}

	void OnEnable()
	{
		if (DestroyOnUnfocus.Length > 0)
		{
			// subscribe event
			SharedData.worldManager.beforeLoadingNewPrefab += OnDestroyOnUnfocus;
		}

		if (PickOneGameObject.Length > 0)
		{
			ShuffleBag<GameObject> randomBag = new ShuffleBag<GameObject>(PickOneGameObject);
			
			foreach(GameObject pickableGameObject in PickOneGameObject)
			{
				if (pickableGameObject)
					Ixmefen.Utils.Tools.Enabled(pickableGameObject, false);
			}
			
			Ixmefen.Utils.Tools.Enabled(randomBag.Next(), true);
		}

		foreach(GameObject gameObjectToDisable in DisableOnBatterySaver)
		{
			if (gameObjectToDisable)
			{
				// Quality 0 or 1 turns these entries off; quality 2 or higher turns them on.
				if (SharedData.quality < 2)
					Ixmefen.Utils.Tools.Enabled(gameObjectToDisable, false);
				else
					Ixmefen.Utils.Tools.Enabled(gameObjectToDisable, true);
			}
		}
	}
}
