/*
 * Connection to Google Play Games and its saved-game slot, shared through GoogleCloud.Data: signs
 * in (optionally with saved games), disconnects, and writes save bytes to a slot. A commit closes
 * the slot, so each save reopens it at once and the next save finds an open slot again.
 */
using System;
using GooglePlayGames;
using GooglePlayGames.BasicApi;
using GooglePlayGames.BasicApi.SavedGame;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One instance holds the session: connected and saveGames gate what callers may do, and gameSlot
/// is the handle they pass back into SaveGame.
/// </summary>
public class GooglePlayCouldDataController
{
	public const string SlotName = _SavedSharedData.CLOUD_SAVE_FILENAME;

	public bool connected;

	public bool saveGames;

	/// <summary>
	/// This is the last slot that opened with success; a failed open keeps the previous value, and
	/// it is null before the first open and after DisconnectFromGoogle, which makes SaveGame return
	/// at once.
	/// </summary>
	public ISavedGameMetadata gameSlot;

	/// <summary>
	/// Every path calls a non-null callback once, whether sign-in works or not, so callers read
	/// connected, saveGames and gameSlot to learn the outcome; text may be null.
	/// </summary>
	public void GooglePlaySignup(Text text, Action callback, bool useSaveGames)
	{
		SetStatus(text, "Connecting to Google Play Games...");
		PlayGamesPlatform.Instance.Authenticate(delegate(bool success)
		{
			this.connected = success;
			this.saveGames = success && useSaveGames;
			if (!success)
			{
				SetStatus(text, "Google Play Games: sign-in failed");
				Debug.Log("[GoogleCloud] sign-in failed");
				if (callback != null)
				{
					callback();
				}
				return;
			}
			if (!this.saveGames)
			{
				SetStatus(text, "Google Play Games: connected");
				Debug.Log("[GoogleCloud] connected");
				if (callback != null)
				{
					callback();
				}
				return;
			}
			// The callback waits for the slot to open, so gameSlot is already set when it runs.
			this.OpenSlot(SlotName, delegate(bool opened)
			{
				SetStatus(text, opened ? "Google Play Games: connected, cloud save on" : "Google Play Games: connected, cloud save unavailable");
				Debug.Log("[GoogleCloud] connected, save slot " + (opened ? "open" : "not open"));
				if (callback != null)
				{
					callback();
				}
			});
		});
	}

	public void DisconnectFromGoogle()
	{
		PlayGamesPlatform.Instance.SignOut();
		this.connected = false;
		this.saveGames = false;
		this.gameSlot = null;
		Debug.Log("[GoogleCloud] disconnected");
	}

	/// <summary>
	/// Played time is totalTimePlayed taken as seconds and held at zero or above, so -5 becomes 0;
	/// it is left unchanged while savedSharedData is null.
	/// </summary>
	public void SaveGame(ISavedGameMetadata game, byte[] data)
	{
		if (game == null || data == null)
		{
			return;
		}
		SavedGameMetadataUpdate.Builder builder = new SavedGameMetadataUpdate.Builder().WithUpdatedDescription("Saved " + DateTime.Now.ToString("yyyy-MM-dd HH:mm"));
		if (SharedData.savedSharedData != null)
		{
			builder = builder.WithUpdatedPlayedTime(TimeSpan.FromSeconds(Math.Max(0L, SharedData.savedSharedData.totalTimePlayed)));
		}
		PlayGamesPlatform.Instance.SavedGame.CommitUpdate(game, builder.Build(), data, delegate(SavedGameRequestStatus status, ISavedGameMetadata saved)
		{
			Debug.Log("[GoogleCloud] save " + status + " (" + data.Length + " bytes)");
			// This reopens whether the commit succeeded or not, using the returned file name or
			// else the one passed in, and no caller is told the outcome.
			this.OpenSlot((saved != null) ? saved.Filename : game.Filename, null);
		});
	}

	private void OpenSlot(string filename, Action<bool> done)
	{
		PlayGamesPlatform.Instance.SavedGame.OpenWithAutomaticConflictResolution(filename, DataSource.ReadCacheOrNetwork, ConflictResolutionStrategy.UseLongestPlaytime, delegate(SavedGameRequestStatus status, ISavedGameMetadata slot)
		{
			// A success status that comes with a null slot still counts as a failure.
			bool opened = status == SavedGameRequestStatus.Success && slot != null;
			if (opened)
			{
				this.gameSlot = slot;
			}
			if (done != null)
			{
				done(opened);
			}
		});
	}

	private static void SetStatus(Text text, string message)
	{
		if (text != null)
		{
			text.text = message;
		}
	}
}
