// The anti-cheat counter ObscuredPrefs "Mint": an undo with impossible counters raises it by 5; past 20 MintFactory runs
// and the player stays blocked.
using System.IO;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;
using Xunit;

public class AntiCheatTests : Fresh
{
	[Fact]
	public void PastTheLimitMintFactoryRunsAndThePlayerIsKeptBlocked()
	{
		Commands.Start();
		Run("right", "right");
		SharedData.savedSharedData.undoMax = 40;
		SharedData.savedSharedData.undoCount = 40;
		// At 20 the counter sits on the limit, so the +5 from this undo takes it to 25, just past
		// it.
		ObscuredPrefs.SetInt("Mint", 20);
		Run("key Backspace", "wait 6");
		Assert.Equal(25, ObscuredPrefs.GetInt("Mint"));
		Assert.True(string.IsNullOrEmpty(SharedData.tabMenu.alertBox.message));
		// The first undo only raised the counter; this second Backspace, with Mint already above
		// 20, brings the error alert.
		Run("key Backspace");
		Assert.Equal(AlertType.Error, SharedData.tabMenu.alertBox.alertType);
		Assert.Equal("Unusual amounts of time coins or bits were found, so the robot stays blocked.", SharedData.tabMenu.alertBox.message);
		// Unblocking is tried here to show that the block holds while Mint is over the limit.
		SharedData.player.SetBlockedState(false);
		Assert.True(SharedData.player.IsBlocked());
	}

	[Fact]
	public void PlainCountersLeaveTheCounterAlone()
	{
		Commands.Start();
		Run("right", "right");
		// Counts of 10 out of 10 are not impossible, so the undo leaves Mint at 0 and unblocking
		// works.
		SharedData.savedSharedData.undoMax = 10;
		SharedData.savedSharedData.undoCount = 10;
		Run("key Backspace", "wait 6");
		Assert.Equal(0, ObscuredPrefs.GetInt("Mint"));
		SharedData.player.SetBlockedState(false);
		Assert.False(SharedData.player.IsBlocked());
	}
}
