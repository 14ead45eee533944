/*
 * Destroys its own GameObject on Start, in every case.
 */
using UnityEngine;

public class RemoveIfNotAppleTV : MonoBehaviour 
{
	public GameObject ActivateIfAppleTV;

	void Start () 
	{
		Destroy (gameObject);
	}
}
