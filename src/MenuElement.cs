/*
 * Marks a menu tab or page with the first and last of its controls, so a gamepad can jump into
 * the page from the tab bar (top) or from the footer (bottom). Focus and FocusBottom select that
 * control and return true only when a pad is in use and the control is shown and interactable.
 */
using UnityEngine;
using UnityEngine.UI;

public class MenuElement : MonoBehaviour
{
	public Button btnFocusTop;

	public Button btnFocusBottom;

	public bool Focus()
	{
		return SelectButton(btnFocusTop);
	}

	public bool FocusBottom()
	{
		return SelectButton(btnFocusBottom);
	}

	private bool SelectButton(Button button)
	{
		if (!SharedData.usePad)
		{
			return false;
		}
		if (button == null || !button.gameObject.activeInHierarchy || !button.interactable)
		{
			return false;
		}
		button.Select();
		return true;
	}
}
