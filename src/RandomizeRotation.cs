/*
 * Gives the object a random whole-degree yaw from 0 to 359 on Start, keeping its current x and z
 * Euler angles.
 */
using UnityEngine;

public class RandomizeRotation : MonoBehaviour {

	// Use this for initialization
	void Start () {
		transform.localRotation = Quaternion.Euler(transform.eulerAngles.x, 
		                                           Random.Range(0, 360), 
		                                           transform.eulerAngles.z);
	}	
}
