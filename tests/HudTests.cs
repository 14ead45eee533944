// The HUD: the level header (GameMenu), the undo button and time-coin gauges, the notifications and the share button.
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class HudTests : Fresh
{
	static GameMenu Header => SharedData.gameplay.gameMenu;
	static UndoButtonUI Undo => SharedData.gameplayMenu.UndoButton;
	/// <summary>
	/// Each header star's alpha: 1 when lit, 0 when out.
	/// </summary>
	static float[] Alphas => Header.stars.Select(s => s.color.a).ToArray();
	/// <summary>
	/// A star glows while its first child object is active.
	/// </summary>
	static bool Glow(int i) => Header.stars[i].transform.GetChild(0).gameObject.activeSelf;
	/// <summary>
	/// Notifications are looked up by child name under the gameplay menu.
	/// </summary>
	static CircleButtonUI Note(string name) => SharedData.gameplayMenu.transform.Find(name).GetComponent<CircleButtonUI>();
	static bool Shown(string name) => Note(name).gameObject.activeSelf;

	[Fact]
	public void EnteringALevelShowsTheTitleThenTheStarsAndACollectedStarLights()
	{
		Boot("LID6");
		Assert.True(Header.gameObject.activeSelf);
		Assert.Equal("Blind Alley", Header.titleText.text);
		Assert.True(Header.starsStats.activeSelf);
		Assert.False(Header.gameModeStats.activeSelf);
		// On entry the title shows while the stats are still transparent; four seconds later the
		// two have swapped.
		Assert.Equal(0f, Header.statsCanvasGroup.alpha);
		Run("wait 4");
		Assert.Equal(0f, Header.titleCanvasGroup.alpha);
		Assert.Equal(1f, Header.statsCanvasGroup.alpha);
		Assert.Equal(new[] { 0f, 0f, 0f }, Alphas);
		// LID6's first star lies at 1,3: it flies to the header and lights star 0 with its glow
		Run("right", "down", "wait 2");
		Assert.Equal(new[] { 1f, 0f, 0f }, Alphas);
		Assert.True(Glow(0));
		// restarts show the earned star lit and the others out, however often they come
		Run("click TabUIController.RestartLevel", "wait 6", "click TabUIController.RestartLevel", "wait 6");
		Assert.Equal(new[] { 1f, 0f, 0f }, Alphas);
		// After the restarts star 0 is still lit, but its glow is off.
		Assert.False(Glow(0));
	}

	[Fact]
	public void TheThirdStarPlaysTheThreeStarsEffect()
	{
		Boot();
		// treeStars is switched off first, so its being active later can only come from the third
		// star.
		Header.treeStars.SetActive(false);
		// LID0's stars: 2,2 on the way, 6,1 and 8,1 beside the exit
		Run("right", "right", "right", "right", "right", "right", "right", "up", "left", "right");
		Assert.False(Header.treeStars.activeSelf);
		Run("right", "wait 2");
		Assert.True(Glow(2));
		Assert.True(Header.treeStars.activeSelf);
	}

	[Fact]
	public void TheModeCounterFollowsTheTimerTheBlockMovesAndTheCoins()
	{
		Boot("LID7", GameMode.TimeAttack);
		Assert.True(Header.gameModeStats.activeSelf);
		Assert.False(Header.starsStats.activeSelf);
		// The TimeAttack counter starts at 00:20:00; after a move and a one-second wait it shows
		// 18 or 19 seconds, allowing for frame timing.
		Assert.Equal("00:20:00", Header.gameModeText.text);
		// the clock runs from the first move: 20 s less the time since
		Run("right", "wait 1");
		Assert.Matches("^00:1[89]:\\d\\d$", Header.gameModeText.text);
		// Replayed in PerfectMove, three rights make one block move, shown as 1 of LID7's 3.
		Run("click TabUIController.ShowLevel LID7", "click TabUIController.PlayLevel " + (int)GameMode.PerfectMove, "wait 3", "right", "right", "right");
		Assert.Equal("1/3", Header.gameModeText.text);
		Run("click TabUIController.ShowLevel LID6", "click TabUIController.PlayLevel " + (int)GameMode.CollectMania, "wait 3");
		// CollectMania counts the taken coins over the level's collect count, here 0 at the start.
		Assert.Equal("0/" + SharedData.worldManager.level.collects.Count, Header.gameModeText.text);
	}

	[Fact]
	public void APerfectMoveFailureTurnsUndoToResetAndARestartKeepsTheHeader()
	{
		Boot("LID7", GameMode.PerfectMove);
		Run("click TabUIController.FreeUndoLimit false");
		// LID7 allows 3 block moves: two pushes right, round the block, two pushes back left
		Run("right", "right", "right", "right", "down", "right", "right", "up", "left", "left", "wait 0.5");
		// Past the limit the undo button becomes a reset, with the Restart label and sprite 1.
		Assert.True(Undo.isReset);
		Assert.Equal("Restart", Undo.value.text);
		Assert.Same(Undo.sprite[1], Undo.icon.sprite);
		// the reset button restarts at once, well inside the header's 1 s fade-out
		Run("click UndoButtonUI.StopUndo", "wait 3");
		Assert.False(Undo.isReset);
		// The restart cleared the block moves, and the header stays visible with its stats.
		Assert.Equal(0, SharedData.savedCurrentLevel.blockMoveCount);
		Assert.True(Header.gameObject.activeSelf);
		Assert.Equal(1f, Header.statsCanvasGroup.alpha);
	}

	[Fact]
	public void TheUndoCountAndFillsFollowTheTimeCoins()
	{
		Boot();
		Run("click TabUIController.FreeUndoLimit false");
		// not on the start level
		Assert.False(Undo.isVisible);
		Run("click TabUIController.ShowLevel LID7", "click TabUIController.PlayLevel 0", "wait 3");
		Assert.True(Undo.isVisible);
		// The fills are coin counts over 30, so 3 coins give 3/30 on both gauges.
		Assert.Equal("x3", Undo.value.text);
		Assert.Equal(3 / 30f, Undo.imgTimeCoinsAmount.fillAmount);
		Assert.Equal(3 / 30f, Undo.imgTimeCoinsLimit.fillAmount);
		// Three moves then one undo press spend one coin, 3 to 2; the amount gauge drops to 2/30
		// while the limit gauge stays at 3/30.
		Run("right", "right", "right", "click UndoButtonUI.StartUndo", "click UndoButtonUI.StopUndo", "wait 1");
		Assert.Equal(2, SharedData.savedSharedData.undoCount);
		Assert.Equal("x2", Undo.value.text);
		// the rewind arms the circle again after an empty history disarmed it
		Assert.True(Undo.circle.enabled);
		Assert.Equal(2 / 30f, Undo.imgTimeCoinsAmount.fillAmount);
		Assert.Equal(3 / 30f, Undo.imgTimeCoinsLimit.fillAmount);
		Run("click TabUIController.ShowMenu 4");
		TimeCoinsVisualizer gauge = SharedData.tabMenu.tabPages[4].GetComponent<TimeCoinsVisualizer>();
		// The tab page and the footer show the same 2 of 3 with different rich-text size tags.
		Assert.Equal("x2/<size=40%>3</size>", gauge.text.text);
		Assert.Equal(2 / 30f, gauge.imgTimeCoinsAmount.fillAmount);
		Assert.Equal("x2<size=35>/3</size>", Object.FindObjectOfType<RefreshFooterBar>().currencyUndosCount.text);
	}

	[Fact]
	public void InfiniteTimeCoinsShowFullGaugesAndDisableTheOffers()
	{
		Boot("LID7");
		SharedData.savedSharedData.timeCoinsInfinite = 1;
		// The refresh click redraws the button from the save's infinite flag: no count text, full
		// gauges and the infinite sprite.
		Run("click GameplayMenuController.RefreshUndoCount");
		Assert.Equal(string.Empty, Undo.value.text);
		Assert.Equal(1f, Undo.imgTimeCoinsAmount.fillAmount);
		Assert.Equal(1f, Undo.imgTimeCoinsLimit.fillAmount);
		Assert.Same(Undo.infiniteCircle, Undo.imgTimeCoinsAmount.sprite);
		Run("click TabUIController.ShowMenu 4");
		TimeCoinsVisualizer gauge = SharedData.tabMenu.tabPages[4].GetComponent<TimeCoinsVisualizer>();
		Assert.Equal("∞", gauge.text.text);
		Assert.Equal(1f, gauge.imgTimeCoinsAmount.fillAmount);
		Assert.Equal("∞", Object.FindObjectOfType<RefreshFooterBar>().currencyUndosCount.text);
		// Both time-coin offers in the ExtendsUndos popup are not interactable.
		Run("click TabUIController.ShowPopupId " + (int)PopupName.ExtendsUndos);
		ExtendsUndoHandler offers = Object.FindObjectOfType<ExtendsUndoHandler>();
		Assert.False(offers.undo_limit_1.GetComponent<Button>().interactable);
		Assert.False(offers.undo_limit_2.GetComponent<Button>().interactable);
		// The component is added while the holder is inactive, so its fields are set before
		// activation; switching it on then greys the button and halves the alpha.
		GameObject holder = new GameObject("Offer");
		holder.SetActive(false);
		DisableIfUndoInfinit greyed = holder.AddComponent<DisableIfUndoInfinit>();
		greyed.button = holder.AddComponent<Button>();
		greyed.canvasGroup = holder.AddComponent<CanvasGroup>();
		holder.SetActive(true);
		Assert.False(greyed.button.interactable);
		Assert.Equal(0.5f, greyed.canvasGroup.alpha);
	}

	[Fact]
	public void FinishingALevelPostsTheMovesSummaryAndEnablesTheShareButton()
	{
		Boot();
		// no screenshot yet: the share button stays hidden
		Run("click GameplayMenuController.ShowShareButton");
		Assert.False(SharedData.gameplayMenu.shareButton.activeSelf);
		// This is the LID0 route to the open exit; levelUnlocked is set once the exit opens.
		Run("right", "right", "right", "right", "right", "right", "right", "up", "right");
		Assert.True(SharedData.levelUnlocked);
		Run("wait 2", "right", "wait 1");
		Assert.Equal("LID1", SharedData.worldManager.level.uid);
		Assert.True(Shown("NotificationMoves"));
		// The seconds may be any number; the block moves are LID0's five.
		Assert.Matches(@"^Finished in \d+ sec\nWith 5 block moves$", Note("NotificationMoves")._value);
		Assert.Equal("LID0", SharedData.tabMenu.shareUid);
		// Five seconds later the moves notification has hidden itself.
		Run("wait 5");
		Assert.False(Shown("NotificationMoves"));
		// the exit's opening took the screenshot
		Run("click GameplayMenuController.ShowShareButton", "wait 2");
		Assert.True(SharedData.gameplayMenu.shareButton.activeSelf);
		// Once shown, the share button is 512 by 512.
		Assert.Equal(new Vector2(512f, 512f), SharedData.gameplayMenu.shareButton.GetComponent<RectTransform>().sizeDelta);
		Run("click GameplayMenuController.HideShareButton", "wait 2");
		Assert.False(SharedData.gameplayMenu.shareButton.activeSelf);
	}

	[Fact]
	public void AStarAfterTheFirstKeyPostsTheKeysProgress()
	{
		Boot();
		// A nonzero firstKeyDate counts as a first key already earned, so the next star posts the
		// keys progress: the fill is winCounter over winCounterMax, 1/3 after LID0's first star.
		SharedData.savedSharedData.firstKeyDate = 1;
		Run("right", "right");
		Assert.True(Shown("NotificationKeys"));
		Assert.Equal(SharedData.savedSharedData.winCounter / (float)SharedData.savedSharedData.winCounterMax, Note("NotificationKeys")._fill);
		Run("wait 6");
		Assert.False(Shown("NotificationKeys"));
		// shown again once hidden, it comes in and hides once more
		Note("NotificationKeys").Show();
		Run("wait 1");
		// One second after Show, the notification is back at anchored position zero.
		Assert.Equal(Vector2.zero, Note("NotificationKeys").rect.anchoredPosition);
		Run("wait 6");
		Assert.False(Shown("NotificationKeys"));
	}
}
