using UnityEngine;

public class AutoNameScreenShot : MonoBehaviour {

	public CameraShot camerashot;
	// Use this for initialization
	public void  Start () {
		camerashot._name = name;
	}
		
}
