// Store jobs: the set-up at start lists the products with their prices; buying with money is cancelled while unpaid and delivered and saved once paid.
using System.IO;
using System.Linq;
using Ixmefen.Utils;
using UnityEngine;
using UnityEngine.Purchasing;
using Xunit;

public class StoreTests : Fresh
{

	/// <summary>
	/// The same StoreManager instance that the game reaches through StoreManager.Instance.
	/// </summary>
	static StoreManager Store => Singleton<StoreManager>.Instance;

	static void Reload()
	{
		// An empty level dictionary before Load makes the asserts that follow read only what was
		// saved.
		SharedData.savedLevels = new System.Collections.Generic.Dictionary<string, _SavedLevelData>();
		_SavedSharedData.Load();
	}

	[Fact]
	public void StartUpKnowsTheProductsWithTheirPricesAndTheShopsListThem()
	{
		Commands.Start();
		Assert.True(Store.IsInitalized());
		Assert.Equal("0.99$", Store.Get("bits_a").GetPriceString());
		Assert.Equal(11.99m, Store.Get("bundle_2").GetPrice());
		// A balance of 1 marks the owned default skin; skin_adam starts at 0.
		Assert.Equal(1, Store.Get("skin_default").GetBalance());
		Assert.Equal(0, Store.Get("skin_adam").GetBalance());
		SharedData.tabMenu.ShowExtendUndo();
		// Half a second lets the popup fill its price labels.
		Engine.Run(0.5f);
		ExtendsUndoHandler extend = Object.FindObjectOfType<ExtendsUndoHandler>();
		Assert.Equal(("1.99$", "3.99$"), (extend.price_undo_limit_1.text, extend.price_undo_limit_2.text));
		SharedData.tabMenu.ShowMenu(TabName.Shop, false);
		Engine.Run(0.5f);
		// Only cells bound to data are counted, and the ids are sorted because FindObjectsOfType
		// gives no set order.
		Assert.Equal(new[] { "bundle_1", "bundle_2", "bundle_3" }, Object.FindObjectsOfType<UiBundleElement>().Where(e => e.data != null).Select(e => e.data.ItemId).OrderBy(s => s));
	}

	[Fact]
	public void AnUnpaidPurchaseGrantsNothingAndRunsTheCancelledPath()
	{
		Commands.Start();
		_SavedSharedData save = SharedData.savedSharedData;
		int bits = save.bitsCount;
		// No payment is approved, so each of these buys stays unpaid.
		foreach (string id in new[] { "bits_a", "bundle_1", "skin_adam", "undo_limit_2", "premium_door_1" }) Store.Get(id).Buy();
		Assert.Equal(bits, save.bitsCount);
		Assert.DoesNotContain("skin_adam", save.unlocked_skins);
		Assert.Equal(0, (int)save.timeCoinsInfinite);
		// The premium door would be stored under SID9d0.
		Assert.False(save.doors.ContainsKey("SID9d0"));
		Assert.Contains("design:Store:Cancelled.premium_door_1", GameAnalyticsSDK.GameAnalytics.events);
	}

	[Fact]
	public void APaidPurchaseGrantsEachProductsContentAndSavesIt()
	{
		Commands.Start();
		// Approves every payment from here on.
		UnityPurchasing.PaymentApproves = p => true;
		int bits = SharedData.savedSharedData.bitsCount;
		TabUIController tab = SharedData.tabMenu;
		tab.BuyCurrencyPack(Store.Get("bits_c"));
		tab.BuyBundle(Store.Get("bundle_3"));
		tab.BuySkin(Store.Get("skin_adam"));
		Store.Get("undo_limit").Buy();
		// undo_limit raises undoMax to 20 at once, before any reload.
		Assert.Equal(20, SharedData.savedSharedData.undoMax);
		tab.BuyPremiumDoor();
		Reload();
		_SavedSharedData save = SharedData.savedSharedData;
		// bits_c and bundle_3 each add 1050 bits, so the total grows by 2100.
		Assert.Equal(bits + 1050 + 1050, save.bitsCount);
		Assert.Contains("skin_adam", save.unlocked_skins);
		// bundle_3 also unlocks skin_pr7_green.
		Assert.Contains("skin_pr7_green", save.unlocked_skins);
		Assert.Equal(20, save.undoMax);
		Assert.Equal(1, save.doors["SID9d0"]);
		Store.Get("undo_limit_2").Buy();
		Reload();
		// undo_limit_2 sets infinite time coins to 1 and undoMax to 30.
		Assert.Equal((1, 30), ((int)SharedData.savedSharedData.timeCoinsInfinite, SharedData.savedSharedData.undoMax));
		// The business event carries the amount 299, the pack type, its id and the shop as its
		// source.
		Assert.Contains("business::299:BitsPack:bits_c:shop", GameAnalyticsSDK.GameAnalytics.events);
	}
}
