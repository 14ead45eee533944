/*
 * Spins the object about its local y axis at 10 × Speed degrees per second, scaled by
 * Time.deltaTime; Speed 2 gives 20° per second at any frame rate.
 */
using UnityEngine;

public class RotateRight : MonoBehaviour 
{
	public float Speed = 1f;
	
	private Transform _MyTransform;
	private const float _MyRotationRate = 10f;
	
	void Start () 
	{
		_MyTransform = GetComponent <Transform>();
	}
	
	void Update () 
	{
		float someAngleThisFrame = (Time.deltaTime * _MyRotationRate) * Speed;
		_MyTransform.Rotate(0, someAngleThisFrame, 0);
	}
}
