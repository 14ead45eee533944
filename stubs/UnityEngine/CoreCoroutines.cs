// Stand-in for UnityEngine coroutine types: yield instructions, Coroutine handles, AsyncOperation and WWW (served from GAME_WEB_DIR).
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace UnityEngine
{
	public class YieldInstruction { }

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}
	public sealed class WaitForEndOfFrame : YieldInstruction { }

	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal string methodName;
		internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
		internal object wait;
		internal double resumeAt;
		internal int stepFrame = -1;
		internal bool done;
		internal List<Coroutine> waiters;

		internal Coroutine(MonoBehaviour owner, IEnumerator root, string methodName)
		{
			this.owner = owner;
			this.methodName = methodName;
			stack.Push(root);
		}

		// Ends the coroutine and wakes every coroutine that yielded this one.
		internal void Stop()
		{
			if (done) return;
			done = true;
			stack.Clear();
			if (waiters == null) return;
			foreach (Coroutine w in waiters.ToArray())
				if (!w.done && w.wait == this) Engine.Advance(w);
		}
	}

	public class AsyncOperation : YieldInstruction
	{
		internal string sceneName;
		public bool isDone { get; internal set; }
		public float progress { get; internal set; }
		public bool allowSceneActivation { get; set; } = true;
	}

	public class WWW
	{
		byte[] data = new byte[0];
		Texture2D tex;

		public WWW(string url)
		{
			// Unity's WWW downloads in the background and reports isDone as false until it
			// finishes; this stub reads the whole response in the constructor, so isDone, error
			// and bytes are final as soon as it returns.
			try { Fetch(url); }
			catch (Exception e) { error = e.Message; }
			isDone = true;
		}

		public bool isDone { get; private set; }
		public string error { get; private set; }
		public byte[] bytes => data;
		public string text => Encoding.UTF8.GetString(data);
		public Texture2D texture
		{
			get
			{
				if (tex == null) { tex = new Texture2D(8, 8); if (data.Length > 0) tex.LoadImage(data); }
				return tex;
			}
		}

		// file:// URLs read the local file; other URLs read GAME_WEB_DIR/<file name of the URL path>, or fail as offline.
		void Fetch(string url)
		{
			string file;
			if (url.StartsWith("file://", StringComparison.OrdinalIgnoreCase))
			{
				file = url.Substring(7);
				while (file.StartsWith("//")) file = file.Substring(1);
				if (file.Length > 2 && file[0] == '/' && file[2] == ':') file = file.Substring(1);
			}
			else
			{
				string dir = Environment.GetEnvironmentVariable("GAME_WEB_DIR");
				if (string.IsNullOrEmpty(dir)) { error = "offline"; return; }
				file = Path.Combine(dir, Path.GetFileName(new Uri(url).AbsolutePath));
			}
			if (File.Exists(file)) data = File.ReadAllBytes(file);
			else error = "404 Not Found";
		}
	}
}
