// The shop jobs: the skin shop (grid, preview with price, buying with bits, applying a skin), the bundle shop stepped by
// the arrows, and the bits footer with the refill of time coins for 50 bits.
using System.Linq;
using Ixmefen.Utils;
using UnityEngine.EventSystems;
using Xunit;

public class ShopTests : Fresh
{
	/// <summary>
	/// Evaluated on each use rather than cached, so it always reads the skin shop of the tab menu
	/// that the current test started.
	/// </summary>
	static ShopSkin Shop => SharedData.tabMenu.shopSkin;

	[Fact]
	public void SkinsAreListedPreviewedBoughtWithBitsAndApplied()
	{
		Commands.Start();
		Run("click TabUIController.ShowMenu 1");
		// The grid holds one element per store product of type Skin, so adding a skin product to
		// the store changes this count.
		Assert.Equal(StoreManager.Instance.GetByType(IAPs.IAPType.Skin).Count(), Shop.goList.Count);
		// Element #1 is the second cell of the grid; selecting it previews its skin with a price
		// of 1000 bits, which the 50 bits held at start cannot cover.
		Assert.Contains("viewing \"Hipster PR8\", buy \"Get it for 1000 bits\" price 1000 bits;", Run("click UiSkinElement#1.OnClick", "show"));
		Run("click ShopSkin.GetSkin");
		// Buying without enough bits opens the GetMoreBits popup instead of buying.
		Assert.True(SharedData.tabMenu.IsPopupOpen(PopupName.GetMoreBits));
		// The failed buy takes no bits and leaves the skin locked.
		Assert.Equal((50, false), (SharedData.savedSharedData.bitsCount, SharedData.savedSharedData.unlocked_skins.Contains("skin_default_glasses")));
		// Adding 1000 bits brings the total to 1050; the menu is reopened and the same cell
		// reselected before buying again.
		Run("key C", "click TabUIController.AddBits 1000", "click TabUIController.ShowMenu 1", "click UiSkinElement#1.OnClick", "click ShopSkin.GetSkin");
		// 1050 - 1000 leaves exactly 50 bits, and the skin is now unlocked.
		Assert.Equal((50, true), (SharedData.savedSharedData.bitsCount, SharedData.savedSharedData.unlocked_skins.Contains("skin_default_glasses")));
		// An owned skin swaps the buy button for the apply button and turns on the grid cell's
		// state flag.
		Assert.True(Shop.applyButton.activeSelf && !Shop.buyButton.activeSelf && Shop.goList[1].state);
		Run("click ShopSkin.ApplySkin");
		// Applying sets the player's skin and closes the menu.
		Assert.Equal(("skin_default_glasses", MenuStatus.Closed), (SharedData.player.skinName, SharedData.tabMenu.menuStatus));
		// Clearing the levels and reloading the save proves that the current skin was written out,
		// not only held in memory.
		SharedData.savedLevels.Clear();
		_SavedSharedData.Load();
		Assert.Equal("skin_default_glasses", SharedData.savedSharedData.currentSkin);
	}

	[Fact]
	public void UnderTheOpenMenuTheArrowsStepThroughTheBundleShopAndStopAtItsFirstCell()
	{
		Commands.Start();
		// Menu 4 opens the bundle shop; one right arrow moves the selection from the first cell to
		// the second.
		Run("click TabUIController.ShowMenu 4", "key RightArrow");
		ShopBundle shop = (ShopBundle)Commands.FindComponent("ShopBundle");
		Assert.Equal(shop.cells[1], EventSystem.current.currentSelectedGameObject);
		// Two left arrows from cell 1 end on cell 0: the second press does not wrap past the first
		// cell.
		Run("key LeftArrow", "key LeftArrow");
		Assert.Equal(shop.cells[0], EventSystem.current.currentSelectedGameObject);
		Run("key RightArrow");
		Assert.Equal(shop.cells[1], EventSystem.current.currentSelectedGameObject);
	}

