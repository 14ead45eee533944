/*
 * Polls every 0.1 seconds until SharedData.player exists, then subscribes to its onStop event to
 * show the player's position.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class PlayerPosition : MonoBehaviour
{
	public Text text;

	private void Start()
	{
		StartCoroutine("waitForPlayer");
	}

	private IEnumerator waitForPlayer()
	{
		while (!SharedData.player)
		{
			yield return new WaitForSeconds(0.1f);
		}
		SharedData.player.onStop += getPosition;
	}

	private void getPosition()
	{
		// Produces text such as "3x : 5y" from the position's x and y.
		text.text = SharedData.player.position.x + "x : " + SharedData.player.position.y + "y";
	}
}
