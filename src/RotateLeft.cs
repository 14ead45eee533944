/*
 * Spins the object about its local y axis at −10 × Speed degrees per second, the opposite way to
 * RotateRight; Speed 1 turns −360° in 36 seconds.
 */
using UnityEngine;

public class RotateLeft : MonoBehaviour 
{
	public float Speed = 1f;
	
	private Transform _MyTransform;
	private const float _MyRotationRate = -10f;
	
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
