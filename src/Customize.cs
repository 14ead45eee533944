/*
 * Shows the currently selected skin inside skinObject for the UI. On enable it removes any
 * previous preview, looks up the saved skin's store product and asynchronously loads the "Skins/"
 * prefab with that item id. The loaded prefab is instantiated as a child with its MainPlayer
 * marked as shown in the UI. Disabling and destroying both remove the preview.
 */
using System.Runtime.CompilerServices;
using Ixmefen.Utils;
using UnityEngine;

public class Customize : MonoBehaviour
{
	public GameObject skinObject;

	private void OnDestroy()
	{
		// Only the first child is removed, so one preview at a time is assumed.
		if (skinObject.transform.childCount != 0)
		{
			UnityEngine.Object.Destroy(skinObject.transform.GetChild(0).gameObject);
		}
	}

	private void OnDisable()
	{
		OnDestroy();
	}

	private void OnEnable()
	{
		OnDestroy();
		StoreProduct storeProduct = Singleton<StoreManager>.Instance.Get(SharedData.savedSharedData.currentSkin);
		Singleton<ResourceLoader>.Instance.LoadAsync("Skins/" + storeProduct.ItemId, delegate(GameObject go)
		{
			GameObject skin = UnityEngine.Object.Instantiate(go);
			// Marking shownInUi makes MainPlayer's Update return early, so the preview never moves
			// or plays sounds.
			skin.GetComponent<MainPlayer>().shownInUi = true;
			skin.tag = "Untagged";
			skin.transform.SetParent(skinObject.transform, false);
			skin.transform.localPosition = new Vector3(0f, 0f, 0f);
			skin.transform.localScale = new Vector3(1f, 1f, 1f);
			skin.SetActive(true);
		});
	}
}
