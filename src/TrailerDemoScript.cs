/*
 * Animates a looping demo scene from one running total of seconds. Child 0 of the object named
 * Player turns one full turn per second about negative z, while the floor texture scrolls one
 * width along x per second.
 */
using UnityEngine;

public class TrailerDemoScript : MonoBehaviour
{
	public GameObject player;
	public GameObject floor;
	public bool locked;
	float move = 0f;

	// Use this for initialization
	void Start ()
	{
		locked = true;
		player = GameObject.Find ("Player");
	}
	
	// Update is called once per frame
	void Update ()
	{
		move += Time.deltaTime;
		player.transform.GetChild (0).eulerAngles = new Vector3 (0f, 0f, -move * 360);
		floor.GetComponent<Renderer> ().material.SetTextureOffset ("_MainTex", new Vector2 (move, 0));
	}
}
