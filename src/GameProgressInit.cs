/*
 * Switches between a progress panel and an alert panel. While the alert is up the canvas group
 * stops taking input, and enabling the object always starts with the alert hidden and the progress
 * panel shown and taking input.
 */
using UnityEngine;
using Ixmefen.Utils;

public class GameProgressInit : MonoBehaviour
{

	public GameObject AlertMenu;
	public GameObject GameProgressMenu;
	public CanvasGroup canvaGroup;

	// Use this for initialization
	void OnEnable ()
	{
		HideAlertMenu ();
	}

	public void ShowAlertMenu()
	{
		Tools.Enabled (AlertMenu, true);
		Tools.Enabled (GameProgressMenu, false);
		canvaGroup.interactable = false;
	}

	public void HideAlertMenu()
	{
		Tools.Enabled (AlertMenu, false);
		Tools.Enabled (GameProgressMenu, true);
		canvaGroup.interactable = true;
	}
}
