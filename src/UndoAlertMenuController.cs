/*
 * Switches an undo alert between two messages, restoring each message's alpha to full before
 * showing it. Enabling the alert always starts at the first message, and HideAll hides both and
 * closes the reload-undos page.
 */
using UnityEngine;
using UnityEngine.UI;
using Ixmefen.Utils;
using I2.Loc;

public class UndoAlertMenuController : MonoBehaviour {

	public GameObject message1;
	public GameObject message2;
	public GameObject box;

	void OnEnable () {
		message1.GetComponent<CanvasGroup> ().alpha = 1f;
		ShowMessage1 ();
	}

	public void ShowMessage2(){
		message2.GetComponent<CanvasGroup> ().alpha = 1f;
		Tools.Enabled (message1, false);
		Tools.Enabled (message2, true);
	}

	public void ShowMessage1(){
		message1.GetComponent<CanvasGroup> ().alpha = 1f;
		Tools.Enabled (message1, true);
		Tools.Enabled (message2, false);
	}

	public void HideAll(){
		Tools.Enabled (message1, false);
		Tools.Enabled (message2, false);
		SharedData.tabMenu.RemovePages (TabUIController.ReloadUndosPageName);
	}
}
