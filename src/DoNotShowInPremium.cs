/*
 * On enable, when focusButton is set, makes it both the top and bottom focus target of menuElement
 * and focuses it.
 */
using UnityEngine;
using UnityEngine.UI;

public class DoNotShowInPremium : MonoBehaviour
{
	public MenuElement menuElement;

	public Button focusButton;

	private void OnEnable()
	{
		base.gameObject.SetActive(true);
		if (focusButton != null)
		{
			menuElement.btnFocusBottom = focusButton;
			menuElement.btnFocusTop = focusButton;
			menuElement.Focus();
		}
	}
}
