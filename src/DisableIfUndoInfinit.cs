/*
 * Each time it is enabled, recomputes whether a button is available: it disables and half-fades
 * the button when time coins are infinite, or, with disableIfZero set, when undoCount and undoMax
 * are both zero.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using Ixmefen.Utils;
using UnityEngine;
using UnityEngine.UI;

public class DisableIfUndoInfinit : MonoBehaviour
{
	public Button button;

	public CanvasGroup canvasGroup;

	public bool disableIfZero;

	private void OnEnable()
	{
		if (SharedData.gameplay.isTimeCoinsInfinit() || (disableIfZero && SharedData.savedSharedData.undoCount == 0 && SharedData.savedSharedData.undoMax == 0))
		{
			button.interactable = false;
			canvasGroup.alpha = 0.5f;
		}
		else
		{
			// The else branch restores full state, because the check runs again on every enable.
			button.interactable = true;
			canvasGroup.alpha = 1f;
		}
	}
}