	// A day with no promotion to show: the bits shop starts on its first pack, and the arrows step over its cells alone.
	[Fact]
	public void WithoutAPromotionTheBitsShopListsItsPacksFromTheFirstCell()
	{
		Commands.Start();
		// The promotion flag is cleared on every bits pack before the popup is built, so no pack
		// is shown as a promotion.
		foreach (StoreProduct pack in StoreManager.Instance.GetByType(IAPs.IAPType.BitsPack)) ((PriceData)pack.Tag).promotion = false;
		Run("click TabUIController.ShowPopup GetMoreBits");
		ShopKeys shop = (ShopKeys)Commands.FindComponent("ShopKeys");
		// The popup builds 8 cells and its scroll pad reports an amount of 7.
		Assert.Equal((8, 7), (shop.cells.Count, shop.ScollPad.amount));
		// Top focus goes to the first pack's button.
		Assert.Same(shop.cells[0].GetComponent<UnityEngine.UI.Button>(), shop.menuElement.btnFocusTop);
	}

	[Fact]
	public void AStorePricedSkinIsNotGivenAndAnUnownedSkinIsNotApplied()
	{
		Commands.Start();
		// 5000 bits would cover any bits price, so a failed buy here is not caused by too few
		// bits.
		SharedData.savedSharedData.bitsCount = 5000;
		StoreProduct pr5 = StoreManager.Instance.Get("skin_pr5");
		SharedData.tabMenu.BuySkin(pr5);
		SharedData.tabMenu.ApplySkin(pr5);
		// The store-priced skin_pr5 is neither paid for in bits nor unlocked, and applying it
		// while unowned keeps skin_default.
		Assert.Equal((5000, false, "skin_default"), (SharedData.savedSharedData.bitsCount, SharedData.savedSharedData.unlocked_skins.Contains("skin_pr5"), SharedData.savedSharedData.currentSkin));
	}

	[Fact]
	public void FiftyBitsRefillTheTimeCoinsAndTooFewBitsShowTheNotEnoughScreen()
	{
		Commands.Start();
		// With the free undo limit off, two moves earn time coins and one rewind spends one,
		// leaving 2 of 3.
		Run("click TabUIController.FreeUndoLimit false", "right", "right", "key Backspace", "wait 1");
		// The footer text carries a rich-text size tag around the maximum of 3.
		Assert.Contains("footer keys x0, bits x50, time coins x2<size=35>/3</size>", Run("key M", "show"));
		// The refill preview shows all 50 bits being spent.
		Assert.Contains("refill with bits: x50 -> x0 (-50)", Run("key C", "click TabUIController.ShowReloadUndo", "show"));
		Run("click RefillUndosHandler.UseBitsToRelaod");
		// The refill restores all 3 time coins, takes the bits to 0 and closes the menu.
		Assert.Equal((3, 0, MenuStatus.Closed), (SharedData.savedSharedData.undoCount, SharedData.savedSharedData.bitsCount, SharedData.tabMenu.menuStatus));
		Run("wait 1");
		// The ReloadedUndos popup appears only after a further second of engine time.
		Assert.True(SharedData.tabMenu.IsPopupOpen(PopupName.ReloadedUndos));
		// With 0 bits the same preview reports that there are not enough bits instead of a cost.
		Assert.Contains("refill with bits: not enough bits (x0)", Run("key C", "click TabUIController.ShowReloadUndo", "show"));
	}

	[Fact]
	public void TheFooterShowsInfiniteTimeCoinsAndNothingForNone()
	{
		Commands.Start();
		// At start the footer prints nothing after the time coins label.
		Assert.Contains("time coins \n", Run("key M", "show"));
		// The flag is set directly on the save, so RefreshCurrency has to be called before the
		// footer shows the infinity sign.
		SharedData.savedSharedData.timeCoinsInfinite = 1;
		SharedData.tabMenu.RefreshCurrency();
		Assert.Contains("time coins ∞\n", Commands.Show());
	}
}
