/*
 * Shows a skin avatar loaded from Resources by skin name. On request it closes popups, then after
 * one second opens the Customize tab and highlights that skin.
 */
using UnityEngine;
using UnityEngine.UI;

public class UINewSkin : MonoBehaviour
{
	public string skinName;

	public UnityEngine.UI.Image skinImage;

	public void UpdateSkinImage(string _skinName)
	{
		this.skinName = _skinName;
		this.skinImage.sprite = Resources.Load<Sprite>("SkinsAvatar/avatar_" + _skinName);
	}

	public void HighlightAndShowSkin()
	{
		SharedData.tabMenu.RemovePagesType(MenuType.Popup, true);
		Ixmefen.Utils.Tools.Delay(1f, delegate
		{
			SharedData.tabMenu.ShowMenu(TabName.Customize, false);
			SharedData.tabMenu.shopSkin.HighlightAndShowSkin(this.skinName);
		});
	}
}
