/*
 * Each frame while go is off, there is a 2-in-100 chance to turn it on at a random yaw. The light
 * then follows curve from off/offMax near 1 down to 0, times 5, over 5–14 frames. After that, go
 * turns off.
 */
using UnityEngine;

public class blinkThunder : MonoBehaviour
{ 
	public GameObject go;
	public Light gol;
	public AnimationCurve curve;
	public int offMax;
	public int off = 0;

	void Update ()
	{
		if (go.activeSelf && off <= 0)
			go.SetActive (false);
		else if (go.activeSelf)
		{
			off--;
			gol.intensity = curve.Evaluate ((float)off / (float)offMax) * 5;
		}
		else if (!go.activeSelf && Random.Range (0, 100) < 2)
		{
			transform.Rotate (Vector3.up, Random.Range (0f, 360f));
			go.SetActive (true);
			gol.intensity = 0;
			offMax = Random.Range (5, 15);
			off = offMax;
		}
	}
}
