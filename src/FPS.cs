/*
 * Draws a debug overlay with averaged frame rate, render time per frame, screen size, device
 * memory and managed-heap figures. Update averages frames over windows of updateDelay seconds.
 * OnPreCull and OnPostRender time each render into totalCPU, and Update divides that by the frame
 * count when a window closes. Unity calls those two only on a script attached to a camera, so
 * elsewhere CPU stays at 0. OnGUI samples the garbage collector on every GUI pass and builds the
 * text box.
 */
using System;
using System.Diagnostics;
using System.Text;
using UnityEngine;

public class FPS : MonoBehaviour
{
	private float _accum;

	private int _frames;

	private float _timeleft;

	private float _fps;

	private double _cpu;

	private bool _stylesSet;

	private GUIStyle _fpsStyle;

	private Stopwatch _stopwatch;

	private double startCPU;

	private double totalCPU;

	private float lastCollect;

	private float lastCollectNum;

	private float delta;

	private int allocRate;

	private int lastAllocMemory;

	/// <summary>
	/// Far in the past so the first OnGUI takes an allocation sample at once.
	/// </summary>
	private float lastAllocSet = -9999f;

	private int allocMem;

	private int collectAlloc;

	private int peakAlloc;

	public float updateDelay = 0.5f;

	public TextAlignment alignment = TextAlignment.Right;

	/// <summary>
	/// 0 leaves Application.targetFrameRate untouched; the default -1 sets the platform default.
	/// </summary>
	public int limitFrameRate = -1;

	private void Awake()
	{
		this._timeleft = this.updateDelay;
		this._stopwatch = Stopwatch.StartNew();
	}

	private void Start()
	{
		if (this.limitFrameRate != 0)
		{
			Application.targetFrameRate = this.limitFrameRate;
		}
	}

	public void OnPreCull()
	{
		this.startCPU = this._stopwatch.Elapsed.TotalMilliseconds;
	}

	public void OnPostRender()
	{
		this.totalCPU += this._stopwatch.Elapsed.TotalMilliseconds - this.startCPU;
	}

	private void Update()
	{
		this._timeleft -= Time.deltaTime;
		// Sums instantaneous rates scaled by timeScale: at timeScale 1 a 0.02 s frame adds 50, and
		// at timeScale 0 the shown FPS becomes 0.
		this._accum += Time.timeScale / Time.deltaTime;
		this._frames++;
		if (this._timeleft <= 0.0)
		{
			// Example: 25 frames of 0.02 s fill a 0.5 s window, _accum is 1250 and FPS is 50.
			this._fps = this._accum / this._frames;
			this._cpu = this.totalCPU / this._frames;
			this._timeleft = this.updateDelay;
			this._accum = 0f;
			this._frames = 0;
			this.totalCPU = 0.0;
		}
	}

	private void OnGUI()
	{
		if (!this._stylesSet)
		{
			this._stylesSet = true;
			this._fpsStyle = new GUIStyle(GUI.skin.box);
			this._fpsStyle.font = Font.CreateDynamicFontFromOSFont("Lucida Console", 12);
			this._fpsStyle.alignment = TextAnchor.UpperLeft;
			this._fpsStyle.normal.textColor = Color.white;
		}
		int collectionCount = GC.CollectionCount(0);
		// A changed gen-0 collection count means a collection ran since the last GUI pass; delta
		// is the time between detected collections and collectAlloc keeps the heap size from the
		// sample before it.
		if (collectionCount != this.lastCollectNum)
		{
			this.lastCollectNum = collectionCount;
			this.delta = Time.realtimeSinceStartup - this.lastCollect;
			this.lastCollect = Time.realtimeSinceStartup;
			this.collectAlloc = this.allocMem;
		}
		this.allocMem = (int)GC.GetTotalMemory(forceFullCollection: false);
		this.peakAlloc = ((this.allocMem <= this.peakAlloc) ? this.peakAlloc : this.allocMem);
		if (Time.realtimeSinceStartup - this.lastAllocSet > 0.3f)
		{
			// Heap growth over the last ~0.3 s, not per second; a negative change after a
			// collection keeps the previous rate.
			int allocGrowth = this.allocMem - this.lastAllocMemory;
			this.lastAllocMemory = this.allocMem;
			this.lastAllocSet = Time.realtimeSinceStartup;
			if (allocGrowth >= 0)
			{
				this.allocRate = allocGrowth;
			}
		}
		StringBuilder stringBuilder = new StringBuilder();
		stringBuilder.Append("FPS: ".PadRight(6) + this._fps.ToString("f2") + "\n");
		stringBuilder.Append("CPU: ".PadRight(6) + this._cpu.ToString("f2") + "ms\n");
		stringBuilder.Append("Screen\n");
		stringBuilder.Append(Screen.width + "x" + Screen.height + ":" + Screen.dpi.ToString("0.0"));
		stringBuilder.Append("\n");
		stringBuilder.Append("Memory\n");
		stringBuilder.Append("RAM: ".PadRight(6));
		// systemMemorySize is in megabytes, so dividing by 1000 shows a rough gigabyte figure.
		stringBuilder.Append((SystemInfo.systemMemorySize / 1000f).ToString("f1"));
		stringBuilder.Append("gb\n");
		stringBuilder.Append("VRAM: ".PadRight(6));
		stringBuilder.Append((SystemInfo.graphicsMemorySize / 1000f).ToString("f1"));
		stringBuilder.Append("gb\n");
		stringBuilder.Append("GC\n");
		stringBuilder.Append("Allc: ".PadRight(6));
		// Bytes divided by 1,000,000, rounded to whole megabytes.
		stringBuilder.Append((this.allocMem / 1000000f).ToString("0"));
		stringBuilder.Append("mb\n");
		stringBuilder.Append("Peak: ".PadRight(6));
		stringBuilder.Append((this.peakAlloc / 1000000f).ToString("0"));
		stringBuilder.Append("mb\n");
		stringBuilder.Append("Last: ".PadRight(6));
		stringBuilder.Append((this.collectAlloc / 1000000f).ToString("0"));
		stringBuilder.Append("mb\n");
		stringBuilder.Append("Rate: ".PadRight(6));
		stringBuilder.Append((this.allocRate / 1000000f).ToString("0.0"));
		stringBuilder.Append("mb\n");
		stringBuilder.Append("Freq: ".PadRight(6));
		stringBuilder.Append(this.delta.ToString("0.00"));
		stringBuilder.Append("s\n");
		// Places the 120-wide box at the left edge, centred, or at the right edge for any other
		// alignment.
		switch (this.alignment)
		{
		case TextAlignment.Left:
			GUI.Label(new Rect(4f, 4f, 120f, 180f), stringBuilder.ToString(), this._fpsStyle);
			break;
		case TextAlignment.Center:
			GUI.Label(new Rect(Screen.width * 0.5f - 60f, 4f, 120f, 180f), stringBuilder.ToString(), this._fpsStyle);
			break;
		default:
			GUI.Label(new Rect(Screen.width - 120, 4f, 120f, 180f), stringBuilder.ToString(), this._fpsStyle);
			break;
		}
	}
}
