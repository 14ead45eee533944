/*
 * Fills an undo-limit purchase popup with two store offers each time it is shown, greys out and
 * disables offers that can no longer be bought, and points gamepad focus at one of them. Both
 * purchase handlers close every popup page before asking the store to buy, so the popup disappears
 * whether or not a purchase starts. Offer one is blocked once owned or when time coins are
 * infinite; offer two is blocked only in the infinite case.
 */
using UnityEngine;
using UnityEngine.UI;

public class ExtendsUndoHandler : MonoBehaviour
{
	public MenuElement menuElement;

	public Text price_undo_limit_1;
	public Text price_undo_limit_2;

	public GameObject undo_limit_1;
	public GameObject undo_limit_2;

	// Use this for initialization
	void OnEnable () {

		// Init store values
		price_undo_limit_1.text = StoreManager.Instance.Get("undo_limit").GetPriceString();
		price_undo_limit_2.text = StoreManager.Instance.Get("undo_limit_2").GetPriceString();

		if(StoreManager.Instance.Get("undo_limit").GetBalance() > 0 ||  SharedData.gameplay.isTimeCoinsInfinit())
		{
			undo_limit_1.GetComponent<CanvasGroup>().alpha = 0.5f;
			undo_limit_1.GetComponent<Button>().interactable = false;
		}
		else
		{
			undo_limit_1.GetComponent<Button>().interactable = true;
			undo_limit_1.GetComponent<CanvasGroup>().alpha = 1;
		}

		if(SharedData.gameplay.isTimeCoinsInfinit())
		{
			undo_limit_2.GetComponent<CanvasGroup>().alpha = 0.5f;
			undo_limit_2.GetComponent<Button>().interactable = false;
		}
		else
		{
			undo_limit_2.GetComponent<Button>().interactable = true;
			undo_limit_2.GetComponent<CanvasGroup>().alpha = 1;
		}

		if(!SharedData.gameplay.isTimeCoinsInfinit())
		{
			// Both focus targets point at the same button, so pad navigation up or down lands on
			// the first offer unless time coins are infinite.
			menuElement.btnFocusBottom = undo_limit_1.GetComponent<Button> ();
			menuElement.btnFocusTop = undo_limit_1.GetComponent<Button> ();
		}
		else
		{
			menuElement.btnFocusBottom = undo_limit_2.GetComponent<Button> ();
			menuElement.btnFocusTop = undo_limit_2.GetComponent<Button> ();
		}

		menuElement.Focus ();
	}

	public void Get_undo_limit_1()
	{
		SharedData.tabMenu.RemovePagesType (MenuType.Popup, true);

		// Ownership is checked again at click time, because the button state was only set when the
		// popup opened.
		if(StoreManager.Instance.Get("undo_limit").GetBalance() <= 0 )
		{
			StoreManager.Instance.Get("undo_limit").Buy (string.Empty, true);
		}
	}

	public void Get_undo_limit_2()
	{
		SharedData.tabMenu.RemovePagesType (MenuType.Popup, true);

		if(!SharedData.gameplay.isTimeCoinsInfinit ())
		{
			StoreManager.Instance.Get("undo_limit_2").Buy (string.Empty, true);
		}
	}
}
