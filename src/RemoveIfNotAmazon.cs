/*
 * Destroys its own GameObject on Start, in every case.
 */
using UnityEngine;

public class RemoveIfNotAmazon : MonoBehaviour 
{
	void Start () 
	{
		Destroy (gameObject);
	}
}
