// Stand-in for UnityEngine static services: Time (virtual), Application, Screen, SystemInfo, QualitySettings, Debug, Resources, scenes, Android bridge.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public enum LogType { Error, Assert, Warning, Log, Exception }
	public enum RuntimePlatform { OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, WindowsEditor = 7, IPhonePlayer = 8, Android = 11, LinuxPlayer = 13, LinuxEditor = 16, WebGLPlayer = 17, WSAPlayerX86 = 18, WSAPlayerX64 = 19, WSAPlayerARM = 20, PS4 = 25, XboxOne = 27, tvOS = 31, Switch = 32 }
	public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }
	public enum ThreadPriority { Low = 0, BelowNormal = 1, Normal = 2, High = 4 }

	public static class Time
	{
		internal static float Frame = 1f / 30f;
		internal static double now, unscaledNow;
		internal static int frames;

		public static float timeScale { get; set; } = 1f;
		/// <summary>
		/// deltaTime here is the fixed Frame step times timeScale, not the measured frame duration
		/// that Unity reports, and smoothDeltaTime returns the same value.
		/// </summary>
		public static float deltaTime => Frame * timeScale;
		public static float smoothDeltaTime => deltaTime;
		public static float fixedDeltaTime { get; set; } = Frame;
		public static float time => (float)now;
		public static float realtimeSinceStartup => (float)unscaledNow;
		public static int frameCount => frames;
	}

	public static class Application
	{
		internal static readonly List<string> openedUrls = new List<string>();

		/// <summary>
		/// These are fixed values: the stub always reports an Android player outside the editor,
		/// whatever machine it runs on.
		/// </summary>
		public static RuntimePlatform platform => RuntimePlatform.Android;
		public static bool isEditor => false;
		public static bool genuine => true;
		public static bool genuineCheckAvailable => false;
		public static string bundleIdentifier => "com.example.puzzle";
		public static int targetFrameRate { get; set; } = 30;
		public static ThreadPriority backgroundLoadingPriority { get; set; } = ThreadPriority.Normal;
		public static NetworkReachability internetReachability =>
			string.IsNullOrEmpty(Environment.GetEnvironmentVariable("GAME_WEB_DIR")) ? NetworkReachability.NotReachable : NetworkReachability.ReachableViaLocalAreaNetwork;

		public static string persistentDataPath
		{
			get
			{
				string dir = Environment.GetEnvironmentVariable("GAME_DATA_DIR");
				if (string.IsNullOrEmpty(dir)) dir = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "game-data");
				Directory.CreateDirectory(dir);
				return dir;
			}
		}
		public static string dataPath => Path.Combine(AppContext.BaseDirectory, "Data");
		public static string streamingAssetsPath => Path.Combine(AppContext.BaseDirectory, "StreamingAssets");

		public static int loadedLevel => Engine.sceneNames.IndexOf(Engine.currentScene);
		public static void LoadLevel(int index) => Engine.QueueSceneLoad(Engine.SceneName(index), true);

		// There is no frame buffer: a blank 1x1 PNG stands for the screenshot (its folder is made when missing); as on
		// Android, a relative name lands in persistentDataPath.
		public static void CaptureScreenshot(string filename) => CaptureScreenshot(filename, 1);
		public static void CaptureScreenshot(string filename, int superSize)
		{
			filename = Path.Combine(persistentDataPath, filename);
			Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(filename)));
			File.WriteAllBytes(filename, Convert.FromBase64String("iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAYAAAAfFcSJAAAADUlEQVR42mNkYPhfDwAChwGA60e6kgAAAABJRU5ErkJggg=="));
		}
		public static void OpenURL(string url) => openedUrls.Add(url);
	}

	public static class Screen
	{
		/// <summary>
		/// The screen is a fixed 1920x1080 at 320 dpi, unlike Unity, which reports the real
		/// display.
		/// </summary>
		public static int width => 1920;
		public static int height => 1080;
		public static float dpi => 320f;
	}

	public static class SystemInfo
	{
		public static int systemMemorySize => 3072;
		public static int graphicsMemorySize => 1024;
		public static string deviceModel => "Stand-in Device";
		public static string operatingSystem => "Android OS (stand-in)";
	}

	public static class QualitySettings
	{
		/// <summary>
		/// This does nothing here, as does Handheld.Vibrate below, whereas Unity switches the
		/// quality level and vibrates the device.
		/// </summary>
		public static void SetQualityLevel(int index) { }
	}

	public static class Handheld
	{
		public static void Vibrate() { }
	}

	public static class Debug
	{
		static void Write(LogType type, object message)
		{
			// Messages go only to Engine.LogSink and are dropped when no sink is set, whereas
			// Unity always writes them to its log.
			Action<LogType, string> sink = Engine.LogSink;
			if (sink != null) sink(type, message == null ? "Null" : message.ToString());
		}
		public static void Log(object message) => Write(LogType.Log, message);
		public static void LogWarning(object message) => Write(LogType.Warning, message);
		public static void LogError(object message) => Write(LogType.Error, message);
		public static void LogException(Exception exception) => Write(LogType.Exception, exception);
	}

	public static class Resources
	{
		public static Object Load(string path)
		{
			Object o;
			return Engine.assets.TryGetValue(path, out o) && o ? o : null;
		}
		public static T Load<T>(string path) where T : Object => Load(path) as T;
		public static Object Load(string path, Type systemTypeInstance)
		{
			Object o = Load(path);
			return o != null && systemTypeInstance.IsInstanceOfType(o) ? o : null;
		}
	}

	// Android bridge: every call is a no-op; object results are fresh placeholders so chained calls do not fail.
	public class AndroidJavaObject : IDisposable
	{
		public AndroidJavaObject(string className, params object[] args) { }
		public void Call(string methodName, params object[] args) { }
		public T Call<T>(string methodName, params object[] args) => Result<T>(methodName);
		public T CallStatic<T>(string methodName, params object[] args) => Result<T>(methodName);
		public T GetStatic<T>(string fieldName) => Result<T>(fieldName);
		public void Dispose() { }
		static T Result<T>(string name)
		{
			if (typeof(T) == typeof(AndroidJavaClass)) return (T)(object)new AndroidJavaClass(name);
			return typeof(T) == typeof(AndroidJavaObject) ? (T)(object)new AndroidJavaObject(name) : default(T);
		}
	}
	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className) { }
	}
}

namespace UnityEngine.SceneManagement
{
	public static class SceneManager
	{
		public static AsyncOperation LoadSceneAsync(string sceneName) => Engine.QueueSceneLoad(sceneName, false);
	}
}
