/*
 * In pad mode, a button marked preSelect becomes its menu's focus target on enable, and each
 * selection of it is recorded as the tab menu's last selected button.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class UiMemorySelection : MonoBehaviour, ISelectHandler
{
	public MenuElement menuElement;

	public bool preSelect;

	public void OnEnable()
	{
		if (SharedData.usePad && this.menuElement != null && this.preSelect)
		{
			this.menuElement.btnFocusTop = base.GetComponent<UnityEngine.UI.Button>();
			this.menuElement.Focus();
		}
	}

	public void OnSelect(BaseEventData eventData)
	{
		if (SharedData.usePad)
		{
			SharedData.tabMenu.DelcareLastSelectedButton(base.gameObject);
		}
	}
}
