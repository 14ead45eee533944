// The update check at the loader: the data file served from GAME_WEB_DIR gives a locked version, a new version and the
// cross-promotion popup, whose image shows in the game and whose button opens its link; offline or on a failed request
// nothing is read.
using System;
using System.Collections.Generic;
using System.IO;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;
using Xunit;

public class UpdateCheckTests : Fresh, IDisposable
{
	/// <summary>
	/// JSON fragment for a popup entry, spliced into the served entries.
	/// </summary>
	const string Popup = "\"type\": \"popup\", \"image\": {\"*\": \"https://updates.example/img/promo.png\"}, \"link\": {\"*\": \"https://store.example/app\"}";
	/// <summary>
	/// A new directory for each test instance, so served files never carry over between tests.
	/// </summary>
	readonly string webDir = Path.Combine(Path.GetTempPath(), "game-web-" + Guid.NewGuid().ToString("N"));

	/// <summary>
	/// These flags are static on SharedData, so they are cleared before each test and again in
	/// Dispose.
	/// </summary>
	public UpdateCheckTests() { Forget(); }

	/// <summary>
	/// Because the class lists IDisposable again, this method is the one called through the
	/// interface; it clears the variable, the flags and the directory before the base cleanup.
	/// </summary>
	public new void Dispose()
	{
		Environment.SetEnvironmentVariable("GAME_WEB_DIR", null);
		Forget();
		// A directory that cannot be deleted is left behind rather than failing the test.
		try { Directory.Delete(webDir, true); } catch (IOException) { }
		base.Dispose();
	}

	static void Forget()
	{
		SharedData.showCrossPromotionPopup = SharedData.isVersionLocked = SharedData.isNewVersionAvailable = false;
		SharedData.popupImage = SharedData.popupLink = null;
	}

	// Serves the entries (JSON objects) under the bundle id, and a 4x3 PNG as the popup image.
	void Serve(params string[] entries)
	{
		Directory.CreateDirectory(webDir);
		Environment.SetEnvironmentVariable("GAME_WEB_DIR", webDir);
		// data.php is written only when entries are given, so Serve() with none leaves a directory
		// with no answer to read; the entries go in one array under the bundle id.
		if (entries.Length > 0) File.WriteAllText(Path.Combine(webDir, "data.php"), "{\"" + Application.bundleIdentifier + "\": [" + string.Join(",", entries) + "]}");
		File.WriteAllBytes(Path.Combine(webDir, "promo.png"), new byte[] { 137, 80, 78, 71, 13, 10, 26, 10, 0, 0, 0, 13, 73, 72, 68, 82, 0, 0, 0, 4, 0, 0, 0, 3 });
	}

	[Fact]
	public void ANewerVersionLocksThisOneAndShowsThePopupWithItsImageAndLink()
	{
		// An android entry with version 1.2.0 and lock_version 1.1.0; the test expects this
		// version to be locked.
		Serve("{\"target\": [\"android\"], \"version\": \"1.2.0\", \"lock_version\": \"1.1.0\", \"cloud_save\": true, " + Popup + "}");
		Commands.Start();
		Assert.True(SharedData.isVersionLocked);
		// While locked, enableCloudSave ends up false although the entry has cloud_save set.
		Assert.False(ObscuredPrefs.GetBool("enableCloudSave", true));
		Assert.True(SharedData.isNewVersionAvailable);
		Assert.Equal(0, ObscuredPrefs.GetInt("versionChecked", -1));
		Assert.Equal("https://store.example/app", SharedData.popupLink);
		// Six seconds of engine time let the image load and the popup open.
		Engine.Run(6f);
		Assert.Contains("Popup:CrossPromotion", SharedData.tabMenu.OpenPageNames());
		Assert.Equal(4, SharedData.tabMenu.crossPromotion.img.sprite.texture.width);
		Assert.True(File.Exists(Path.Combine(dataDir, "promo.png")));
		// The show flag is cleared once the popup has been shown.
		Assert.False(SharedData.showCrossPromotionPopup);
		Run("click TabUIController.OpenPopupLink");
		Assert.Equal(new[] { "https://store.example/app" }, Application.openedUrls);
	}

	[Fact]
	public void AnUnlockedEntryForThisPlatformSetsCloudSaveAndSocialRewards()
	{
		// The first entry targets ios only and is not applied; the second, targeting every
		// platform, sets the values checked below.
		Serve("{\"target\": [\"ios\"], \"version\": \"9.0.0\", \"lock_version\": \"9.0.0\", " + Popup + "}",
			"{\"target\": [\"*\"], \"version\": \"1.0.0\", \"lock_version\": \"0.9.0\", \"cloud_save\": true, \"social_rewards\": true, " + Popup + "}");
		Commands.Start();
		Assert.False(SharedData.isVersionLocked);
		Assert.True(ObscuredPrefs.GetBool("enableCloudSave"));
		Assert.True(ObscuredPrefs.GetBool("social_rewards"));
		Assert.False(SharedData.isNewVersionAvailable);
		Assert.False(SharedData.showCrossPromotionPopup);
	}

	[Theory]
	[InlineData(false)]
	[InlineData(true)]
	public void OfflineOrWithoutAnAnswerNothingIsRead(bool online)
	{
		// Online serves a directory without data.php; offline serves nothing and leaves
		// GAME_WEB_DIR unset.
		if (online) Serve();
		List<string> errors = new List<string>();
		// Error logs are collected during the start, and the console sink is put back in finally
		// even if the start throws.
		Engine.LogSink = (type, message) => { if (type == LogType.Error) errors.Add(message); };
		try { Commands.Start(); }
		finally { Engine.LogSink = (type, message) => Console.Out.WriteLine("[" + type + "] " + message); }
		Assert.False(ObscuredPrefs.HasKey("enableCloudSave"));
		Assert.False(ObscuredPrefs.HasKey("versionChecked"));
		Assert.False(SharedData.showCrossPromotionPopup);
		// The "Update check failed" error is logged in the online case only.
		Assert.Equal(online, errors.Exists(e => e.StartsWith("Update check failed", StringComparison.Ordinal)));
	}
}
