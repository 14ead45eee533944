// Stand-in for Master Audio: nothing is heard; play calls note the sound name and hand back a silent variation.
using System.Collections.Generic;
using UnityEngine;

namespace DarkTonic.MasterAudio
{
	public class MasterAudio
	{
		internal static readonly List<string> played = new List<string>();
		private static readonly PlaylistController playlist = new PlaylistController();

		public static PlaylistController OnlyPlaylistController { get { return playlist; } }

		private static PlaySoundResult Play(string sType)
		{
			if (played.Count >= 200) played.RemoveAt(0);
			played.Add(sType);
			return new PlaySoundResult();
		}

		public static bool PlaySoundAndForget(string sType, float volumePercentage = 1f, float? pitch = null, float delaySoundTime = 0f, string variationName = null)
		{
			Play(sType);
			return true;
		}

		public static bool PlaySound3DAndForget(string sType, Transform sourceTrans, bool attachToSource = false, float volumePercentage = 1f, float? pitch = null, float delaySoundTime = 0f, string variationName = null)
		{
			Play(sType);
			return true;
		}

		public static PlaySoundResult PlaySound(string sType, float volumePercentage = 1f, float? pitch = null, float delaySoundTime = 0f, string variationName = null, bool isChaining = false, bool isSingleSubscribedPlay = false)
		{
			return Play(sType);
		}

		public static PlaySoundResult PlaySound3DFollowTransform(string sType, Transform sourceTrans, float volumePercentage = 1f, float? pitch = null, float delaySoundTime = 0f, string variationName = null)
		{
			return Play(sType);
		}

		public static PlaySoundResult PlaySound3DAtTransform(string sType, Transform sourceTrans, float volumePercentage = 1f, float? pitch = null, float delaySoundTime = 0f, string variationName = null)
		{
			return Play(sType);
		}

		public static bool PlaylistsMuted { get; set; }
		public static bool MixerMuted { get; set; }

		public static void PausePlaylist() { }
		public static void ResumePlaylist() { }

		public static void ChangePlaylistByName(string playlistName, bool playFirstClip = true)
		{
			playlist.PlaylistName = playlistName;
		}
	}

	public class PlaySoundResult
	{
		public PlaySoundResult() { ActingVariation = new SoundGroupVariation(); }
		public SoundGroupVariation ActingVariation { get; private set; }
	}

	public class SoundGroupVariation
	{
		// A free AudioSource (on no GameObject) that only keeps the pitch and volume set on it.
		public SoundGroupVariation() { VarAudio = new AudioSource(); }
		public bool IsPlaying { get { return false; } }
		public AudioSource VarAudio { get; private set; }
		public void Stop(bool stopEndDetection = false) { }
	}

	public class PlaylistController
	{
		public enum AudioPlayType { PlayNow, Schedule, AlsoScheduleNext }

		public string PlaylistName { get; internal set; }

		public void PlayARandomSong(AudioPlayType playType = AudioPlayType.PlayNow, bool isMidsong = false) { }
	}
}
