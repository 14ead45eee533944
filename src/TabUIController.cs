/*
 * The tab menu and its pages and popups. The menu shows one tab page at a time (tabs 0-5 by
 * TabName); popups (one page per PopupName, the level page and the alert) stack on top of it and
 * also show while the menu is closed. menuStatus is Open while the menu or any popup is shown.
 * ToggleMenu closes the top popup, else closes the menu, else opens the menu on the last tab;
 * onCancel is raised when the player backs out of pages (Back, RemoveAllPages), never from
 * ToggleMenu, because the alert box answers onCancel with ToggleMenu.
 * It also keeps the shared page data, the currencies (bits, keys), the undo limit tiers, the
 * store set-up and the delivery of purchases, the shops' buy and apply actions, the door popup
 * actions (keys, bits, hack), the share buttons, the settings handlers and the social reports.
 * Undo tiers: the free ladder gives a limit of 3, then 5, then 10 (FreeUndoLimit, the rewards in
 * Gameplay ask for undoMax <= 3 and <= 5); "undo_limit" raises it to 20 and "undo_limit_2"
 * makes time coins infinite, shown as the full gauge of 30.
 * Nothing here relies on Awake: InitializeGame calls in before this component's own Awake.
 */
using System;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;
using DG.Tweening;
using GooglePlayGames;
using I2.Loc;
using Ixmefen.Utils;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class TabUIController : MonoBehaviour
{
	public const int TabCount = 6;

	public const string ReloadUndosPageName = "Reload Undos";

	public const string LevelPageName = "Level";

	// Limits reached one after the other for free.
	private static readonly int[] FreeUndoSteps = new int[] { 3, 5, 10 };

	// Limit per purchased tier: 1 = "undo_limit", 2 = "undo_limit_2" (infinite, full gauge).
	private static readonly int[] UndoTierMax = new int[] { 10, 20, 30 };

	// Length of a door hack.
	private const int DoorHackHours = 24;

	private static readonly string[] QualityNames = new string[] { "Auto", "Low", "Medium", "High", "Ultra" };

	private class OpenPage
	{
		public GameObject page;

		public MenuType type;

		public string name;
	}

	public MenuStatus menuStatus = MenuStatus.Closed;

	public Dictionary<string, object> data = new Dictionary<string, object>
	{
		{ "SelectedLevel", string.Empty },
		{ "DoorKey", 1 }
	};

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

	// Tab menu container (tab bar and tab pages); shown while the menu is open.
	public GameObject menuRoot;

	// Page of each tab, indexed by TabName.
	public GameObject[] tabPages = new GameObject[TabCount];

	// Page of each popup, indexed by PopupName (0-23); missing entries are skipped with a log.
	public GameObject[] popups = new GameObject[24];

	// Level info page opened by ShowLevel; its buttons call PlayLevel(gameMode).
	public GameObject levelPage;

	public Text levelPageTitle;

	public AlertBox alertBox;

	public UINewSkin newSkinPopup;

	public RefreshFooterBar[] footerBars;

	public TimeCoinsVisualizer[] timeCoinsVisualizers;

	public GameObject hackDoorTimer;

	public Text hackDoorTimerText;

	public Text receivedBitsText;

	public Text qualityText;

	public string screenshotFileName = "share_screenshot.png";

	public string appInviteUrl = "https://invite.example/app";

	public string sharePictureUrl = "https://invite.example/share.jpg";

	private readonly List<OpenPage> openPages = new List<OpenPage>();

	private bool menuOpen;

	private bool hackTimerShown;

	private bool mintReported;

	private StoreManager subscribedStore;

	// The tab shown while the menu is open, TabName.None when it is closed.
	public TabName CurrentTab
	{
		get { return menuOpen ? (TabName)prevTabId : TabName.None; }
	}

	private void Start()
	{
		// Pages the scene left on are hidden, unless something already opened them.
		if (!menuOpen)
		{
			HideTabPages();
			Tools.Enabled(menuRoot, false);
		}
		if (popups != null)
		{
			foreach (GameObject page in popups)
			{
				if (page != null && FindOpen(page) == null)
				{
					Tools.Enabled(page, false);
				}
			}
		}
		if (levelPage != null && FindOpen(levelPage) == null)
		{
			Tools.Enabled(levelPage, false);
		}
		if (!hackTimerShown)
		{
			Tools.Enabled(hackDoorTimer, false);
		}
		UpdateStatus();
	}

	private void Update()
	{
		if (hackTimerShown)
		{
			UpdateHackDoorTimerText();
		}
	}

	private void OnDestroy()
	{
		if (subscribedStore != null)
		{
			Unsubscribe(subscribedStore);
			subscribedStore = null;
		}
	}

	#region Social and store set-up

	public static void ConnectSocial(Text status, Action onDone, bool useSaveGames)
	{
		GoogleCloud.GooglePlaySignup(status, delegate
		{
			bool connected = GoogleCloud.Data.connected;
			SharedData.isSocialConnected = connected;
			SharedData.googlePlayConnected = connected;
			if (connected && onDone != null)
			{
				onDone();
			}
		}, useSaveGames);
	}

	public void SetupIAPs()
	{
		StoreManager store = Singleton<StoreManager>.Instance;
		// The store outlives the scene: a reloaded scene only moves the handlers to the new menu.
		Unsubscribe(store);
		store.OnMarketPurchase += OnMarketPurchase;
		store.OnMarketPurchaseStart += OnMarketPurchaseStart;
		store.OnMarketPurchaseCancelled += OnMarketPurchaseCancelled;
		store.OnUnexpectedStoreError += OnUnexpectedStoreError;
		store.OnRestoreTransactionsFinished += OnRestoreTransactionsFinished;
		subscribedStore = store;
		if (!store.IsInitalized())
		{
			store.Initialize(IAPs.Setup());
		}
	}

	private void Unsubscribe(StoreManager store)
	{
		store.OnMarketPurchase -= OnMarketPurchase;
		store.OnMarketPurchaseStart -= OnMarketPurchaseStart;
		store.OnMarketPurchaseCancelled -= OnMarketPurchaseCancelled;
		store.OnUnexpectedStoreError -= OnUnexpectedStoreError;
		store.OnRestoreTransactionsFinished -= OnRestoreTransactionsFinished;
	}

	// Owned products come back through ProcessPurchase; this only reports the answer.
	private void OnRestoreTransactionsFinished(bool success)
	{
		Debug.Log("[Store] restore purchases finished: " + success);
	}

	private void OnMarketPurchaseStart(StoreProduct product)
	{
		Debug.Log("[Store] purchase started: " + product.ItemId);
		if (SharedData.analytics != null && SharedData.savedSharedData != null)
		{
			SharedData.analytics.LogEvent("Store", "Start." + product.ItemId);
		}
	}

	private void OnMarketPurchaseCancelled(StoreProduct product)
	{
		Debug.Log("[Store] purchase not completed: " + (product != null ? product.ItemId : "unknown product"));
		if (SharedData.analytics != null && SharedData.savedSharedData != null)
		{
			SharedData.analytics.LogEvent("Store", "Cancelled." + (product != null ? product.ItemId : "unknown"));
		}
	}

	private void OnUnexpectedStoreError(int error)
	{
		Debug.LogError("[Store] store unavailable, error " + error);
	}

	// Grants what a paid product holds, then saves.
	private void OnMarketPurchase(StoreProduct product)
	{
		_SavedSharedData save = SharedData.savedSharedData;
		if (product == null || save == null)
		{
			return;
		}
		Debug.Log("[Store] purchase delivered: " + product.ItemId);
		IAPs.IAPType type = (product.Type is IAPs.IAPType) ? (IAPs.IAPType)product.Type : IAPs.IAPType.Skin;
		switch (type)
		{
			case IAPs.IAPType.BitsPack:
			{
				PriceData price = product.Tag as PriceData;
				int bits = (price != null) ? price.price : 0;
				AddBits(bits);
				ShowRecivedBits(bits);
				break;
			}
			case IAPs.IAPType.Bundle:
			{
				BundlePackage bundle = product.Tag as BundlePackage;
				if (bundle != null)
				{
					foreach (string skin in bundle.skinPack)
					{
						UnlockSkin(skin);
					}
					AddBits(bundle.bits);
					ShowRecivedBits(bundle.bits);
				}
				break;
			}
			case IAPs.IAPType.Skin:
				UnlockSkin(product.ItemId);
				ShowNewSkin(product.ItemId);
				RefreshShopSkin(product);
				break;
			case IAPs.IAPType.UndoUpgrade:
				if (product.Upgrade >= 2)
				{
					SetTimeCoinsInfinite();
				}
				else
				{
					save.undoMax = Mathf.Max(save.undoMax, UndoTierMax[1]);
					save.undoCount = save.undoMax;
				}
				RefreshUndoUi(true);
				ShowPopup(PopupName.UpgradedUndo, string.Empty);
				break;
			case IAPs.IAPType.Gate:
				OpenPremiumDoor(product.Tag as string);
				break;
			case IAPs.IAPType.GateAndUndoUpgrade:
				SetTimeCoinsInfinite();
				RefreshUndoUi(true);
				OpenPremiumDoor(product.Tag as string);
				break;
		}
		AddCount(AnalyticsData.VirtualGoodsBought, 1L);
		RefreshCurrency();
		Save();
	}

	private void SetTimeCoinsInfinite()
	{
		_SavedSharedData save = SharedData.savedSharedData;
		save.timeCoinsInfinite = 1;
		save.undoMax = UndoTierMax[2];
		save.undoCount = save.undoMax;
	}

	// Marks the premium door ("<level uid>d<tag id>") open and opens it at once in the current level.
	private void OpenPremiumDoor(string doorId)
	{
		if (string.IsNullOrEmpty(doorId))
		{
			return;
		}
		SharedData.savedSharedData.doors[doorId] = 1;
		int tagId;
		string levelUid = Tools.Before(doorId, "d");
		if (!int.TryParse(Tools.After(doorId, "d"), out tagId))
		{
			return;
		}
		if (SharedData.worldManager != null && SharedData.worldManager.level != null && SharedData.worldManager.level.uid == levelUid && SharedData.gameplay != null)
		{
			bool first = true;
			foreach (BlockData b in SharedData.worldManager.level.blocks)
			{
				if (b.type == (char)Elements.doorPremium && b.tagId == tagId)
				{
					SharedData.gameplay.AnimOpenDoor(b, first, false, true);
					first = false;
				}
			}
		}
	}

	#endregion

	#region Menu, tabs and pages

	public void ShowMenu(int tabId)
	{
		if (tabId < 0 || tabId >= TabCount)
		{
			return;
		}
		OpenTab(tabId);
	}

	// keepPopups false closes the popups first, so the tab is what the player sees.
	public void ShowMenu(TabName tab, bool keepPopups)
	{
		if (tab == TabName.None)
		{
			return;
		}
		if (!keepPopups)
		{
			CloseAllPopups();
		}
		OpenTab((int)tab);
	}

	public void ToggleMenu()
	{
		if (openPages.Count > 0)
		{
			ClosePage(openPages[openPages.Count - 1]);
		}
		else if (menuOpen)
		{
			CloseMenu();
		}
		else
		{
			OpenTab(Mathf.Clamp(prevTabId, 0, TabCount - 1));
		}
	}

	// Close button: the player backs out of the top page. Listeners of onCancel answer first (the
	// alert box closes itself); if none closed anything, the top page (or the menu) is closed.
	public void Back()
	{
		if (openPages.Count == 0 && !menuOpen)
		{
			return;
		}
		int before = openPages.Count;
		bool wasOpen = menuOpen;
		RaiseCancel();
		if (openPages.Count == before && menuOpen == wasOpen)
		{
			ToggleMenu();
		}
	}

	public void Submit()
	{
		GameObject selected = EventSystem.current.currentSelectedGameObject;
		if (selected == null)
		{
			selected = lastSelectedButton;
		}
		if (selected == null || !selected.activeInHierarchy)
		{
			return;
		}
		Button button = selected.GetComponent<Button>();
		if (button != null)
		{
			if (button.interactable)
			{
				button.onClick.Invoke();
			}
			return;
		}
		Toggle toggle = selected.GetComponent<Toggle>();
		if (toggle != null && toggle.interactable)
		{
			toggle.isOn = !toggle.isOn;
		}
	}

	public void RemoveAllPages()
	{
		RaiseCancel();
		CloseAll();
	}

	public void RemovePages(string pageName)
	{
		for (int i = openPages.Count - 1; i >= 0; i--)
		{
			if (i < openPages.Count && (openPages[i].name == pageName || openPages[i].page.name == pageName))
			{
				ClosePage(openPages[i]);
			}
		}
		if (menuOpen)
		{
			GameObject tabPage = GetTabPage(prevTabId);
			if (((TabName)prevTabId).ToString() == pageName || (tabPage != null && tabPage.name == pageName))
			{
				CloseMenu();
			}
		}
	}

	// closeMenu also closes the tab menu once no page is left, returning to play.
	public void RemovePagesType(MenuType type, bool closeMenu = false)
	{
		for (int i = openPages.Count - 1; i >= 0; i--)
		{
			if (i < openPages.Count && openPages[i].type == type)
			{
				ClosePage(openPages[i]);
			}
		}
		if (type == MenuType.BaseMenu || (closeMenu && openPages.Count == 0))
		{
			CloseMenu();
		}
	}

	public void ShowPopup(PopupName name, string arg = "")
	{
		if (name == PopupName.None)
		{
			return;
		}
		GameObject page = GetPopup(name);
		if (page == null)
		{
			Debug.LogWarning("[TabUI] no page for popup " + name);
			return;
		}
		OpenPageObject(page, (name == PopupName.Alert) ? MenuType.Alert : MenuType.Popup, PopupPageName(name));
	}

	// Button form of ShowPopup (the popup's number).
	public void ShowPopupId(int id)
	{
		ShowPopup((PopupName)id, string.Empty);
	}

	public void ShowAlert(AlertType type, string message)
	{
		Debug.Log("[Alert] " + type + ": " + message);
		AlertBox box = PopupComponent(ref alertBox, PopupName.Alert);
		if (box != null)
		{
			box.alertType = type;
			box.message = message;
		}
		ShowPopup(PopupName.Alert, string.Empty);
	}

	// A later call with the same id replaces the pending one.
	public void DelayCall(string id, float delay, Action callback)
	{
		DOTween.Kill(id, false);
		DOVirtual.DelayedCall(delay, delegate
		{
			if (callback != null)
			{
				callback();
			}
		}, true).SetId(id);
	}

	public void DelcareLastSelectedButton(GameObject button)
	{
		lastSelectedButton = button;
	}

	// Open pages from bottom to top, e.g. "Tab:Customize", "Popup:DoorAlert", "Alert:Alert".
	public List<string> OpenPageNames()
	{
		List<string> names = new List<string>();
		if (menuOpen)
		{
			names.Add("Tab:" + (TabName)prevTabId);
		}
		foreach (OpenPage open in openPages)
		{
			names.Add(open.type + ":" + open.name);
		}
		return names;
	}

	public bool IsPopupOpen(PopupName name)
	{
		GameObject page = GetPopup(name);
		return page != null && FindOpen(page) != null;
	}

	private void OpenTab(int tabId)
	{
		GameObject page = GetTabPage(tabId);
		if (tabPages != null)
		{
			for (int i = 0; i < tabPages.Length; i++)
			{
				if (i != tabId)
				{
					Tools.Enabled(tabPages[i], false);
				}
			}
		}
		bool changed = !menuOpen || prevTabId != tabId;
		prevTabId = tabId;
		menuOpen = true;
		Tools.Enabled(page, true);
		Tools.Enabled(menuRoot, true);
		SelectTabs(tabId);
		UpdateStatus();
		if (changed)
		{
			if (tabId == (int)TabName.Shop)
			{
				AddCount(AnalyticsData.ShopPageViewed, 1L);
			}
			else if (tabId == (int)TabName.Customize)
			{
				AddCount(AnalyticsData.SkinViewed, 1L);
			}
		}
	}

	private void SelectTabs(int tabId)
	{
		if (tabs == null)
		{
			return;
		}
		for (int i = 0; i < tabs.Length; i++)
		{
			if (tabs[i] == null)
			{
				continue;
			}
			TabUISelector selector = tabs[i].GetComponent<TabUISelector>();
			if (selector != null && selector.button != null && selector.NormalSet != null && selector.PressedSet != null)
			{
				selector.Select(i == tabId);
			}
		}
	}

	private void CloseMenu()
	{
		if (!menuOpen)
		{
			return;
		}
		menuOpen = false;
		HideTabPages();
		Tools.Enabled(menuRoot, false);
		UpdateStatus();
	}

	private void HideTabPages()
	{
		if (tabPages == null)
		{
			return;
		}
		foreach (GameObject page in tabPages)
		{
			Tools.Enabled(page, false);
		}
	}

	private void CloseAllPopups()
	{
		for (int i = openPages.Count - 1; i >= 0; i--)
		{
			if (i < openPages.Count)
			{
				ClosePage(openPages[i]);
			}
		}
	}

	private void CloseAll()
	{
		CloseAllPopups();
		CloseMenu();
		UpdateStatus();
	}

	private void OpenPageObject(GameObject page, MenuType type, string pageName)
	{
		OpenPage open = FindOpen(page);
		if (open != null)
		{
			// Shown again: it moves to the top and its OnEnable runs again with the new data.
			openPages.Remove(open);
			Tools.Enabled(page, false);
		}
		openPages.Add(new OpenPage { page = page, type = type, name = pageName });
		page.transform.SetAsLastSibling();
		UpdateStatus();
		page.SetActive(true);
		MenuElement element = page.GetComponent<MenuElement>();
		if (element != null)
		{
			element.Focus();
		}
	}

	private void ClosePage(OpenPage open)
	{
		if (!openPages.Remove(open))
		{
			return;
		}
		Tools.Enabled(open.page, false);
		UpdateStatus();
	}

	private OpenPage FindOpen(GameObject page)
	{
		foreach (OpenPage open in openPages)
		{
			if (open.page == page)
			{
				return open;
			}
		}
		return null;
	}

	private void RaiseCancel()
	{
		Action handler = onCancel;
		if (handler != null)
		{
			handler();
		}
	}

	private void UpdateStatus()
	{
		menuStatus = (menuOpen || openPages.Count > 0) ? MenuStatus.Open : MenuStatus.Closed;
		// The gameplay actions (moves, rewind, auto exit) are off while the menu is open.
		if (SharedData.inputs != null && SharedData.inputs.rewiredInput != null)
		{
			SharedData.inputs.PlayerMenu((menuStatus == MenuStatus.Open) ? InputsMode.Menu : InputsMode.Gameplay);
		}
		if (gMenuUi != null)
		{
			// The menu takes input only when no popup covers it (the skin preview hides meanwhile).
			gMenuUi.interactable = menuOpen && openPages.Count == 0;
		}
	}

	private GameObject GetTabPage(int tabId)
	{
		if (tabPages == null || tabId < 0 || tabId >= tabPages.Length)
		{
			return null;
		}
		return tabPages[tabId];
	}

	private GameObject GetPopup(PopupName name)
	{
		int index = (int)name;
		if (popups == null || index < 0 || index >= popups.Length)
		{
			return null;
		}
		return popups[index];
	}

	private static string PopupPageName(PopupName name)
	{
		return (name == PopupName.ReloadUndos) ? ReloadUndosPageName : name.ToString();
	}

	// The popup's component T, looked up under the popup page when the field is not set.
	private T PopupComponent<T>(ref T field, PopupName name) where T : Component
	{
		if (field == null)
		{
			GameObject page = GetPopup(name);
			if (page != null)
			{
				field = page.GetComponentInChildren<T>(true);
			}
		}
		return field;
	}

	// Components of type T on the menu's own objects and on the listed ones, each once.
	private List<T> FindUi<T>(T[] listed) where T : Component
	{
		List<T> found = new List<T>();
		if (listed != null)
		{
			foreach (T item in listed)
			{
				if (item != null && !found.Contains(item))
				{
					found.Add(item);
				}
			}
		}
		List<GameObject> roots = new List<GameObject> { gameObject, menuRoot, levelPage };
		if (tabPages != null)
		{
			roots.AddRange(tabPages);
		}
		if (popups != null)
		{
			roots.AddRange(popups);
		}
		foreach (GameObject root in roots)
		{
			if (root == null)
			{
				continue;
			}
			foreach (T item in root.GetComponentsInChildren<T>(true))
			{
				if (!found.Contains(item))
				{
					found.Add(item);
				}
			}
		}
		return found;
	}

	#endregion

	#region Currencies and stars

	public int GetStars(string levelUid)
	{
		if (SharedData.savedSharedData == null || string.IsNullOrEmpty(levelUid))
		{
			return 0;
		}
		// Stars are saved as "<level uid>c<collectible id>".
		string prefix = levelUid + "c";
		HashSet<string> found = new HashSet<string>();
		foreach (string star in SharedData.savedSharedData.stars)
		{
			if (star != null && star.StartsWith(prefix, StringComparison.Ordinal))
			{
				found.Add(star);
			}
		}
		return found.Count;
	}

	public int GetBits()
	{
		return (SharedData.savedSharedData != null) ? SharedData.savedSharedData.bitsCount : 0;
	}

	public int GetKeys()
	{
		return (SharedData.savedSharedData != null) ? SharedData.savedSharedData.keyCount : 0;
	}

	public void AddBits(int amount)
	{
		if (SharedData.savedSharedData == null)
		{
			return;
		}
		SharedData.savedSharedData.bitsCount += amount;
		RefreshCurrency();
	}

	public void RemoveBits(int amount)
	{
		if (SharedData.savedSharedData == null)
		{
			return;
		}
		SharedData.savedSharedData.bitsCount = Mathf.Max(0, SharedData.savedSharedData.bitsCount - amount);
		RefreshCurrency();
	}

	public void AddKeys(int amount)
	{
		if (SharedData.savedSharedData == null)
		{
			return;
		}
		SharedData.savedSharedData.keyCount = Mathf.Max(0, SharedData.savedSharedData.keyCount + amount);
		RefreshCurrency();
	}

	public void RefreshCurrency()
	{
		if (SharedData.savedSharedData == null)
		{
			return;
		}
		foreach (RefreshFooterBar footer in FindUi<RefreshFooterBar>(footerBars))
		{
			if (footer.isActiveAndEnabled)
			{
				footer.OnEnable();
			}
		}
	}

	#endregion

	#region Undo limit

	public void RefillUndo()
	{
		_SavedSharedData save = SharedData.savedSharedData;
		if (save == null)
		{
			return;
		}
		save.undoCount = save.undoMax;
		RefreshUndoUi(false);
	}

	// The purchased tier: 0 none, 1 "undo_limit", 2 "undo_limit_2". Store balances are not kept
	// between runs, so the save's limits count too.
	public int GetCurrentUndoMaxLevel()
	{
		int level = Singleton<StoreManager>.Instance.GetTypeUpgrade(IAPs.IAPType.UndoUpgrade);
		_SavedSharedData save = SharedData.savedSharedData;
		if (save != null)
		{
			if ((int)save.timeCoinsInfinite == 1)
			{
				level = Mathf.Max(level, 2);
			}
			else if (save.undoMax >= UndoTierMax[1])
			{
				level = Mathf.Max(level, 1);
			}
		}
		return level;
	}

	// Tier 0 is the free ladder: its limit is what the player has earned so far (0, 3, 5 or 10).
	public int GetUndoMax(int level)
	{
		if (level <= 0)
		{
			int earned = (SharedData.savedSharedData != null) ? SharedData.savedSharedData.undoMax : 0;
			return Mathf.Clamp(earned, 0, UndoTierMax[0]);
		}
		return UndoTierMax[Mathf.Min(level, UndoTierMax.Length - 1)];
	}

	// Raises the limit to the next free step and fills the undos; showPopup opens UpgradedUndo.
	public void FreeUndoLimit(bool showPopup)
	{
		_SavedSharedData save = SharedData.savedSharedData;
		if (save == null || GetCurrentUndoMaxLevel() > 0)
		{
			return;
		}
		int next = -1;
		foreach (int step in FreeUndoSteps)
		{
			if (step > save.undoMax)
			{
				next = step;
				break;
			}
		}
		if (next < 0)
		{
			return;
		}
		save.undoMax = next;
		save.undoCount = next;
		Debug.Log("[Undo] free limit raised to " + next);
		RefreshUndoUi(true);
		if (showPopup)
		{
			ShowPopup(PopupName.UpgradedUndo, string.Empty);
		}
	}

	public void ShowReloadUndo()
	{
		ShowPopup(PopupName.ReloadUndos, string.Empty);
	}

	public void ShowExtendUndo()
	{
		ShowPopup(PopupName.ExtendsUndos, string.Empty);
	}

	public void ShowFirstBlockedState()
	{
		Tools.Enabled(UndoHelp, true);
	}

	// Button of the ViewAds popup: plays a rewarded ad; the game is paused and dimmed meanwhile
	// (InitializeGame.Update restores it when the ad reports back).
	public void WatchAdForUndos()
	{
		AdsHandler ads = SharedData.adsHandler;
		if (ads == null)
		{
			RemovePagesType(MenuType.Popup, false);
			ShowReloadUndo();
			return;
		}
		if (ads.IsAdReady(AdsType.Rewarded))
		{
			SharedData.isEnabled = false;
			AudioListener.pause = true;
			AudioListener.volume = 0f;
			Tools.Enabled(screenDim, true);
		}
		ads.ShowRewardedAd();
	}

	private void RefreshUndoUi(bool limitChanged)
	{
		if (SharedData.gameplayMenu != null && SharedData.gameplayMenu.UndoButton != null && SharedData.gameplay != null && SharedData.worldManager != null && SharedData.worldManager.level != null)
		{
			if (limitChanged)
			{
				SharedData.gameplayMenu.UndoButton.Refresh();
			}
			SharedData.gameplayMenu.RefreshUndoCount();
		}
		if (SharedData.gameplay != null)
		{
			foreach (TimeCoinsVisualizer gauge in FindUi<TimeCoinsVisualizer>(timeCoinsVisualizers))
			{
				if (gauge.isActiveAndEnabled)
				{
					gauge.UpdateTimeCoins();
				}
			}
		}
		RefreshCurrency();
	}

	#endregion

	#region Levels

	public void RestartLevel()
	{
		CloseAll();
		if (SharedData.gameplay != null)
		{
			SharedData.gameplay.ReloadLevel();
		}
	}

	// SolutionEnable popup button: turns the level's solution hints on; the restart shows the first step.
	public void EnableSolution()
	{
		freeSolution = false;
		SharedData.solutionsActive = true;
		SharedData.solutionsCurrentStep = 0;
		RestartLevel();
	}

	public void ShowLevel(string levelUid)
	{
		data["SelectedLevel"] = levelUid;
		if (levelPageTitle != null)
		{
			Google2u.LevelDatasRow row = Google2u.LevelDatas.Instance.GetRow(levelUid);
			levelPageTitle.text = (row != null && !string.IsNullOrEmpty(row._name)) ? row._name : levelUid;
		}
		if (levelPage == null)
		{
			Debug.LogWarning("[TabUI] no level page for " + levelUid);
			return;
		}
		OpenPageObject(levelPage, MenuType.Popup, LevelPageName);
	}

	// Level page button: plays the selected level in that GameMode.
	public void PlayLevel(int gameMode)
	{
		object selected;
		data.TryGetValue("SelectedLevel", out selected);
		string uid = selected as string;
		if (string.IsNullOrEmpty(uid) || SharedData.gameplay == null || SharedData.player == null)
		{
			return;
		}
		if (!Enum.IsDefined(typeof(GameMode), gameMode))
		{
			gameMode = (int)GameMode.Adventure;
		}
		CloseAll();
		SharedData.teleport = true;
		SharedData.gameMode = (GameMode)gameMode;
		SharedData.gameplay.SetLevel(LevelType.Level, '¤', Directions.DOWN, Vector2.down, SharedData.player.position);
	}

	#endregion

	#region Doors

	// Door popup button: pays the door's keys (data["DoorKey"]) and opens it.
	public void OpenDoorWithKeys()
	{
		BlockData door = CurrentDoor();
		if (door == null || SharedData.savedSharedData == null)
		{
			return;
		}
		int cost = DoorKeyCost();
		if (GetKeys() < cost)
		{
			RemovePagesType(MenuType.Popup, false);
			ShowPopup(PopupName.AboutKeys, string.Empty);
			return;
		}
		AddKeys(-cost);
		RemovePagesType(MenuType.Popup, true);
		OpenDoorBlocks(door, false);
		Save();
	}

	// Premium door popup button: buys the extra-levels gate.
	public void BuyPremiumDoor()
	{
		RemovePagesType(MenuType.Popup, true);
		StoreProduct product = Singleton<StoreManager>.Instance.Get("premium_door_1");
		if (product != null)
		{
			product.Buy(string.Empty, true);
		}
	}

	private BlockData CurrentDoor()
	{
		object door;
		data.TryGetValue("Door", out door);
		return door as BlockData;
	}

	private int DoorKeyCost()
	{
		object cost;
		data.TryGetValue("DoorKey", out cost);
		return (cost is int) ? (int)cost : 1;
	}

	// Opens the door and every other part of it (same kind and tag) in the current level.
	private void OpenDoorBlocks(BlockData door, bool isDLC)
	{
		if (SharedData.gameplay == null)
		{
			return;
		}
		SharedData.gameplay.AnimOpenDoor(door, true, false, isDLC);
		if (SharedData.worldManager == null || SharedData.worldManager.level == null)
		{
			return;
		}
		foreach (BlockData b in SharedData.worldManager.level.blocks)
		{
			if (b != door && b.type == door.type && b.tagId == door.tagId)
			{
				SharedData.gameplay.AnimOpenDoor(b, false, false, isDLC);
			}
		}
	}

	public void ShowHackDoorTimer()
	{
		hackTimerShown = true;
		Tools.Enabled(hackDoorTimer, true);
		UpdateHackDoorTimerText();
	}

	// Door popup button: starts hacking the door; the DOOR_HACK timer ("<level uid>d<tag id>", the
	// door id) opens it when it ends (InitializeGame), and its countdown shows meanwhile.
	public void HackDoor()
	{
		object doorId;
		data.TryGetValue("DoorId", out doorId);
		if (!(doorId is string) || SharedData.savedSharedData == null)
		{
			return;
		}
		DateTime end = DateTime.Now.AddHours(DoorHackHours);
		Singleton<TimerManager>.Instance.Set(TimerManager.TimerActions.DOOR_HACK, (string)doorId, end);
		SharedData.savedSharedData.currentDoorHack = (string)doorId;
		SharedData.savedSharedData.currentDoorHackTime = Tools.ConvertToUnixTimestampSeconds(end);
		if (SharedData.initGame != null)
		{
			SharedData.initGame.AddNotification(true, Singleton<TimerManager>.Instance.Get(TimerManager.TimerActions.DOOR_HACK)[0]);
		}
		RemovePagesType(MenuType.Popup, true);
		ShowHackDoorTimer();
		Save();
	}

	public void HideHackDoorTimer()
	{
		hackTimerShown = false;
		Tools.Enabled(hackDoorTimer, false);
	}

	private void UpdateHackDoorTimerText()
	{
		if (hackDoorTimerText == null)
		{
			return;
		}
		List<TimerManager.TimerData> timers = Singleton<TimerManager>.Instance.Get(TimerManager.TimerActions.DOOR_HACK);
		long left = 0L;
		if (timers.Count > 0)
		{
			left = Math.Max(0L, timers[0].endTime - Tools.GetCurrentUnixTimestampSeconds());
		}
		hackDoorTimerText.text = string.Format("{0:00}:{1:00}:{2:00}", left / 3600L, (left / 60L) % 60L, left % 60L);
	}

	#endregion

	#region Shops

	public void BuySkin(StoreProduct product)
	{
		if (product == null || SharedData.savedSharedData == null)
		{
			return;
		}
		if (IsSkinOwned(product))
		{
			return;
		}
		if (product.Tag is int)
		{
			int price = (int)product.Tag;
			if (GetBits() < price)
			{
				ShowPopup(PopupName.GetMoreBits, string.Empty);
				return;
			}
			RemoveBits(price);
			MasterAudioPlay("Bits_Paid");
			UnlockSkin(product.ItemId);
			AddCount(AnalyticsData.VirtualGoodsBought, 1L);
			Save();
			RefreshShopSkin(product);
			return;
		}
		product.Buy(string.Empty, true);
	}

	public void ApplySkin(StoreProduct product)
	{
		if (product == null || SharedData.savedSharedData == null || !IsSkinOwned(product))
		{
			return;
		}
		SharedData.savedSharedData.currentSkin = product.ItemId;
		if (SharedData.player != null)
		{
			SharedData.player.SetSkin(product.ItemId);
		}
		Save();
	}

	public void BuyCurrencyPack(StoreProduct product)
	{
		if (product != null)
		{
			product.Buy(string.Empty, true);
		}
	}

	public void BuyBundle(StoreProduct product)
	{
		if (product != null)
		{
			product.Buy(string.Empty, true);
		}
	}

	// Draws one of the free skins not owned yet, weighted by IAPs.FREE_SKINS, and shows it.
	public void GetFreeSkin()
	{
		_SavedSharedData save = SharedData.savedSharedData;
		if (save == null)
		{
			return;
		}
		List<string> ids = new List<string>();
		int total = 0;
		foreach (KeyValuePair<string, int> skin in IAPs.FREE_SKINS)
		{
			if (!save.unlocked_skins.Contains(skin.Key) && skin.Value > 0)
			{
				ids.Add(skin.Key);
				total += skin.Value;
			}
		}
		if (ids.Count == 0)
		{
			Debug.Log("[Shop] every free skin is owned already");
			return;
		}
		int pick = UnityEngine.Random.Range(0, total);
		string chosen = ids[ids.Count - 1];
		foreach (string id in ids)
		{
			pick -= IAPs.FREE_SKINS[id];
			if (pick < 0)
			{
				chosen = id;
				break;
			}
		}
		UnlockSkin(chosen);
		AddCount(AnalyticsData.FreeSkinGained, 1L);
		Save();
		ShowNewSkin(chosen);
	}

	private bool IsSkinOwned(StoreProduct product)
	{
		return SharedData.savedSharedData.unlocked_skins.Contains(product.ItemId) || product.AlwaysOwned;
	}

	private void UnlockSkin(string id)
	{
		if (!string.IsNullOrEmpty(id) && !SharedData.savedSharedData.unlocked_skins.Contains(id))
		{
			SharedData.savedSharedData.unlocked_skins.Add(id);
		}
	}

	private void ShowNewSkin(string id)
	{
		UINewSkin popup = PopupComponent(ref newSkinPopup, PopupName.NewSkin);
		if (popup != null)
		{
			if (popup.skinImage != null)
			{
				popup.UpdateSkinImage(id);
			}
			else
			{
				popup.skinName = id;
			}
		}
		ShowPopup(PopupName.NewSkin, string.Empty);
	}

	private void RefreshShopSkin(StoreProduct product)
	{
		if (shopSkin != null && shopSkin.isActiveAndEnabled)
		{
			// ViewSkin skips the skin already shown: the grid is rebuilt first (owned states, current skin).
			shopSkin.Init();
			shopSkin.ViewSkin(product);
		}
	}

	#endregion

	#region Social, rewards and misc

	public void Achievement(string id, float percent)
	{
		if (!SocialReady())
		{
			return;
		}
		Social.ReportProgress(id, percent, delegate(bool success)
		{
			if (!success)
			{
				Debug.Log("[Social] achievement not reported: " + id);
			}
		});
	}

	public void LeaderBoardScore(long score)
	{
		if (!SocialReady())
		{
			return;
		}
		Social.ReportScore(score, AfterLoop.GPGSIds.leaderboard_high_score, delegate(bool success)
		{
			if (!success)
			{
				Debug.Log("[Social] score not reported: " + score);
			}
		});
	}

	public void PromptInviteFirendsFacebook()
	{
		ShowPopup(PopupName.InviteFriends, string.Empty);
	}

	// CrossPromotion popup button: opens the link the update check gave.
	public void OpenPopupLink()
	{
		Application.OpenURL(SharedData.popupLink);
	}

	// InviteFriends popup button: sends the Facebook app invite (InitalizeSocial rewards it).
	public void InviteFriendsFacebook()
	{
		RemovePagesType(MenuType.Popup, true);
		Singleton<SocialManager>.Instance.FBAppInvite(appInviteUrl);
	}

	// Share buttons of a finished level: its screenshot and the share texts GameplayMenuController set.
	public void ShareNative()
	{
		Debug.Log("[Share] native: " + shareText);
		Singleton<SocialManager>.Instance.NativeShare(ShareScreenshot(), shareUid, shareText, appInviteUrl);
	}

	public void ShareTwitter()
	{
		Debug.Log("[Share] twitter: " + shareText);
		Singleton<SocialManager>.Instance.TwitterShare(ShareScreenshot(), shareText, appInviteUrl);
	}

	public void ShareFacebook()
	{
		Debug.Log("[Share] facebook: " + shareTextFB);
		Singleton<SocialManager>.Instance.FacebookShare(ShareScreenshot(), shareUid, appInviteUrl, shareUid, shareTextFB, sharePictureUrl);
	}

	private Texture2D ShareScreenshot()
	{
		Texture2D tex = new Texture2D(2, 2);
		string path = System.IO.Path.Combine(Application.persistentDataPath, screenshotFileName);
		if (System.IO.File.Exists(path))
		{
			tex.LoadImage(System.IO.File.ReadAllBytes(path));
		}
		return tex;
	}

	public void ShowRecivedBits(int amount)
	{
		if (receivedBitsText != null)
		{
			receivedBitsText.text = "+" + amount;
		}
		ShowPopup(PopupName.RecivedBits, string.Empty);
	}

	public void ShowWeelOfFortune()
	{
		ShowPopup(PopupName.MisteryBox, string.Empty);
	}

	public void TakeScreenshot(float delay)
	{
		DelayCall("TakeScreenshot", delay, delegate
		{
			Application.CaptureScreenshot(screenshotFileName);
			shareScreenshotAvailable = true;
		});
	}

	// The anti-cheat reaction once ObscuredPrefs "Mint" passed its limit (the player stays
	// blocked through MainPlayer): logged and told once per session.
	public void MintFactory()
	{
		if (mintReported)
		{
			return;
		}
		mintReported = true;
		Debug.LogWarning("[AntiCheat] Mint limit passed: " + ObscuredPrefs.GetInt("Mint"));
		if (SharedData.analytics != null)
		{
			SharedData.analytics.LogError("Mint");
		}
		ShowAlert(AlertType.Error, LocalizationManager.GetTermTranslation("dynamic/Mint"));
	}

	// Settings toggles (their onValueChanged): the music and sound choices are kept in the save.
	public void ToggleMusic(bool on)
	{
		SharedData.savedSharedData.settingMusic = on;
		DarkTonic.MasterAudio.MasterAudio.PlaylistsMuted = !on;
	}

	public void ToggleSoundFX(bool on)
	{
		SharedData.savedSharedData.settingSoundFX = on;
		DarkTonic.MasterAudio.MasterAudio.MixerMuted = !on;
	}

	// Cloud save needs ObscuredPrefs "ActivateCloudSave" (AutoLoadScene, _SavedSharedData.Save); on signs in
	// with saved games, so every second save also goes to the cloud.
	public void ToggleCloudSave(bool on)
	{
		ObscuredPrefs.SetBool("ActivateCloudSave", on);
		if (on)
		{
			PlayerPrefs.SetString("CloudConnexion", "ask");
			GoogleCloud.GooglePlaySignup(null, null, true);
		}
		else
		{
			GoogleCloud.DisableGooglePlay();
		}
	}

	// Settings quality buttons: 0 Auto (from the device's memory) to 4 Ultra, kept in PlayerPrefs "Quality".
	public void ChangeQuality(int quality)
	{
		SharedData.quality = Mathf.Clamp(quality, 0, QualityNames.Length - 1);
		InitializeGame.ChangeQuality();
		PlayerPrefs.SetInt("Quality", SharedData.quality);
		PlayerPrefs.Save();
	}

	// Language buttons (UiLanguageValue.langue): kept in PlayerPrefs "LanguageCode", read at launch.
	public void ChangeLanguage(string language)
	{
		LocalizationManager.CurrentLanguage = language;
		PlayerPrefs.SetString("LanguageCode", LocalizationManager.CurrentLanguageCode);
		PlayerPrefs.Save();
	}

	public void UpdateUiQualityText()
	{
		if (qualityText != null)
		{
			qualityText.text = QualityNames[Mathf.Clamp(SharedData.quality, 0, QualityNames.Length - 1)];
		}
	}

	private static bool SocialReady()
	{
		return SharedData.isSocialConnected || PlayGamesPlatform.Instance.IsAuthenticated() || Social.localUser.authenticated;
	}

	private static void MasterAudioPlay(string sound)
	{
		DarkTonic.MasterAudio.MasterAudio.PlaySoundAndForget(sound);
	}

	private static void AddCount(AnalyticsData key, long amount)
	{
		if (SharedData.analytics != null && SharedData.savedSharedData != null)
		{
			SharedData.analytics[key] = SharedData.analytics[key] + amount;
		}
	}

	private static void Save()
	{
		if (SharedData.savedSharedData != null)
		{
			SharedData.savedSharedData.Save();
		}
	}

	#endregion
}
