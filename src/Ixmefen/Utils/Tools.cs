/*
 * Small helpers shared by the whole game: platform flags (this build is the Android phone/tablet
 * one, so the TV and tvOS flags are off), delayed calls run as coroutines on a hidden runner
 * object that survives scene loads, time stamps, a null-safe SetActive, hierarchy helpers,
 * screen measures, string splitting and colour arithmetic.
 * Time stamps count seconds from 1970-01-01 00:00 on the local clock, so converting DateTime.Now
 * and back gives the same wall-clock time, and a difference of two stamps turned into a DateTime
 * reads as a duration (125 s gives 00:02:05).
 */
using System;
using System.Collections;
using UnityEngine;

namespace Ixmefen.Utils
{
	public static class Tools
	{
		// Set only for the Android TV build; this build is the phone/tablet one.
		private static readonly bool androidTvBuild = false;

		private static readonly DateTime epoch = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Local);

		private static DelayRunner runner;

		public static bool IsTvOS
		{
			get { return Application.platform == RuntimePlatform.tvOS; }
		}

		public static bool IsAndroidTV
		{
			get { return androidTvBuild && Application.platform == RuntimePlatform.Android; }
		}

		public static bool IsTVDevice
		{
			get { return IsTvOS || IsAndroidTV; }
		}

		public static bool IsWSAWindowsDevice
		{
			get
			{
				RuntimePlatform platform = Application.platform;
				return platform == RuntimePlatform.WSAPlayerX86 || platform == RuntimePlatform.WSAPlayerX64 || platform == RuntimePlatform.WSAPlayerARM;
			}
		}

		// Tag sent to the update server and matched against the "target" and "link" keys of its answer.
		public static string Platform
		{
			get
			{
				if (IsTvOS)
				{
					return "tvos";
				}
				if (IsAndroidTV)
				{
					return "androidtv";
				}
				if (IsWSAWindowsDevice)
				{
					return "wsa";
				}
				switch (Application.platform)
				{
					case RuntimePlatform.Android:
						return "android";
					case RuntimePlatform.IPhonePlayer:
						return "ios";
					case RuntimePlatform.OSXPlayer:
					case RuntimePlatform.OSXEditor:
						return "osx";
					case RuntimePlatform.WindowsPlayer:
					case RuntimePlatform.WindowsEditor:
						return "windows";
				}
				return Application.platform.ToString().ToLowerInvariant();
			}
		}

		// Calls cb after the given seconds of game time. The returned Coroutine can be stopped.
		public static Coroutine Delay(float seconds, Action cb)
		{
			if (runner == null)
			{
				GameObject go = new GameObject("ToolsDelayRunner");
				UnityEngine.Object.DontDestroyOnLoad(go);
				runner = go.AddComponent<DelayRunner>();
			}
			return runner.StartCoroutine(DelayRoutine(seconds, cb));
		}

		private static IEnumerator DelayRoutine(float seconds, Action cb)
		{
			yield return new WaitForSeconds(seconds);
			if (cb != null)
			{
				cb();
			}
		}

		public static long GetCurrentUnixTimestampSeconds()
		{
			return ConvertToUnixTimestampSeconds(DateTime.Now);
		}

		public static long ConvertToUnixTimestampSeconds(DateTime date)
		{
			if (date.Kind == DateTimeKind.Utc)
			{
				date = date.ToLocalTime();
			}
			return (date.Ticks - epoch.Ticks) / TimeSpan.TicksPerSecond;
		}

		public static DateTime DateTimeFromUnixTimestampSeconds(long seconds)
		{
			return epoch.AddSeconds(seconds);
		}

		public static void Enabled(this GameObject go, bool enabled)
		{
			if (go != null && go.activeSelf != enabled)
			{
				go.SetActive(enabled);
			}
		}

		public static void RemoveChildren(GameObject parent)
		{
			if (parent == null)
			{
				return;
			}
			Transform transform = parent.transform;
			for (int i = transform.childCount - 1; i >= 0; i--)
			{
				UnityEngine.Object.Destroy(transform.GetChild(i).gameObject);
			}
		}

		public static void SetChildrensLayer(GameObject go, int layer)
		{
			if (go == null)
			{
				return;
			}
			go.layer = layer;
			Transform transform = go.transform;
			for (int i = 0; i < transform.childCount; i++)
			{
				SetChildrensLayer(transform.GetChild(i).gameObject, layer);
			}
		}

		// Screen diagonal in inches.
		public static double GetDeviceDiagonal()
		{
			double width = Screen.width / ScreenDpi();
			double height = Screen.height / ScreenDpi();
			return Math.Sqrt(width * width + height * height);
		}

		public static float GetCentimetersFromPixels(float pixels)
		{
			return pixels / ScreenDpi() * 2.54f;
		}

		// Some devices report no dpi; 160 is the Android baseline density.
		private static float ScreenDpi()
		{
			return Screen.dpi > 0f ? Screen.dpi : 160f;
		}

		// Text before the first occurrence of a ("SID9d0", "d" gives "SID9"); empty when a is absent.
		public static string Before(string value, string a)
		{
			int index = value.IndexOf(a, StringComparison.Ordinal);
			return index == -1 ? string.Empty : value.Substring(0, index);
		}

		// Text after the last occurrence of a ("SID9d0", "d" gives "0"); empty when a is absent.
		public static string After(string value, string a)
		{
			int index = value.LastIndexOf(a, StringComparison.Ordinal);
			if (index == -1)
			{
				return string.Empty;
			}
			int start = index + a.Length;
			return start >= value.Length ? string.Empty : value.Substring(start);
		}

		// True when the point falls inside the camera viewport widened to range (min, max) on both axes.
		public static bool IsVisibleFrom(Vector3 position, Camera camera, Vector2 range)
		{
			if (camera == null)
			{
				return true;
			}
			Vector3 viewport = camera.WorldToViewportPoint(position);
			return viewport.x >= range.x && viewport.x <= range.y && viewport.y >= range.x && viewport.y <= range.y;
		}

		public static Color MultiplyNoAlpha(Color color, float factor)
		{
			return new Color(color.r * factor, color.g * factor, color.b * factor, color.a);
		}

		public static Color AddToColor(Color color, Color32 add)
		{
			Color other = add;
			return new Color(Mathf.Clamp01(color.r + other.r), Mathf.Clamp01(color.g + other.g), Mathf.Clamp01(color.b + other.b), color.a);
		}

		public static Color RemoveToColor(Color color, Color32 remove)
		{
			Color other = remove;
			return new Color(Mathf.Clamp01(color.r - other.r), Mathf.Clamp01(color.g - other.g), Mathf.Clamp01(color.b - other.b), color.a);
		}

		// Hidden host for the Delay coroutines.
		private class DelayRunner : MonoBehaviour
		{
		}
	}
}
