/*
 * Each time it is enabled, turns off every non-null entry of PickOneGameObject through
 * Tools.Enabled, then turns on the one returned by a ShuffleBag built from the same array; an
 * empty array does nothing.
 */
using UnityEngine;

public class SelectRandomGameObject : MonoBehaviour {
	
	public GameObject[] PickOneGameObject;

	void OnEnable()
	{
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
	}
}
