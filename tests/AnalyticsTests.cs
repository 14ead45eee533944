// Analytics: progression and design events are sent to GameAnalytics, and the usage counters in the save rise.
using System;
using System.IO;
using System.Linq;
using GameAnalyticsSDK;
using UnityEngine;
using Xunit;

public class AnalyticsTests : Fresh
{
	/// <summary>
	/// Events recorded earlier are dropped, so Sent only matches events from this launch.
	/// </summary>
	static void Launch()
	{
		GameAnalytics.events.Clear();
		Commands.Start();
	}

	/// <summary>
	/// Quitting through the command and launching again lets the checks after it see which saved
	/// counters survive a restart.
	/// </summary>
	static void QuitAndLaunch()
	{
		Run("quit");
		GameAnalytics.events.Clear();
		Relaunch();
	}

	/// <summary>
	/// Matches by prefix with ordinal comparison, so the trailing fields of an event need not be
	/// known.
	/// </summary>
	static void Sent(string prefix) => Assert.Contains(GameAnalytics.events, e => e.StartsWith(prefix, StringComparison.Ordinal));

	[Fact]
	public void FinishingALevelSendsProgressionAndRaisesTheSavedCounter()
	{
		Launch();
		Sent("design:GameStart:");
		// These ten moves finish LID0 in Adventure mode and open LID1.
		Run("right right right right right right up right right right".Split(' '));
		Assert.Equal("LID1", SharedData.worldManager.level.uid);
		Sent("progression:Complete:level:LID0:Adventure:");
		Sent("progression:Start:level:LID1:Adventure:0");
		Assert.Equal(1, SharedData.analytics[AnalyticsData.LevelsAdventurePlayed]);
		QuitAndLaunch();
		Assert.Equal(1, SharedData.analytics[AnalyticsData.LevelsAdventurePlayed]);
	}

	[Fact]
	public void ALaunchOnANewDayRaisesTheDayCounter()
	{
		Launch();
		Assert.Equal(0, SharedData.analytics[AnalyticsData.DayPlayed]);
		// Stored days read as year*1000 plus day of year, as the check below shows, so 2000001 is
		// day 1 of 2000, which is older than today and makes the next launch count a new day.
		SharedData.analytics[AnalyticsData.LastDayUpdate] = 2000001;
		QuitAndLaunch();
		Assert.Equal(1, SharedData.analytics[AnalyticsData.DayPlayed]);
		Assert.Equal(DateTime.Now.Year * 1000 + DateTime.Now.DayOfYear, SharedData.analytics[AnalyticsData.LastDayUpdate]);
		// A second launch on the same day leaves the counter at 1.
		QuitAndLaunch();
		Assert.Equal(1, SharedData.analytics[AnalyticsData.DayPlayed]);
	}
}
