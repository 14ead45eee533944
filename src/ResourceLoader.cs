/*
 * Loads prefabs from Resources by path and hands them to a callback. Load answers at once;
 * LoadAsync answers one frame later from a coroutine. A missing prefab is logged and the callback
 * is not called.
 */
using System;
using System.Collections;
using Ixmefen.Utils;
using UnityEngine;

public class ResourceLoader : Singleton<ResourceLoader>
{
	public void Load(string path, Action<GameObject> callback)
	{
		GameObject prefab = Resources.Load<GameObject>(path);
		if (prefab == null)
		{
			Debug.LogError("ResourceLoader: no prefab at " + path);
			return;
		}
		if (callback != null)
		{
			callback(prefab);
		}
	}

	public void LoadAsync(string path, Action<GameObject> callback)
	{
		StartCoroutine(CoroutineLoad(path, callback));
	}

	private IEnumerator CoroutineLoad(string path, Action<GameObject> callback)
	{
		yield return null;
		Load(path, callback);
	}
}
