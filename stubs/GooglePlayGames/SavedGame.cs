// Stand-in for Google Play Games saved games: each slot's bytes live in persistentDataPath/cloud-saves; every call answers at once.
using System;
using System.IO;

namespace GooglePlayGames.BasicApi.SavedGame
{
	public enum SavedGameRequestStatus
	{
		Success,
		InternalError
	}

	public enum ConflictResolutionStrategy
	{
		UseLongestPlaytime
	}

	public interface ISavedGameMetadata
	{
		bool IsOpen { get; }
		string Filename { get; }
		string Description { get; }
		TimeSpan TotalTimePlayed { get; }
		DateTime LastModifiedTimestamp { get; }
	}

	public interface ISavedGameClient
	{
		void OpenWithAutomaticConflictResolution(string filename, DataSource source, ConflictResolutionStrategy resolutionStrategy, Action<SavedGameRequestStatus, ISavedGameMetadata> completedCallback);
		void CommitUpdate(ISavedGameMetadata metadata, SavedGameMetadataUpdate updateForMetadata, byte[] updatedBinaryData, Action<SavedGameRequestStatus, ISavedGameMetadata> callback);
	}

	public struct SavedGameMetadataUpdate
	{
		public bool IsDescriptionUpdated { get; private set; }
		public string UpdatedDescription { get; private set; }
		public TimeSpan? UpdatedPlayedTime { get; private set; }

		public struct Builder
		{
			bool descriptionSet;
			string description;
			TimeSpan? playedTime;

			public Builder WithUpdatedDescription(string description)
			{
				this.description = description;
				descriptionSet = true;
				return this;
			}

			public Builder WithUpdatedPlayedTime(TimeSpan newPlayedTime)
			{
				playedTime = newPlayedTime;
				return this;
			}

			public SavedGameMetadataUpdate Build()
			{
				return new SavedGameMetadataUpdate { IsDescriptionUpdated = descriptionSet, UpdatedDescription = description, UpdatedPlayedTime = playedTime };
			}
		}
	}

	internal class LocalSavedGame : ISavedGameMetadata
	{
		public bool IsOpen { get; set; }
		public string Filename { get; set; }
		public string Description { get; set; }
		public TimeSpan TotalTimePlayed { get; set; }
		public DateTime LastModifiedTimestamp { get; set; }
	}

	// A slot is two files: <name>.bin holds the bytes, <name>.meta the description and the played time in ticks.
	internal class LocalSavedGameClient : ISavedGameClient
	{
		static string Folder
		{
			get { return Path.Combine(UnityEngine.Application.persistentDataPath, "cloud-saves"); }
		}

		static string SlotPath(string filename, string extension)
		{
			string name = filename ?? "";
			foreach (char c in Path.GetInvalidFileNameChars())
				name = name.Replace(c, '_');
			return Path.Combine(Folder, name + extension);
		}

		static LocalSavedGame Load(string filename, bool open)
		{
			LocalSavedGame slot = new LocalSavedGame { Filename = filename, IsOpen = open, Description = "" };
			string meta = SlotPath(filename, ".meta");
			if (File.Exists(meta))
			{
				string[] lines = File.ReadAllLines(meta);
				if (lines.Length > 0) slot.Description = lines[0];
				long ticks;
				if (lines.Length > 1 && long.TryParse(lines[1], out ticks)) slot.TotalTimePlayed = new TimeSpan(ticks);
			}
			string data = SlotPath(filename, ".bin");
			if (File.Exists(data)) slot.LastModifiedTimestamp = File.GetLastWriteTime(data);
			return slot;
		}

		public void OpenWithAutomaticConflictResolution(string filename, DataSource source, ConflictResolutionStrategy resolutionStrategy, Action<SavedGameRequestStatus, ISavedGameMetadata> completedCallback)
		{
			ISavedGameMetadata slot = Load(filename, true);
			if (completedCallback != null) completedCallback(SavedGameRequestStatus.Success, slot);
		}

		public void CommitUpdate(ISavedGameMetadata metadata, SavedGameMetadataUpdate updateForMetadata, byte[] updatedBinaryData, Action<SavedGameRequestStatus, ISavedGameMetadata> callback)
		{
			SavedGameRequestStatus status = SavedGameRequestStatus.Success;
			ISavedGameMetadata result = metadata;
			try
			{
				Directory.CreateDirectory(Folder);
				string description = updateForMetadata.IsDescriptionUpdated ? updateForMetadata.UpdatedDescription : metadata.Description;
				TimeSpan played = updateForMetadata.UpdatedPlayedTime ?? metadata.TotalTimePlayed;
				File.WriteAllBytes(SlotPath(metadata.Filename, ".bin"), updatedBinaryData ?? new byte[0]);
				File.WriteAllLines(SlotPath(metadata.Filename, ".meta"), new[] { (description ?? "").Replace('\n', ' '), played.Ticks.ToString() });
				result = Load(metadata.Filename, false);
			}
			catch (IOException)
			{
				status = SavedGameRequestStatus.InternalError;
			}
			if (callback != null) callback(status, result);
		}
	}
}
