// The key door of the level selector SID0: paying its key opens it (saved), the DOOR_HACK timer opens it when it ends
// (here or from another level), and a pending hack shows its countdown after a relaunch.
using System;
using System.IO;
using Ixmefen.Utils;
using UnityEngine;
using Xunit;

public class DoorKeyTests : Fresh
{
	const string Door = "SID0d0";

	static TabUIController Tab => SharedData.tabMenu;

	// From LID0 to the selector (as the '‡' tile does), then along the top row to the door at (7,2): the door popup opens.
	static void WalkToTheDoor()
	{
		Commands.Start();
		Engine.Run(1f);
		SharedData.gameplay.SetLevel(LevelType.LevelSelector, '¤', Directions.RIGHT, Vector2.right, SharedData.player.position);
		Engine.Run(4f);
		Assert.Equal("SID0", SharedData.worldManager.level.uid);
		for (int x = (int)SharedData.player.position.x; x < 2; x++) Run("right");
		Run("up", "right", "right", "right", "right", "down", "right");
		Assert.Equal(new Vector2(6, 2), SharedData.player.position);
		Assert.True(Tab.IsPopupOpen(PopupName.DoorAlert));
	}

	static void HackEndsNow()
	{
		Singleton<TimerManager>.Instance.Set(TimerManager.TimerActions.DOOR_HACK, Door, DateTime.Now);
		Engine.Run(6f);
	}

	[Fact]
	public void PayingTheKeyOpensTheDoorAndTheSaveKeepsIt()
	{
		WalkToTheDoor();
		Tab.AddKeys(2);
		Run("click TabUIController.OpenDoorWithKeys", "wait 4");
		Assert.Equal(1, SharedData.savedSharedData.keyCount);
		Assert.Equal(1L, SharedData.savedSharedData.doors[Door]);
		Assert.Equal(1L, SharedData.analytics[AnalyticsData.DoorOpenedWithAKey]);
		Assert.False(Tab.IsPopupOpen(PopupName.DoorAlert));
		Run("right");
		Assert.Equal(new Vector2(7, 2), SharedData.player.position);
		Run("quit");
		Relaunch();
		Assert.Equal(1L, SharedData.savedSharedData.doors[Door]);
	}

	[Fact]
	public void AHackOpensTheDoorWhenItsTimerEnds()
	{
		WalkToTheDoor();
		Run("click TabUIController.HackDoor");
		Assert.False(Tab.IsPopupOpen(PopupName.DoorAlert));
		Assert.Equal(Door, Singleton<TimerManager>.Instance.Get(TimerManager.TimerActions.DOOR_HACK)[0].value);
		Assert.Equal(Door, SharedData.savedSharedData.currentDoorHack);
		Assert.True(Tab.hackDoorTimer.activeSelf);
		Assert.Matches("^(23:59|24:00):", Tab.hackDoorTimerText.text);
		HackEndsNow();
		Assert.Equal(1L, SharedData.savedSharedData.doors[Door]);
		// The door of this level is animated open (AnimOpenDoor counts it as hacked).
		Assert.Equal(1L, SharedData.analytics[AnalyticsData.DoorOpenedAfterHacking]);
		Assert.False(Tab.hackDoorTimer.activeSelf);
		Run("right");
		Assert.Equal(new Vector2(7, 2), SharedData.player.position);
	}

	[Fact]
	public void AHackEndingOnAnotherLevelOpensTheDoorAndAnAlertTells()
	{
		Commands.Start();
		HackEndsNow();
		Assert.Equal(1L, SharedData.savedSharedData.doors[Door]);
		Assert.Equal("Your door hack is over: the door is open.", Tab.alertBox.message);
		Assert.True(Tab.IsPopupOpen(PopupName.Alert));
	}

	[Fact]
	public void APendingHackShowsItsCountdownAfterARelaunch()
	{
		Commands.Start();
		Singleton<TimerManager>.Instance.Set(TimerManager.TimerActions.DOOR_HACK, Door, DateTime.Now.AddHours(2));
		Assert.False(Tab.hackDoorTimer.activeSelf);
		Run("quit");
		Relaunch();
		Assert.True(Tab.hackDoorTimer.activeSelf);
		Assert.Matches("^(01:59|02:00):", Tab.hackDoorTimerText.text);
	}
}
