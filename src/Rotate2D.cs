/*
 * Spins the object about its local z axis at 10 × Speed degrees per second; Speed 3 at 60 fps
 * turns 0.5° a frame.
 */
using UnityEngine;

public class Rotate2D : MonoBehaviour 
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
		_MyTransform.Rotate(0, 0, someAngleThisFrame);
	}
}
