// Social and cloud jobs: shares of the last finished level, the one-time invite reward, reports to the social platform and the cloud-save toggle.
using System.IO;
using CodeStage.AntiCheat.ObscuredTypes;
using Facebook.Unity;
using UnityEngine;
using Xunit;

public class SocialTests : Fresh
{
	/// <summary>
	/// xUnit builds a new instance for each test, so every test starts with a reset fake FB and
	/// social not yet initialised.
	/// </summary>
	public SocialTests() { FB.Reset(); InitalizeSocial.socialInitialized = false; }

	static void FinishFirstLevel()
	{
		// Eleven moves through the first level; the three seconds of engine time that follow let
		// the finish be processed.
		foreach (string move in new[] { "right", "right", "right", "up", "right", "right", "right", "right", "up", "right", "right" }) Run(move);
		Engine.Run(3f);
	}

	[Fact]
	public void TheLastFinishedLevelIsSharedNativelyOnTwitterAndOnFacebook()
	{
		Commands.Start();
		FinishFirstLevel();
		TabUIController tab = SharedData.tabMenu;
		// The finished level becomes the share target.
		Assert.Equal("LID0", tab.shareUid);
		Assert.False(string.IsNullOrEmpty(tab.shareText));
		tab.ShareTwitter();
		// The Twitter share writes its picture into the persistent data path.
		Assert.True(File.Exists(Path.Combine(Application.persistentDataPath, "AfterLoop.jpg")));
		tab.ShareFacebook();
		// One second of engine time lets the Facebook feed share go out before its call is
		// checked.
		Engine.Run(1f);
		Assert.Contains("FeedShare " + tab.appInviteUrl, FB.Calls);
		Assert.Equal(1, SharedData.analytics[AnalyticsData.ShareFacebook]);
		Assert.Contains("design:Share:Twitter", GameAnalyticsSDK.GameAnalytics.events);
	}

	[Fact]
	public void OnlyTheFirstFriendInviteGivesBits()
	{
		Commands.Start();
		// Invite rewards are given only while social_rewards is on.
		ObscuredPrefs.SetBool("social_rewards", true);
		int bits = SharedData.savedSharedData.bitsCount;
		SharedData.tabMenu.InviteFriendsFacebook();
		// The first invite adds 300 bits and opens the RecivedBits popup.
		Assert.Equal(bits + 300, SharedData.savedSharedData.bitsCount);
		Assert.True(SharedData.tabMenu.IsPopupOpen(PopupName.RecivedBits));
		SharedData.tabMenu.InviteFriendsFacebook();
		// A second invite adds nothing more, yet both invites are counted in analytics.
		Assert.Equal(bits + 300, SharedData.savedSharedData.bitsCount);
		Assert.Equal(2, SharedData.analytics[AnalyticsData.InviteFriends]);
	}

	[Fact]
	public void AchievementsAndTheScoreAreReported()
	{
		// The report list is static, so it is cleared before the start to keep earlier tests'
		// reports out.
		Social.Reports.Clear();
		Commands.Start();
		FinishFirstLevel();
		FinishFirstLevel();
		Assert.Contains(Social.Reports, r => r.StartsWith("progress ACHIEVEMENT_ID_"));
		Assert.Contains(Social.Reports, r => r.StartsWith("score "));
	}

	[Fact]
	public void EnablingCloudSaveSendsEverySecondSaveToTheCloudUntilDisabled()
	{
		Commands.Start();
		ObscuredPrefs.SetBool("enableCloudSave", true);
		string cloud = Path.Combine(Application.persistentDataPath, "cloud-saves");
		SharedData.tabMenu.ToggleCloudSave(true);
		Assert.True(GoogleCloud.Data.connected && GoogleCloud.Data.saveGames);
		// Exactly one of two saves in a row creates the cloud folder.
		bool first = SavedToCloud(cloud), second = SavedToCloud(cloud);
		Assert.True(first != second);
		SharedData.tabMenu.ToggleCloudSave(false);
		// Once disabled, neither of two further saves reaches the cloud.
		Assert.False(SavedToCloud(cloud) || SavedToCloud(cloud));
	}

	static bool SavedToCloud(string cloud)
	{
		// The folder is deleted first, so its presence after Save shows that this save, and no
		// earlier one, reached the cloud.
		if (Directory.Exists(cloud)) Directory.Delete(cloud, true);
		SharedData.savedSharedData.Save();
		return Directory.Exists(cloud);
	}
}
