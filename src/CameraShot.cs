/*
 * Holds inspector settings for a screenshot: a toggle, a name and a size.
 */
using UnityEngine;

public class CameraShot : MonoBehaviour {
	public bool on   = false;
	public string _name = "Screenshot";
	public int size   = 5;

	void Start () {

	}	
}
