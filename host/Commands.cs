// The host's typed commands: each runs the frames it needs (time does not pass between commands) and `show` prints the game state.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using AppodealAds.Unity.Api;
using Area730.Notifications;
using Facebook.Unity;
using GameAnalyticsSDK;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public static class Commands
{
	static readonly CultureInfo Inv = CultureInfo.InvariantCulture;

	// Registers the scenes, loads the loader (focus arrives once it is up) and runs until the game scene has started, or 30 s;
	// with stopAtIntro it stops while the intro plays, so its Skip button can be clicked. Gives the scenes seen on the way.
	public static List<string> Start(bool stopAtIntro = false)
	{
		Scenes.Register();
		Engine.LoadScene("Loader");
		Engine.Focus(true);
		List<string> scenes = new List<string> { Engine.currentScene };
		for (int i = 0; i < 30 * 30 && !GameRunning && !(stopAtIntro && Engine.currentScene == "Intro"); i++)
		{
			Engine.Step();
			if (scenes[scenes.Count - 1] != Engine.currentScene) scenes.Add(Engine.currentScene);
		}
		return scenes;
	}

	public static bool GameRunning => Engine.currentScene == "Game" && SharedData.isEnabled;

	// Reads commands one a line until `quit` or the end of the input; both deliver OnApplicationQuit.
	public static void Run(TextReader input, TextWriter output, bool echo = false)
	{
		string line;
		while ((line = input.ReadLine()) != null)
		{
			if (echo && line.Trim().Length > 0) output.WriteLine("> " + line.Trim());
			if (!Execute(line, output)) return;
		}
		Engine.Quit();
	}

	// Runs one command; false once the program should end.
	public static bool Execute(string line, TextWriter output)
	{
		string[] w = line.Trim().Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
		if (w.Length == 0) return true;
		// While the intro plays only a click on it, wait and quit run as typed; any other command first lets the intro end.
		if (Engine.currentScene == "Intro" && !(w[0] == "click" && w.Length > 1 && w[1].StartsWith("LoadNextScene.")) && w[0] != "wait" && w[0] != "quit")
			for (int i = 0; i < 30 * 30 && !GameRunning; i++) Engine.Step();
		try
		{
			switch (w[0].ToLowerInvariant())
			{
				case "left": Move(KeyCode.LeftArrow); break;
				case "right": Move(KeyCode.RightArrow); break;
				case "up": Move(KeyCode.UpArrow); break;
				case "down": Move(KeyCode.DownArrow); break;
				case "key": Key((KeyCode)Enum.Parse(typeof(KeyCode), w[1], true), w.Length > 2 ? Num(w[2]) : 0.2f); break;
				case "tap": Tap(Cell(w[1], w[2])); break;
				case "longpress": LongPress(Cell(w[1], w[2])); break;
				case "swipe": Swipe(w[1]); break;
				case "click": output.WriteLine(Click(w[1], w.Length > 2 ? string.Join(" ", w, 2, w.Length - 2) : null)); break;
				case "wait": Engine.Run(Num(w[1])); break;
				case "focus": Engine.Focus(OnOff(w[1])); Engine.Step(); break;
				case "pause": Engine.Pause(OnOff(w[1])); Engine.Step(); break;
				case "fps": Engine.FrameRate(Math.Max(1, int.Parse(w[1], Inv))); break;
				case "show": output.Write(Show()); break;
				case "quit": Engine.Quit(); return false;
				default: output.WriteLine("unknown command: " + w[0]); break;
			}
		}
		catch (Exception e) when (e is IndexOutOfRangeException || e is FormatException || e is ArgumentException)
		{
			output.WriteLine("bad command: " + line.Trim() + " (" + e.Message + ")");
		}
		output.Flush();
		return true;
	}

	static float Num(string s) => float.Parse(s, Inv);
	static bool OnOff(string s) => s == "on" || s == "true" || s == "1" ? true : s == "off" || s == "false" || s == "0" ? false : throw new FormatException("on or off");

	// ---- keys ----

	// The arrow held until the move is taken (the player's cell changes, or a push or a refusal resets the input timer, or the
	// level's move count rises without a step, as at a closed door), at most 3 s.
	public static void Move(KeyCode arrow)
	{
		MainPlayer player = SharedData.player;
		if (player == null || SharedData.inputs == null) { Key(arrow, 0.2f); return; }
		Vector2 from = player.position;
		float timer = SharedData.inputs.inputTimer;
		_SavedCurrentLevel record = SharedData.savedCurrentLevel;
		int moves = record != null ? record.moveCount : 0;
		Engine.KeyDown(arrow);
		for (int i = 0; i < 90; i++)
		{
			Engine.Step();
			if (player.position != from || SharedData.inputs.inputTimer < timer - 1e-4f || Counted(record, moves)) break;
			timer = SharedData.inputs.inputTimer;
		}
		Engine.KeyUp(arrow);
		Settle(3f);
	}

	// The level record's move count rose while it is still the current one (a level change replaces the record).
	static bool Counted(_SavedCurrentLevel record, int moves) => record != null && record == SharedData.savedCurrentLevel && record.moveCount != moves;

	public static void Key(KeyCode key, float seconds)
	{
		Engine.KeyDown(key);
		Engine.Run(seconds);
		Engine.KeyUp(key);
		Engine.Step();
	}

	// Frames until the player has stood still for a few frames (at most the given time).
	static void Settle(float max)
	{
		int still = 0;
		for (int i = 0; i < max * 30 && still < 5; i++)
		{
			Engine.Step();
			bool moving = SharedData.player != null && (SharedData.player.isMoving || SharedData.player.sequencePlaying);
			still = moving ? 0 : still + 1;
		}
	}

	// ---- touches ----

	static Vector2 Cell(string x, string y) => new Vector2(int.Parse(x, Inv), int.Parse(y, Inv));

	public static Vector2 ScreenOf(Vector2 cell)
	{
		Vector3 s = Camera.main.WorldToScreenPoint(SharedData.origin.ToWorld(cell.x, cell.y));
		return new Vector2(s.x, s.y);
	}

	static Gesture Finger(Vector2 start, Vector2 at, EasyTouch.SwipeDirection swipe = EasyTouch.SwipeDirection.None)
		=> new Gesture { startPosition = start, position = at, swipe = swipe };

	// A tap on a grid cell: the finger goes down and up within a few frames.
	public static void Tap(Vector2 cell)
	{
		Engine.Touch(true);
		Engine.Step(3);
		Vector2 s = ScreenOf(cell);
		EasyTouch.RaiseTouchUp(Finger(s, s));
		EasyTouch.RaiseSimpleTap(Finger(s, s));
		Engine.Touch(false);
		Settle(10f);
	}

	// A finger held on a cell: the long tap starts after a second, the finger lifts half a second later.
	public static void LongPress(Vector2 cell)
	{
		Engine.Touch(true);
		Engine.Run(1f);
		Vector2 s = ScreenOf(cell);
		EasyTouch.RaiseLongTapStart(Finger(s, s));
		Engine.Run(0.5f);
		EasyTouch.RaiseLongTapEnd(Finger(s, s));
		EasyTouch.RaiseTouchUp(Finger(s, s));
		Engine.Touch(false);
		Settle(10f);
	}

	// A swipe of about 1.5 cm from the player, raised once; the finger stays down until the move is taken (as for keys), then lifts.
	public static void Swipe(string dir)
	{
		EasyTouch.SwipeDirection swipe = (EasyTouch.SwipeDirection)Enum.Parse(typeof(EasyTouch.SwipeDirection), dir, true);
		Vector2 step = swipe == EasyTouch.SwipeDirection.Left ? Vector2.left : swipe == EasyTouch.SwipeDirection.Right ? Vector2.right
			: swipe == EasyTouch.SwipeDirection.Up ? Vector2.up : swipe == EasyTouch.SwipeDirection.Down ? Vector2.down : throw new FormatException("left, right, up or down");
		MainPlayer player = SharedData.player;
		Engine.Touch(true);
		Engine.Step();
		Vector2 s = player != null ? ScreenOf(player.position) : new Vector2(Screen.width / 2f, Screen.height / 2f);
		Vector2 e = s + step * (1.5f * Screen.dpi / 2.54f);
		EasyTouch.RaiseSwipeStart(Finger(s, s, swipe));
		Engine.Step();
		Vector2 from = player != null ? player.position : Vector2.zero;
		float timer = SharedData.inputs != null ? SharedData.inputs.inputTimer : 0f;
		_SavedCurrentLevel record = SharedData.savedCurrentLevel;
		int moves = record != null ? record.moveCount : 0;
		EasyTouch.RaiseSwipe(Finger(s, e, swipe));
		for (int i = 0; i < 90 && player != null; i++)
		{
			Engine.Step();
			if (player.position != from || SharedData.inputs.inputTimer < timer - 1e-4f || Counted(record, moves)) break;
			timer = SharedData.inputs.inputTimer;
		}
		EasyTouch.RaiseSwipeEnd(Finger(s, e, swipe));
		EasyTouch.RaiseTouchUp(Finger(s, e, swipe));
		Engine.Touch(false);
		Settle(3f);
	}

	// ---- buttons ----

	// Calls Component.Method on the scene's component (active objects first), as a button's wiring does, then runs half a second.
	public static string Click(string target, string arg)
	{
		int dot = target.LastIndexOf('.');
		if (dot <= 0) return "click needs Component.Method";
		string typeName = target.Substring(0, dot), methodName = target.Substring(dot + 1);
		Component c = FindComponent(typeName);
		if (c == null) return "no " + typeName + " in the scene";
		const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.FlattenHierarchy;
		MethodInfo m = c.GetType().GetMethods(flags).FirstOrDefault(x => x.Name == methodName && Fits(x, Parts(x, arg)));
		if (m == null) return "no " + typeName + "." + methodName + (arg == null ? "()" : "(arg)");
		ParameterInfo[] ps = m.GetParameters();
		string[] parts = Parts(m, arg);
		object[] args = ps.Select((p, i) => i < parts.Length ? Convert(parts[i], p.ParameterType) : IsEvent(p) ? new UnityEngine.EventSystems.BaseEventData(UnityEngine.EventSystems.EventSystem.current) : p.DefaultValue).ToArray();
		Engine.Step();
		try
		{
			object result = m.Invoke(c, args);
			if (result is IEnumerator routine && c is MonoBehaviour mb) mb.StartCoroutine(routine);
		}
		catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
		Engine.Run(0.5f);
		return "clicked " + typeName + "." + methodName + (arg == null ? "" : " " + arg);
	}

	// ARG fills the parameters in order, one word each, the last one given taking the rest (e.g. `ShowAlert Error some text`).
	static string[] Parts(MethodInfo m, string arg) => arg == null ? new string[0] : arg.Split(new[] { ' ' }, Math.Max(1, m.GetParameters().Length), StringSplitOptions.RemoveEmptyEntries);

	static bool Fits(MethodInfo m, string[] parts)
	{
		ParameterInfo[] ps = m.GetParameters();
		return ps.Skip(parts.Length).All(p => p.HasDefaultValue || IsEvent(p)) && ps.Length >= parts.Length;
	}

	// An event handler's BaseEventData (OnSelect and the like) gets the current EventSystem's event, as a UI event does.
	static bool IsEvent(ParameterInfo p) => p.ParameterType == typeof(UnityEngine.EventSystems.BaseEventData);

	static object Convert(string arg, Type t)
	{
		if (t == typeof(string)) return arg;
		if (t.IsEnum) return int.TryParse(arg, out int n) ? Enum.ToObject(t, n) : Enum.Parse(t, arg, true);
		if (t == typeof(bool)) return OnOff(arg.ToLowerInvariant());
		return System.Convert.ChangeType(arg, t, Inv);
	}

	// The component of that type name on a live object, else on an inactive scene object (prefab assets left out).
	// "Type#N" names the Nth live one (from 0), e.g. the cells of the level grid.
	public static Component FindComponent(string typeName)
	{
		int hash = typeName.IndexOf('#');
		if (hash > 0)
			return Live(typeName.Substring(0, hash)).ElementAtOrDefault(int.Parse(typeName.Substring(hash + 1), Inv));
		Component inactive = null;
		foreach (GameObject g in Engine.objects.ToArray())
		{
			if (g.destroyed || g.transform.root.gameObject.isPrefab) continue;
			foreach (Component c in g.GetComponents<Component>())
				if (c.GetType().Name == typeName || c.GetType().FullName == typeName)
				{
					if (g.IsLive) return c;
					if (inactive == null) inactive = c;
				}
		}
		return inactive;
	}

	static IEnumerable<Component> Live(string typeName) => Engine.objects.ToArray().Where(g => !g.destroyed && g.IsLive)
		.SelectMany(g => g.GetComponents<Component>()).Where(c => c.GetType().Name == typeName);

	// ---- show ----

	public static string Show()
	{
		StringBuilder sb = new StringBuilder();
		WorldManager world = SharedData.worldManager;
		Level level = world != null ? world.level : null;
		if (level == null || SharedData.savedSharedData == null) return "no level (scene " + Engine.currentScene + ")\n";
		sb.AppendLine("level " + level.uid + " \"" + level.name + "\" type " + level.type + ", mode " + SharedData.gameMode + ", size " + level.width + "x" + level.height);
		foreach (string row in Grid(level)) sb.AppendLine("  " + row);
		_SavedSharedData save = SharedData.savedSharedData;
		_SavedCurrentLevel current = SharedData.savedCurrentLevel;
		uint state;
		save.levels_states.TryGetValue(level.uid, out state);
		sb.AppendLine("player " + Cell(SharedData.player != null ? SharedData.player.position : new Vector2(-1, -1)) + (current != null ? "  moves " + current.moveCount + "  block moves " + current.blockMoveCount + "  undo history " + SharedData.gameplay.history.Count : ""));
		sb.AppendLine("undo " + save.undoCount + "/" + save.undoMax + "  bits " + save.bitsCount + "  keys " + save.keyCount + "  stars " + SharedData.tabMenu.GetStars(level.uid) + "/" + save.stars.Count + " total  level state " + state + " (" + States(state) + ")");
		sb.Append(Theme(world) + Displays() + Hud());
		sb.Append(Menu());
		sb.AppendLine("settings music " + OnOff(save.settingMusic, !DarkTonic.MasterAudio.MasterAudio.PlaylistsMuted) + "  sound " + OnOff(save.settingSoundFX, !DarkTonic.MasterAudio.MasterAudio.MixerMuted)
			+ "  cloud save " + OnOff(CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.GetBool("ActivateCloudSave"), GoogleCloud.Data.saveGames) + "  quality " + SharedData.quality + " (prefs " + PlayerPrefs.GetInt("Quality") + ")  language " + I2.Loc.LocalizationManager.CurrentLanguage
			+ (SharedData.tabMenu != null && SharedData.tabMenu.hackDoorTimer != null && SharedData.tabMenu.hackDoorTimer.activeSelf ? "  door hack " + SharedData.savedSharedData.currentDoorHack + " in " + SharedData.tabMenu.hackDoorTimerText.text : ""));
		sb.AppendLine("notifications " + AndroidNotifications.scheduled.Count + (AndroidNotifications.scheduled.Count == 0 ? "" : ": " + string.Join("; ", AndroidNotifications.scheduled.Select(n => n.Id + " \"" + n.Title + "\" in " + (n.Delay / 1000 / 60) + " min"))));
		sb.AppendLine("ads rewarded " + Appodeal.Shown.Count(a => a == "rewarded_video") + ", interstitial " + Appodeal.Shown.Count(a => a == "interstitial"));
		sb.AppendLine("analytics " + Last(GameAnalytics.events.Select(e => string.Join(" ", e.Split(':', StringSplitOptions.RemoveEmptyEntries)))));
		sb.AppendLine("social " + Last(Social.Reports) + "\nfacebook " + Last(FB.Calls) + "\nopened url " + Last(Application.openedUrls, 1));
		return sb.ToString();
	}

	// The last entries of a service's record, oldest first.
	static string Last(IEnumerable<string> record, int count = 5)
	{
		List<string> all = record.ToList();
		return all.Count == 0 ? "none" : string.Join(", ", all.Skip(Math.Max(0, all.Count - count)));
	}

	// The in-level HUD as shown: the header (GameMenu), the undo button and its gauges, the circle notifications, the share button
	// and the solution hint.
	static string Hud()
	{
		GameMenu header = SharedData.gameplay != null ? SharedData.gameplay.gameMenu : null;
		GameplayMenuController menu = SharedData.gameplayMenu;
		if (header == null || menu == null) return "";
		UndoButtonUI undo = menu.UndoButton;
		GameObject step = SharedData.gameplay.solutionStepObject;
		List<CircleButtonUI> notes = menu.GetComponentsInChildren<CircleButtonUI>().ToList();
		return "hud header " + (!header.gameObject.activeSelf || header.titleCanvasGroup.alpha + header.statsCanvasGroup.alpha == 0f ? "hidden" : "\"" + header.titleText.text + "\"" + (header.starsStats.activeSelf ? " stars " + header.stars.Count(i => i.color.a >= 0.5f) + "/3" : "")
				+ (header.gameModeStats.activeSelf ? " counter " + header.gameModeText.text : "")) + "\n"
			+ "hud undo " + (!undo.isVisible ? "hidden" : (undo.imgTimeCoinsAmount.sprite == undo.infiniteCircle ? "∞" : undo.value.text) + " fills "
				+ string.Join(",", new[] { undo.imgTimeCoinsAmount.fillAmount, undo.imgTimeCoinsLimit.fillAmount, undo.circle.enabled ? undo.circle.fillAmount : 0f }.Select(f => f.ToString("0.##", Inv)))) + "\n"
			+ (notes.Count == 0 ? "hud notification none\n" : string.Concat(notes.Select(n => "hud notification \"" + n.value.text.Replace("\n", " | ") + "\"\n")))
			+ "hud share button " + (menu.shareButton.activeSelf ? "shown" : "hidden") + "\n"
			+ "hud solution " + (step.activeSelf ? "step " + SharedData.solutionsCurrentStep + " at " + Cell(SharedData.origin.ToCoordinate(step.transform.position)) : "none") + "\n";
	}

	// A setting as saved, and as the service holds it.
	static string OnOff(bool saved, bool live) => (saved ? "on" : "off") + (saved == live ? "" : " (audio/cloud " + (live ? "on" : "off") + ")");

	static string Cell(Vector2 p) => "(" + (int)p.x + "," + (int)p.y + ")";

	static string States(uint s)
	{
		List<string> names = new List<string>();
		string[] bits = { "finished", "time", "perfect", "collect", "seen", "", "", "played" };
		for (int i = 0; i < bits.Length; i++) if ((s & (1u << i)) != 0 && bits[i] != "") names.Add(bits[i]);
		return names.Count == 0 ? "none" : string.Join(",", names);
	}

	// The map's chars as they stand now: floor '.', blocks by their char, then collectibles (* star, o coin) and the player P.
	static List<string> Grid(Level level)
	{
		char[,] g = new char[level.width, level.height];
		for (int y = 0; y < level.height; y++) for (int x = 0; x < level.width; x++) g[x, y] = '.';
		foreach (BlockData b in level.blocks)
			if (In(level, b.x, b.y) && (g[b.x, b.y] == '.' || !b.walkable)) g[b.x, b.y] = b.type;
		foreach (Collectible c in level.collectibles)
			if (!c.pickedUp && In(level, (int)c.coords.x, (int)c.coords.y)) g[(int)c.coords.x, (int)c.coords.y] = '*';
		foreach (Collectible c in level.collects)
			if (!c.pickedUp && In(level, (int)c.coords.x, (int)c.coords.y)) g[(int)c.coords.x, (int)c.coords.y] = 'o';
		if (SharedData.player != null && In(level, (int)SharedData.player.position.x, (int)SharedData.player.position.y))
			g[(int)SharedData.player.position.x, (int)SharedData.player.position.y] = 'P';
		List<string> rows = new List<string>();
		for (int y = 0; y < level.height; y++)
		{
			StringBuilder r = new StringBuilder();
			for (int x = 0; x < level.width; x++) r.Append(g[x, y]);
			rows.Add(r.ToString());
		}
		if (level.endPoint.x >= 0) rows.Add("exit " + Cell(level.endPoint) + (SharedData.exitDoor != null ? (SharedData.exitDoor.isOpen ? " open" : " closed") : ""));
		return rows;
	}

	static bool In(Level level, int x, int y) => x >= 0 && y >= 0 && x < level.width && y < level.height;

	// The theme colours as applied (ambient sky, light, floor, camera background) and the UI tint (thumbs).
	static string Theme(WorldManager w)
	{
		ThemeDataColors t = w.themeDataColors;
		return t == null ? "theme none\n" : "theme sky " + Rgb(RenderSettings.ambientSkyColor) + "  light " + Rgb(w.mainLight.color) + "  floor " + Rgb(w.floor.material.color)
			+ "  camera " + Rgb(w.mainCamera.backgroundColor) + "  thumbs " + Rgb(t.thumbsColor) + "\n";
	}

	static string Rgb(Color c) => (int)Math.Round(c.r * 255f) + "," + (int)Math.Round(c.g * 255f) + "," + (int)Math.Round(c.b * 255f);

	static readonly string[] DisplayNames = { "TouchHint", "PadHint", "TouchHelp", "PadHelp", "SwipeHint", "Play", "Back", "Header", "Hint0", "Hint1", "Hint2" };

	// The input device, the shown device- and level-dependent displays and tutorial hints (TutoDisplay), and the debug texts (FPSDisplay,
	// FPS's box, KeyCodeTester).
	static string Displays()
	{
		if (SharedData.inputs == null) return "";
		IEnumerable<string> shown = Engine.objects.Where(g => !g.destroyed && g.IsLive && DisplayNames.Contains(g.name)).Select(g => g.name);
		FPSDisplay fps = (FPSDisplay)FindComponent("FPSDisplay");
		KeyCodeTester keys = (KeyCodeTester)FindComponent("KeyCodeTester");
		return "input " + SharedData.inputs.lastInputType + (SharedData.usePad ? " (pad)" : "") + ", shown " + string.Join(" ", shown) + "\n"
			+ (fps == null ? "" : "debug " + fps.fpsText.text + (Engine.guiTexts.Count == 0 ? "" : ", " + Engine.guiTexts[0].Split('\n')[0])
				+ (keys.text.text == "" ? "" : ", " + keys.text.text.Trim().Replace("\n", " | ")) + "\n");
	}

	// The tab menu: open tab, open pages and popups (bottom to top), the door of an open door popup, and the last alert.
	static string Menu()
	{
		TabUIController tab = SharedData.tabMenu;
		if (tab == null) return "";
		List<string> pages = tab.OpenPageNames();
		bool door = tab.IsPopupOpen(PopupName.DoorAlert) || tab.IsPopupOpen(PopupName.PremiumDoorAlert);
		return "menu " + tab.menuStatus + ", tab " + tab.CurrentTab + ", pages " + (pages.Count == 0 ? "none" : string.Join(" > ", pages)) + "\n"
			+ (door && tab.data.TryGetValue("DoorId", out object id) ? "door " + id + ", key cost " + tab.data["DoorKey"] + "\n" : "")
			+ (tab.alertBox == null || string.IsNullOrEmpty(tab.alertBox.message) ? "" : "last alert " + tab.alertBox.alertType + ": " + tab.alertBox.message + "\n")
			+ string.Concat(Live("UILevelLines").Cast<UILevelLines>().OrderBy(l => l.lineID).Select(l => "level line " + l.lineID + ":"
				+ string.Concat(l.elementsInLine.Where(e => e.button.interactable).Select(Cell)) + "\n"))
			+ string.Concat(Live("RefreshFooterBar").Cast<RefreshFooterBar>().Select(f => "footer keys " + f.currencyKeyCount.text + ", bits " + f.currencyCollectibleCount.text + ", time coins " + f.currencyUndosCount.text + "\n"))
			+ string.Concat(Live("ShopSkin").Cast<ShopSkin>().Select(s => "skin shop " + s.goList.Count + " skins (" + s.goList.Count(e => e.state) + " owned), viewing \"" + s.title.text + "\""
				+ (s.buyButton.activeSelf ? ", buy \"" + s.buyButton.GetComponentInChildren<Text>().text + "\" price " + Price(s) : "") + (s.applyButton.activeSelf ? ", apply" : "")
				+ "; player skin " + (SharedData.player != null ? SharedData.player.skinName : "none") + ", saved " + SharedData.savedSharedData.currentSkin + "\n"))
			+ string.Concat(Live("ShopBundle").Cast<ShopBundle>().Select(b => Shop("ShopBundle", b.cells)))
			+ string.Concat(Live("ShopKeys").Cast<ShopKeys>().Select(k => Shop("ShopKeys", k.cells)))
			+ string.Concat(Live("RefillUndosHandler").Cast<RefillUndosHandler>().Select(r => "refill with bits: " + (r.ScreenBits.activeSelf ? r.bitsBefore.text + " -> " + r.bitsAfter.text + " (" + r.bitsCost.text + ")" : "") + (r.ScreenNotEnougtBits.activeSelf ? "not enough bits (" + r.bitsQuantity.text + ")" : "") + "\n"))
			+ string.Concat(Live("AlertBox").Cast<AlertBox>().Select(a => "alert box " + (a.screenInfo.activeSelf ? "Info" : a.screenError.activeSelf ? "Error" : a.screenSuccess.activeSelf ? "Success" : "no") + " screen: " + a.text.text + "\n"));
	}

	// A pack shop's cells in order: title and price, "best value" where the stick shows; ">" before the selected one.
	static string Shop(string name, List<GameObject> cells) => "shop " + name + ":" + string.Concat(cells.Select(c => (c == EventSystem.current.currentSelectedGameObject ? " > " : " ")
		+ (c.GetComponent<UiBundleElement>() is UiBundleElement b ? Pack(b.title, b.price, b.bestValueStick)
			: c.GetComponent<UiValuePackElement>() is UiValuePackElement v ? Pack(v.title, v.price, v.bestValueStick) : ""))) + "\n";

	static string Pack(Text title, Text price, GameObject stick) => "[" + title.text + " " + price.text + (stick.activeSelf ? " best value" : "") + "]";

	// The viewed skin's price: bits (its Tag) or the store's price string.
	static string Price(ShopSkin s) => typeof(ShopSkin).GetField("selectedData", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(s) is StoreProduct p ? (p.Tag is int bits ? bits + " bits" : p.GetPriceString()) : "?";

	// A level cell: "LIDn", its earned stars (* of 3, none for the first level), badges T/P/C, locked, selected.
	static string Cell(UILevelElement e) => " [LID" + e.title.text + (e.stars[0].enabled ? " " + new string('*', e.stars.Count(s => s.sprite == e.Star)).PadRight(3, '-') : "")
		+ (e.TimeAttack01.gameObject.activeSelf ? " T" : "") + (e.PrefectMove01.gameObject.activeSelf ? " P" : "") + (e.CollectMania01.gameObject.activeSelf ? " C" : "")
		+ (e.locked.activeSelf ? " locked" : "") + (e.selectionBox.activeSelf ? " <" : "") + "]";
}
