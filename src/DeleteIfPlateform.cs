/*
 * On Awake, deactivates its object when the platform field is ANDROID and destroys it unless
 * hideOnly is set. Any other platform value activates the object.
 */
using UnityEngine;

using Ixmefen.Utils;


public class DeleteIfPlateform : MonoBehaviour {
	public enum GamePlatform    { IOS = 1, ANDROID = 2, WSA = 3, ANDROID_TV = 4, APPLE_TV = 5, AMAZON = 6, PROXIMUS = 7, DAZZLE = 8, PREMIUM = 9 };
	public bool hideOnly = false;
	public GamePlatform platform;
	
	void Awake ()
	{
		if (platform == GamePlatform.ANDROID) {
			gameObject.SetActive(false);
			if (!hideOnly) {
				Destroy(gameObject);
			}
		} else {
			gameObject.SetActive(true);
		}
		
	}
	
}
