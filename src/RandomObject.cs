/*
 * On Start, activates randomGameObject with a one-in-five chance, and only when
 * _SavedSharedData.Exists() is true; otherwise it deactivates it.
 */
using UnityEngine;

public class RandomObject : MonoBehaviour
{
	public GameObject randomGameObject;

	void Start()
	{
		randomGameObject.SetActive (Random.Range (0, 10) <= 1 && _SavedSharedData.Exists());
	}
}
