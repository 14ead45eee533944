// Collecting: stars in Adventure count towards keys (RewardsData) and reserve bits, which the exit level then hands out.
using System.Linq;
using UnityEngine;
using Xunit;

public class CollectTests : Fresh
{
	static _SavedSharedData Save => SharedData.savedSharedData;

	// LID6 "Blind Alley": % down out of the way, the stars at 1,3, 5,1 and 7,1 on the way, ± pushed right twice and down.
	internal static readonly string[] SolveBlindAlley = { "right", "up", "right", "down", "left", "down", "up", "right", "right", "right", "right", "up", "down", "right", "right", "up", "right", "down" };

	[Fact]
	public void TheThirdStarGivesAKey()
	{
		Boot();
		Run("right", "right");
		Assert.Equal(new[] { "LID0c0" }, Save.stars);
		Assert.Equal(1, Save.winCounter);
		Assert.Equal(2, Save.reservedBits);
		Assert.Equal(3, Save.winCounterMax);
		Assert.Equal(0, Save.keyCount);
		Run("right", "right", "right", "up", "right", "right", "right");
		Assert.Equal(3, Save.stars.Count(s => s.StartsWith("LID0c")));
		Assert.Equal(3, Save.winCounter);
		Assert.Equal(1, Save.keyCount);
		Assert.NotEqual(0L, Save.firstKeyDate);
	}

	[Fact]
	public void TheExitLevelHandsOutTheReservedBits()
	{
		Boot("LID6");
		int bits = Save.bitsCount;
		Run(SolveBlindAlley);
		Assert.Equal(6, Save.reservedBits);
		Run("right", "wait 3");
		Assert.Equal(LevelType.Exit, SharedData.worldManager.level.type);
		Assert.Equal(3, SharedData.worldManager.level.collectibles.Count);
		// the bits achievement grows with the bits collected: 300 of 3000 is 10%
		SharedData.analytics[AnalyticsData.BitsRandomlyCollected] = 299;
		Social.Reports.Clear();
		Run("right", "right");
		Assert.Contains("progress ACHIEVEMENT_ID_BITS 10", Social.Reports);
		Assert.Equal(bits + 2, Save.bitsCount);
		Assert.Equal(4, Save.reservedBits);
		Assert.Equal(3, Save.winCounter);
	}
}
