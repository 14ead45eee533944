/*
 * The tab menu and its pages and popups: opens and closes the menu, switches tabs, shows popups
 * and alerts, keeps the shared page data, the currencies (bits, keys) and the undo limit, the
 * shops' buy and apply actions, and the social reports. Declared with the members its callers
 * use; the bodies come later.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class TabUIController : MonoBehaviour
{
	public MenuStatus menuStatus = MenuStatus.Closed;

	public Dictionary<string, object> data = new Dictionary<string, object>();

	public event Action onCancel;

	public GameObject[] tabs;

	public int prevTabId;

	public GameObject lastSelectedButton;

	public CanvasGroup gMenuUi;

	public GameObject cameraUI3DHandler;

	public GameObject UndoHelp;

	public GameObject screenDim;

	public ShopSkin shopSkin;

	public DiscoverSkin crossPromotion;

	public Toggle SettingMusic;

	public Toggle SettingSoundFX;

	public Toggle SettingCloudSave;

	public bool freeSolution;

	public bool shareScreenshotAvailable;

	public string shareUid;

	public string shareText;

	public string shareTextFB;

	public static void ConnectSocial(Text status, Action onDone, bool useSaveGames)
	{
		throw new NotImplementedException();
	}

	public void SetupIAPs()
	{
		throw new NotImplementedException();
	}

	public void ShowMenu(int tabId)
	{
		throw new NotImplementedException();
	}

	public void ShowMenu(TabName tab, bool flag)
	{
		throw new NotImplementedException();
	}

	public void ToggleMenu()
	{
		throw new NotImplementedException();
	}

	public void Submit()
	{
		throw new NotImplementedException();
	}

	public void RemoveAllPages()
	{
		throw new NotImplementedException();
	}

	public void RemovePages(string pageName)
	{
		throw new NotImplementedException();
	}

	public void RemovePagesType(MenuType type, bool flag = false)
	{
		throw new NotImplementedException();
	}

	public void ShowPopup(PopupName name, string arg = "")
	{
		throw new NotImplementedException();
	}

	public void ShowAlert(AlertType type, string message)
	{
		throw new NotImplementedException();
	}

	public void DelayCall(string id, float delay, Action callback)
	{
		throw new NotImplementedException();
	}

	public void DelcareLastSelectedButton(GameObject button)
	{
		throw new NotImplementedException();
	}

	public int GetStars(string levelUid)
	{
		throw new NotImplementedException();
	}

	public int GetBits()
	{
		throw new NotImplementedException();
	}

	public int GetKeys()
	{
		throw new NotImplementedException();
	}

	public void AddBits(int amount)
	{
		throw new NotImplementedException();
	}

	public void RemoveBits(int amount)
	{
		throw new NotImplementedException();
	}

	public void AddKeys(int amount)
	{
		throw new NotImplementedException();
	}

	public void RefreshCurrency()
	{
		throw new NotImplementedException();
	}

	public void RefillUndo()
	{
		throw new NotImplementedException();
	}

	public int GetCurrentUndoMaxLevel()
	{
		throw new NotImplementedException();
	}

	public int GetUndoMax(int level)
	{
		throw new NotImplementedException();
	}

	public void FreeUndoLimit(bool flag)
	{
		throw new NotImplementedException();
	}

	public void ShowReloadUndo()
	{
		throw new NotImplementedException();
	}

	public void ShowExtendUndo()
	{
		throw new NotImplementedException();
	}

	public void RestartLevel()
	{
		throw new NotImplementedException();
	}

	public void ShowLevel(string levelUid)
	{
		throw new NotImplementedException();
	}

	public void BuySkin(StoreProduct product)
	{
		throw new NotImplementedException();
	}

	public void ApplySkin(StoreProduct product)
	{
		throw new NotImplementedException();
	}

	public void BuyCurrencyPack(StoreProduct product)
	{
		throw new NotImplementedException();
	}

	public void BuyBundle(StoreProduct product)
	{
		throw new NotImplementedException();
	}

	public void GetFreeSkin()
	{
		throw new NotImplementedException();
	}

	public void ShowFirstBlockedState()
	{
		throw new NotImplementedException();
	}

	public void TakeScreenshot(float delay)
	{
		throw new NotImplementedException();
	}

	public void MintFactory()
	{
		throw new NotImplementedException();
	}

	public void Achievement(string id, float percent)
	{
		throw new NotImplementedException();
	}

	public void LeaderBoardScore(long score)
	{
		throw new NotImplementedException();
	}

	public void PromptInviteFirendsFacebook()
	{
		throw new NotImplementedException();
	}

	public void ShowRecivedBits(int amount)
	{
		throw new NotImplementedException();
	}

	public void ShowWeelOfFortune()
	{
		throw new NotImplementedException();
	}

	public void ShowHackDoorTimer()
	{
		throw new NotImplementedException();
	}

	public void HideHackDoorTimer()
	{
		throw new NotImplementedException();
	}

	public void UpdateUiQualityText()
	{
		throw new NotImplementedException();
	}
}
