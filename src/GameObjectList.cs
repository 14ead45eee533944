/*
 * Looks up a scene object by name through two parallel lists, where each name pairs with the
 * object at the same index.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class GameObjectList : MonoBehaviour {

	public List<string> gameObjectNames;
	public List<GameObject> gameObjects;

	/// <summary>
	/// Returns the first match for duplicate names and null for unknown names.
	/// </summary>
	public GameObject GetGameObject(string item)
	{
		int index = gameObjectNames.IndexOf(item);

		if (index != -1)
			return gameObjects[index];
		else
			return null;

	}

}
