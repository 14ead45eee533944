/*
 * Destroys its GameObject once the attached ParticleSystem's duration has elapsed after Start.
 */
using UnityEngine;

public class DestroyParticles : MonoBehaviour
{
	private void Start()
	{
		Object.Destroy(base.gameObject, GetComponent<ParticleSystem>().duration);
	}
}
