// Settings (music, sound, cloud save, quality, language: kept across launches) and the reset of all progress.
using System;
using System.IO;
using CodeStage.AntiCheat.ObscuredTypes;
using DarkTonic.MasterAudio;
using I2.Loc;
using Ixmefen.Utils;
using UnityEngine;
using Xunit;

public class SettingsTests : Fresh
{
	[Fact]
	public void SettingsChangeTheSaveAndTheAudioAndAreKeptAcrossLaunches()
	{
		Commands.Start();
		// ShowMenu 5 opens the Settings tab.
		Run("key M", "click TabUIController.ShowMenu 5");
		// The toggles take on and off as command arguments.
		Run("click TabUIController.ToggleMusic off", "click TabUIController.ToggleSoundFX off", "click TabUIController.ToggleCloudSave on");
		Run("click TabUIController.ChangeQuality 2", "click TabUIController.ChangeLanguage French");
		Assert.False(SharedData.savedSharedData.settingMusic);
		// With both music and sound effects off, both the playlists and the mixer are muted.
		Assert.True(MasterAudio.PlaylistsMuted && MasterAudio.MixerMuted);
		Assert.True(GoogleCloud.Data.saveGames);
		// Quality 2 turns the main light's shadows off and sets the label to "Medium".
		Assert.Equal(LightShadows.None, SharedData.worldManager.mainLight.shadows);
		Assert.Equal("Medium", SharedData.tabMenu.qualityText.text);
		Assert.Equal("fr", LocalizationManager.CurrentLanguageCode);
		Run("quit");
		// The language is put back to English before the relaunch, so getting French back shows it
		// was loaded from the save.
		LocalizationManager.CurrentLanguage = "English";
		Relaunch();
		Assert.False(SharedData.savedSharedData.settingSoundFX);
		Assert.False(SharedData.tabMenu.SettingMusic.isOn);
		Assert.True(MasterAudio.PlaylistsMuted && MasterAudio.MixerMuted);
		// The cloud save choice is kept in ObscuredPrefs under "ActivateCloudSave".
		Assert.True(ObscuredPrefs.GetBool("ActivateCloudSave"));
		Assert.Equal(2, SharedData.quality);
		Assert.Equal("French", LocalizationManager.CurrentLanguage);
		// Turning music on unmutes the playlists. Turning cloud save off clears the pref and
		// leaves the cloud disconnected.
		Run("click TabUIController.ToggleMusic on", "click TabUIController.ToggleCloudSave off");
		Assert.True(SharedData.savedSharedData.settingMusic);
		Assert.False(MasterAudio.PlaylistsMuted);
		Assert.False(ObscuredPrefs.GetBool("ActivateCloudSave"));
		Assert.False(GoogleCloud.Data.connected);
	}

	[Fact]
	public void ResettingAllProgressClearsTheSaveTimersAndPrefsButKeepsQuality()
	{
		Commands.Start();
		Run("right", "right");
		// Progress is spread over the save, a timer, PlayerPrefs, the quality and the sound so the
		// reset can be checked against each of them.
		SharedData.tabMenu.AddKeys(3);
		SharedData.tabMenu.ChangeQuality(2);
		Singleton<TimerManager>.Instance.Set(TimerManager.TimerActions.GET_UNDOS, "", DateTime.Now.AddHours(2));
		PlayerPrefs.SetInt("useSocial", 1);
		SharedData.tabMenu.ToggleSoundFX(false);
		// ShowPopupId 20 opens the reset popup, and ShowAlertMenu shows its confirmation alert.
		Run("key M", "click TabUIController.ShowMenu 5", "click TabUIController.ShowPopupId 20", "click GameProgressInit.ShowAlertMenu");
		// ResetAllGame restarts the game, and the 2-second wait lets it come back up on LID0.
		Run("click Gameplay.ResetAllGame", "wait 2");
		Assert.True(Commands.GameRunning);
		Assert.Equal("LID0", SharedData.worldManager.level.uid);
		Assert.Equal(new Vector2(SharedData.startX, SharedData.startY), SharedData.player.position);
		Assert.Equal(0, SharedData.savedSharedData.keyCount);
		Assert.Empty(SharedData.savedSharedData.stars);
		// The timers and the useSocial pref are wiped. The Quality pref and SharedData.quality
		// both keep their value of 2.
		Assert.False(Singleton<TimerManager>.Instance.HasTimeActions(TimerManager.TimerActions.GET_UNDOS));
		Assert.False(PlayerPrefs.HasKey("useSocial"));
		Assert.Equal(2, PlayerPrefs.GetInt("Quality"));
		Assert.Equal(2, SharedData.quality);
		// The sound effects mute set before the reset is undone, so the mixer is no longer muted.
		Assert.False(MasterAudio.MixerMuted);
	}

	// The reset popup closed on its alert opens again on the progress panel, taking input.
	[Fact]
	public void TheResetPopupReopensOnItsProgressPanel()
	{
		Commands.Start();
		Run("key M", "click TabUIController.ShowMenu 5", "click TabUIController.ShowPopupId 20", "click GameProgressInit.ShowAlertMenu");
		GameProgressInit popup = UnityEngine.Object.FindObjectOfType<GameProgressInit>();
		// While the alert shows, the progress panel is hidden and the canvas group takes no input.
		Assert.False(popup.GameProgressMenu.activeSelf || popup.canvaGroup.interactable);
		// The menu is closed with C, then the popup is opened again through the Settings tab.
		Run("key C", "key M", "click TabUIController.ShowMenu 5", "click TabUIController.ShowPopupId 20");
		Assert.True(popup.gameObject.activeInHierarchy);
		// On reopening, the alert is hidden and the progress panel is back and taking input.
		Assert.Equal((false, true, true), (popup.AlertMenu.activeSelf, popup.GameProgressMenu.activeSelf, popup.canvaGroup.interactable));
	}
}
