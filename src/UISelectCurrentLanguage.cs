/*
 * On enable, finds the language button under findInThis whose langue matches I2's current language
 * and makes it the menu's top focus target.
 */
using UnityEngine;

public class UISelectCurrentLanguage : MonoBehaviour
{
	public GameObject findInThis;

	public MenuElement menuElement;

	private void OnEnable()
	{
		UiLanguageValue[] array = this.findInThis.GetComponentsInChildren<UiLanguageValue>();
		for (int i = 0; i < array.Length; i++)
		{
			UiLanguageValue uiLanguageValue = array[i];
			// If several buttons match, each one is focused in turn and the last one wins.
			if (uiLanguageValue.langue == I2.Loc.LocalizationManager.CurrentLanguage)
			{
				this.menuElement.btnFocusTop = uiLanguageValue.gameObject.GetComponent<UnityEngine.UI.Button>();
				this.menuElement.Focus();
			}
		}
	}
}
