/*
 * Shrinks a block as the player approaches along its row or column, and eases it back to full size
 * otherwise.
 */
using UnityEngine;
using DG.Tweening;

public class BlockAnim : MonoBehaviour {

	public float proximityDefault = 1;
	public bool tooFar = true;
	public bool proximitySensorX = false;
	public bool proximitySensorY = false;
	public bool closing;
	public bool closed;
	float distMax = 36;
	float distance;

	void OnDestroy () {
	}

	// Update is called once per frame
	void Update () {
		bool pass = Mathf.RoundToInt (this.transform.position.x) == Mathf.RoundToInt (SharedData.player.gameObject.transform.position.x) && proximitySensorY
			|| Mathf.RoundToInt (this.transform.position.z) == Mathf.RoundToInt (SharedData.player.gameObject.transform.position.z) && proximitySensorX;
		distance = Vector3.SqrMagnitude (SharedData.player.transform.localPosition - this.transform.localPosition);
		if (distance < distMax && pass) {
			// distance is squared, so distMax 36 means a 6-unit radius. Scale is (d/36)², so d =
			// 18 gives 0.25 and d = 0 gives zero. The shrink lerp runs twice as fast as the
			// regrow.
			float v = Mathf.Pow(distance/distMax, 2);
			this.transform.localScale = Vector3.Lerp (this.transform.localScale, new Vector3 (v, v, v), Time.deltaTime * 10);
		} else {
			this.transform.localScale = Vector3.Lerp (this.transform.localScale, new Vector3 (1,1,1), Time.deltaTime * 5);
		}
	}
}
