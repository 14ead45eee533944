// The host's scenes and resources: what the Unity editor would hold (scene objects wired as their fields say, blank art).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using Ixmefen.Inputs;
using Ixmefen.Utils;
using PigeonCoopToolkit.Effects.Trails;
using Rewired.Integration.UnityUI;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// Builds the host's scenes from code. Each builder makes its objects with Obj and Make, wires
/// their fields by hand, then calls FillAll so that any serialized field still empty gets a blank
/// object instead of staying null.
/// </summary>
public static class Scenes
{
	/// <summary>
	/// Seconds from building the intro until its AnimationEvent calls Finished. This fits within
	/// the 30 s, or 900 frames, that Commands.Start allows.
	/// </summary>
	public const float IntroLength = 8f;

	// Registers the three scenes and the resources; the program then loads "Loader".
	public static void Register()
	{
		// Resources are registered before any scene is built, so prefabs and skins can be looked
		// up as soon as a scene starts.
		RegisterResources();
		Engine.RegisterScene("Loader", BuildLoader);
		Engine.RegisterScene("Intro", BuildIntro);
		Engine.RegisterScene("Game", BuildGame);
	}

	// ---- Loader and Intro ----

	static void BuildLoader()
	{
		// The canvas is a root of its own. FillAll below covers only the loader's object and its
		// children.
		Transform canvas = Obj("Canvas").transform;
		AutoLoadScene loader = Make<AutoLoadScene>("Loader", null);
		// The loader goes to the intro first and names the game as its final scene.
		loader.introSceneName = "Intro";
		loader.sceneName = "Game";
		loader.slider = Make<Image>("Slider", canvas);
		loader.sliderBackground = Make<Image>("SliderBackground", canvas);
		loader.loadingText = Make<Text>("LoadingText", canvas);
		FillAll(loader.gameObject);
	}

	static void BuildIntro()
	{
		// While this scene is current, Commands.Execute runs a "click LoadNextScene.Method" as
		// typed, so the Skip button can be pressed. Any other command first waits for the game.
		LoadNextScene next = Make<LoadNextScene>("IntroManager", null);
		next.sceneName = "Game";
		next.loadingUi = Obj("LoadingUI");
		next.skipButton = Obj("SkipButton");
		next.cinematicCameras = Obj("CinematicCameras");
		Make<Camera>("CinematicCamera", next.cinematicCameras.transform);
		next.skipCamera = Make<Camera>("SkipCamera", null);
		// The skip camera starts inactive, apart from the cinematic camera that is parented under
		// CinematicCameras.
		next.skipCamera.transform.position = new Vector3(-1f, 0f, 0f);
		next.skipCamera.gameObject.SetActive(false);
		next.cinematic = Make<Animator>("Cinematic", null);
		// The finisher points back at the scene loader, and the event added below calls its
		// Finished.
		next.cinematic.gameObject.AddComponent<IntroFinishLoading>().loadNextScene = next;
		// The cinematic's animation event: Finished() at the end of the clip.
		next.cinematic.gameObject.AddComponent<AnimationEvent>().Set(Time.time + IntroLength, next.cinematic.GetComponent<IntroFinishLoading>(), "Finished");
		// Only the IntroManager's components are filled. Loading UI, skip button and cinematic are
		// separate roots and keep the fields set here.
		FillAll(next.gameObject);
	}

	// Stands for an animation clip's event: calls the named (private) method when the clip reaches it.
	public class AnimationEvent : MonoBehaviour
	{
		/// <summary>
		/// The absolute Time.time to fire at. Set computes it as the build time plus IntroLength;
		/// for example, built at 2 s, it fires at 10 s.
		/// </summary>
		float at;
		/// <summary>
		/// Non-null only until the call is made, so the event fires once.
		/// </summary>
		Component target;
		string method;

		public void Set(float time, Component target, string method) { at = time; this.target = target; this.method = method; }

		void Update()
		{
			// The 1e-4 tolerance lets summed frame times such as 9.99999 count as the due time.
			if (target == null || Time.time < at - 1e-4f) return;
			Component t = target;
			// Cleared before the call, so a throwing or re-entrant call is not repeated on later
			// frames.
			target = null;
			// The method must take no parameters, since it is invoked with null arguments. If the
			// name matches no method, GetMethod gives null and this line throws.
			t.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).Invoke(t, null);
		}
	}

	// ---- Game ----

	public static void BuildGame()
	{
		// Objects made after this index belong to this scene. RootsSince uses the count later to
		// fill only them.
		int start = Engine.objects.Count;
		InitializeGame init = Make<InitializeGame>("InitializeGame", null);
		init.notifColor = new[] { new Color(1f, 0.8f, 0.2f), new Color(0.2f, 0.6f, 1f), new Color(0.4f, 1f, 0.4f) };

		// Camera, light, event system.
		Camera cam = Make<Camera>("Main Camera", null);
		// The tag marks this as the main camera, which Commands.ScreenOf uses through Camera.main
		// to turn grid cells into screen points.
		cam.gameObject.tag = "MainCamera";
		// Ten units up and six back, pitched 60 degrees down toward the level.
		cam.transform.position = new Vector3(0f, 10f, -6f);
		cam.transform.rotation = Quaternion.Euler(60f, 0f, 0f);
		RewindEffect rewind = cam.gameObject.AddComponent<RewindEffect>();
		// The rewind effect starts disabled. The camera handler holds it for later use.
		rewind.enabled = false;
		CameraHandler camHandler = cam.gameObject.AddComponent<CameraHandler>();
		camHandler.cam = cam;
		camHandler.rewind = rewind;
		Camera cameraUI = Make<Camera>("UI Camera", null);
		Light light = Make<Light>("Directional Light", null);
		light.transform.rotation = Quaternion.Euler(50f, -30f, 0f);
		GameObject eventSystem = Obj("EventSystem");
		eventSystem.AddComponent<EventSystem>();
		// One input module is shared: the inputs controller and the key controller get the same
		// instance.
		RewiredStandaloneInputModule inputModule = eventSystem.AddComponent<RewiredStandaloneInputModule>();

		// World.
		WorldManager world = Make<WorldManager>("WorldManager", null);
		world.mainLight = light;
		world.mainCamera = cam;
		world.floor = Make<Renderer>("Floor", null);
		world.LevelObject = Obj("LevelObject");
		// The extinguisher particles are a prefab with a smoke child, not a live scene object.
		world.extinguisherParticles = Engine.CreatePrefab("ExtinguisherParticles");
		Make<SmokePlume>("Smoke", world.extinguisherParticles.transform);
		// Three children, of which the first starts inactive (see CollectiblePrefab).
		world.multibits = CollectiblePrefab(Engine.CreatePrefab("Multibits"), 3);

		// Gameplay and inputs.
		Gameplay gameplay = Make<Gameplay>("Gameplay", null);
		InputsController inputs = Make<InputsController>("Inputs", null);
		KeyController keys = inputs.gameObject.AddComponent<KeyController>();
		TouchController touch = inputs.gameObject.AddComponent<TouchController>();
		inputs.gameplay = gameplay;
		inputs.worldManager = world;
		inputs.touchController = touch;
		inputs.inputModule = inputModule;
		keys.rewired = inputModule;
		inputs.pathIndicator = Obj("PathIndicator", inputs.transform);
		inputs.pathIndicator.AddComponent<Trail>();
		LocalNotif notif = Make<LocalNotif>("LocalNotif", null);
		IxmefenAnalytics analytics = Make<IxmefenAnalytics>("Analytics", null);
		AdsHandler ads = Make<AdsHandler>("AdsHandler", null);
		Make<InitalizeSocial>("Social", null);

		gameplay.inputs = inputs;
		gameplay.camHandler = camHandler;
		gameplay.cameraUI = cameraUI;
		gameplay.notif = notif;
		// Both effect curves rise from 0 to 1 at half time and fall back to 0 at time 1.
		gameplay.shakeEffect = new AnimationCurve(new Keyframe(0f, 0f), new Keyframe(0.5f, 1f), new Keyframe(1f, 0f));
		gameplay.blockHighlightEffect = new AnimationCurve(new Keyframe(0f, 0f), new Keyframe(0.5f, 1f), new Keyframe(1f, 0f));
		// GameObjectList pairs names and objects by index: "Key" is the Key child and "Container"
		// is the Container child.
		gameplay.winItemEffect = Obj("WinItemEffect", null, false);
		GameObjectList winList = gameplay.winItemEffect.AddComponent<GameObjectList>();
		winList.gameObjectNames = new List<string> { "Key", "Container" };
		winList.gameObjects = new List<GameObject> { Obj("Key", gameplay.winItemEffect.transform), Obj("Container", gameplay.winItemEffect.transform) };
		// The solution marker starts inactive, so Commands.Hud reports "solution none" until the
		// game shows it.
		gameplay.solutionStepObject = Obj("SolutionStep", null, false);
		Make<Trail>("Trail", gameplay.solutionStepObject.transform);
		gameplay.stargainFx = Engine.CreatePrefab("StarGainFx");
		gameplay.hitBox = Engine.CreatePrefab("HitBox");

		// In-level HUD.
		Transform hud = Obj("HUD").transform;
		GameMenu gameMenu = Make<GameMenu>("GameMenu", hud);
		gameMenu.gameplay = gameplay;
		// Header stars get a Glow child each. The collectible display stars below get none.
		gameMenu.stars = Images(3, gameMenu.transform, "Star", true);
		gameplay.gameMenu = gameMenu;
		GameMenuBottom bottom = Make<GameMenuBottom>("GameMenuBottom", hud);
		bottom.collectibles = new[] { Obj("Collectible0", bottom.transform), Obj("Collectible1", bottom.transform), Obj("Collectible2", bottom.transform) };
		GameplayMenuController menu = Make<GameplayMenuController>("GameplayMenu", hud);
		// The circle notifications are children of the gameplay menu, where Commands.Hud finds
		// them with GetComponentsInChildren.
		menu.notificationStars = Make<CircleButtonUI>("NotificationStars", menu.transform).gameObject;
		menu.notificationBits = Make<CircleButtonUI>("NotificationBits", menu.transform).gameObject;
		menu.notificationShare = Make<CircleButtonUI>("NotificationShare", menu.transform).gameObject;
		menu.notificationKeys = Make<CircleButtonUI>("NotificationKeys", menu.transform).gameObject;
		menu.notificationNewKeys = Make<CircleButtonUI>("NotificationNewKeys", menu.transform).gameObject;
		menu.notificationTimer = Make<CircleButtonUI>("NotificationTimer", menu.transform).gameObject;
		menu.notificationMoves = Make<CircleButtonUI>("NotificationMoves", menu.transform).gameObject;
		menu.UndoButton = Make<UndoButtonUI>("UndoButton", menu.transform);
		// Undo button sprites in order: undo, restart, armed undo.
		menu.UndoButton.sprite = new[] { Blank("undo"), Blank("restart"), Blank("undo_armed") };
		menu.UndoButton.regularCircle = Blank("circle");
		// Commands.Hud prints ∞ when the amount image shows this sprite.
		menu.UndoButton.infiniteCircle = Blank("circle_infinite");
		menu.displayCollectibles = Make<DisplayCollectibles>("DisplayCollectibles", menu.transform);
		menu.displayCollectibles.stars = Images(3, menu.displayCollectibles.transform, "Star", false);
		// The share button starts hidden, and Commands.Hud reports its active state.
		menu.shareButton = Obj("ShareButton", menu.transform, false);
		TutoDisplay tuto = Make<TutoDisplay>("TutoDisplay", hud);
		// Hint0 to Hint2 start inactive. Their names are in Commands.DisplayNames, so "show" lists
		// them once live.
		tuto.elements = new[] { Obj("Hint0", tuto.transform, false), Obj("Hint1", tuto.transform, false), Obj("Hint2", tuto.transform, false) };
		// Controls hints by input device: the touch one with a finger or mouse, the pad one with keys, pad or remote.
		foreach (bool touchHint in new[] { true, false })
		{
			// TouchHint answers touch and mouse, and PadHint answers keyboard, joystick and
			// remote. Both names are in Commands.DisplayNames.
			DisplayBasedOnInputs hint = Make<DisplayBasedOnInputs>(touchHint ? "TouchHint" : "PadHint", hud);
			hint.Mouse = hint.Touch = touchHint;
			hint.Keyboard = hint.Joystick = hint.Remote = !touchHint;
		}

		// Developer tools.
		GameObject debug = Obj("Debug");
		debug.AddComponent<FPS>();
		FPSDisplay fps = debug.AddComponent<FPSDisplay>();
		fps.fpsText = Make<Text>("FpsText", debug.transform);
		// Commands.Displays reads both texts. It reaches into KeyCodeTester whenever an FPSDisplay
		// is found, so the two are made together here.
		debug.AddComponent<KeyCodeTester>().text = Make<Text>("KeysText", debug.transform);

		// Tab menu with its pages and popups.
		TabUIController tabUi = BuildTabMenu();

		// The level page is inactive, so the search must include inactive children to reach the
		// EnableOnPlatform made under it.
		tabUi.levelPage.GetComponentInChildren<EnableOnPlatform>(true).inputs = inputs;
		init.tabUi = tabUi;
		init.gameplay = gameplay;
		init.worldManager = world;
		init.inputs = inputs;
		init.gameplayMenu = menu;
		init.notif = notif;
		init.analytics = analytics;
		init.adsHandler = ads;

		// This runs after all the wiring. Fill leaves set object fields alone, so only fields
		// still empty get blanks.
		foreach (GameObject root in RootsSince(start)) FillAll(root);
		// The level header starts transparent until GameMenu.Show fades it in.
		gameMenu.titleCanvasGroup.alpha = gameMenu.statsCanvasGroup.alpha = 0f;
	}

	// The tab menu: tab bar and tab pages under menuRoot, popups and the level page beside it; pages start closed (inactive).
	static TabUIController BuildTabMenu()
	{
		// Six tabs, each with its own page. Objects are named from the TabName of their index, and
		// pages start closed.
		GameObject root = Obj("TabMenu");
		TabUIController tabUi = root.AddComponent<TabUIController>();
		tabUi.menuRoot = Obj("MenuRoot", root.transform, false);
		tabUi.gMenuUi = tabUi.menuRoot.AddComponent<CanvasGroup>();
		Make<RefreshFooterBar>("Footer", tabUi.menuRoot.transform);
		tabUi.tabs = new GameObject[6];
		tabUi.tabPages = new GameObject[6];
		for (int i = 0; i < 6; i++)
		{
			GameObject tab = Obj("Tab" + (TabName)i, tabUi.menuRoot.transform);
			// Every tab button carries the "Tabs" tag.
			tab.tag = "Tabs";
			TabUISelector selector = tab.AddComponent<TabUISelector>();
			selector.id = i;
			selector.button = tab.AddComponent<Button>();
			tab.AddComponent<MenuElement>();
			tabUi.tabs[i] = tab;
			tabUi.tabPages[i] = Obj("Page" + (TabName)i, tabUi.menuRoot.transform, false);
		}
		// The pad's edge bumpers beside the tab bar: selecting one moves to the previous or next tab.
		foreach (UiBumpers.Bumper side in new[] { UiBumpers.Bumper.LEFT, UiBumpers.Bumper.RIGHT })
		{
			// One button per bumper side, each with UiBumpers set to that side.
			Make<Button>("Bumper" + side, tabUi.menuRoot.transform).gameObject.AddComponent<UiBumpers>().bumper = side;
		}
		// Page 1 holds the skin shop, page 4 the time coins and the bundle shop, and page 5 the
		// settings.
		MenuElement page1 = tabUi.tabPages[1].AddComponent<MenuElement>();
		tabUi.shopSkin = SkinShop(tabUi.tabPages[1].transform, page1);
		tabUi.tabPages[4].AddComponent<TimeCoinsVisualizer>();
		PackShop<ShopBundle, UiBundleElement>(tabUi.tabPages[4].transform);
		Transform settings = tabUi.tabPages[5].transform;
		tabUi.SettingMusic = Make<Toggle>("Music", settings);
		tabUi.SettingSoundFX = Make<Toggle>("SoundFX", settings);
		tabUi.SettingCloudSave = Make<Toggle>("CloudSave", settings);
		tabUi.qualityText = Make<Text>("Quality", settings);
		// Music and sound start on in the scene (its Master Audio unmuted); the toggles call their handlers as the scene wires them.
		DarkTonic.MasterAudio.MasterAudio.PlaylistsMuted = DarkTonic.MasterAudio.MasterAudio.MixerMuted = false;
		// The starting values are set before the listeners are added, so no handler runs for them.
		tabUi.SettingMusic.isOn = tabUi.SettingSoundFX.isOn = true;
		tabUi.SettingMusic.onValueChanged.AddListener(tabUi.ToggleMusic);
		tabUi.SettingSoundFX.onValueChanged.AddListener(tabUi.ToggleSoundFX);
		tabUi.SettingCloudSave.onValueChanged.AddListener(tabUi.ToggleCloudSave);

		// One inactive object per PopupName value, at the index of that value, so
		// p[(int)PopupName.X] is that popup.
		tabUi.popups = new GameObject[24];
		for (int i = 0; i < 24; i++) tabUi.popups[i] = Obj("Popup" + (PopupName)i, root.transform, false);
		GameObject[] p = tabUi.popups;
		UndoAlertMenuController undoAlert = p[(int)PopupName.ReloadUndos].AddComponent<UndoAlertMenuController>();
		undoAlert.message1 = Make<CanvasGroup>("Message1", undoAlert.transform).gameObject;
		undoAlert.message2 = Make<CanvasGroup>("Message2", undoAlert.transform).gameObject;
		// The reload popup also carries the bits refill. Commands.Menu reports it while live.
		p[(int)PopupName.ReloadUndos].AddComponent<RefillUndosHandler>();
		ExtendsUndoHandler extend = p[(int)PopupName.ExtendsUndos].AddComponent<ExtendsUndoHandler>();
		extend.menuElement = extend.gameObject.AddComponent<MenuElement>();
		extend.undo_limit_1 = Make<Button>("UndoLimit1", extend.transform).gameObject;
		extend.undo_limit_1.AddComponent<CanvasGroup>();
		extend.undo_limit_2 = Make<Button>("UndoLimit2", extend.transform).gameObject;
		extend.undo_limit_2.AddComponent<CanvasGroup>();
		// The reloaded popup updates the one visualizer made inside it.
		p[(int)PopupName.ReloadedUndos].AddComponent<ReloadedUndos>().timeCoinsToUpdate = new[] { Make<TimeCoinsVisualizer>("TimeCoins", p[(int)PopupName.ReloadedUndos].transform) };
		Make<TimeCoinsVisualizer>("TimeCoins", p[(int)PopupName.UpgradedUndo].transform).showNextUpgrade = true;
		LevelGrid(p[(int)PopupName.Levels]);
		// Two pack shops of the same type. Commands.Menu prints a line for each one that is live.
		PackShop<ShopKeys, UiValuePackElement>(p[(int)PopupName.GetMoreBits].transform);
		PackShop<ShopKeys, UiValuePackElement>(p[(int)PopupName.BestValuePack].transform);
		p[(int)PopupName.DoorAlert].AddComponent<TextDataUpdater>().type = TextDataUpdater.TextDataType.LockDoorTimer;
		tabUi.newSkinPopup = p[(int)PopupName.NewSkin].AddComponent<UINewSkin>();
		tabUi.receivedBitsText = Make<Text>("ReceivedBits", p[(int)PopupName.RecivedBits].transform);
		// Commands.Menu reads this alert box's last type and message.
		tabUi.alertBox = p[(int)PopupName.Alert].AddComponent<AlertBox>();
		GameProgressInit progress = p[(int)PopupName.ResetAllProgress].AddComponent<GameProgressInit>();
		progress.AlertMenu = Obj("Alert", progress.transform, false);
		progress.GameProgressMenu = Obj("Progress", progress.transform);
		progress.canvaGroup = progress.gameObject.AddComponent<CanvasGroup>();
		HowToGetMoreBits howTo = p[(int)PopupName.HowToGetBits].AddComponent<HowToGetMoreBits>();
		// Elements and price texts line up by index: Play, Invite, Buy.
		howTo.elements = new[] { Obj("Play", howTo.transform), Obj("Invite", howTo.transform), Obj("Buy", howTo.transform) };
		howTo.bitPrices = new[] { Make<Text>("PlayPrice", howTo.transform), Make<Text>("InvitePrice", howTo.transform), Make<Text>("BuyPrice", howTo.transform) };
		tabUi.crossPromotion = p[(int)PopupName.CrossPromotion].AddComponent<DiscoverSkin>();
		// The curve falls from 1 to 0 over unit time.
		tabUi.crossPromotion.curve = new AnimationCurve(new Keyframe(0f, 1f), new Keyframe(1f, 0f));

		// The level page sits beside the menu root, not under it, and starts closed.
		tabUi.levelPage = Obj("LevelPage", root.transform, false);
		tabUi.levelPageTitle = Make<Text>("Title", tabUi.levelPage.transform);
		ApplyColorTheme header = Make<ApplyColorTheme>("Header", tabUi.levelPage.transform);
		header.image = header.gameObject.AddComponent<Image>();
		header.alpha = 1f;
		// The level page's help and buttons, chosen as it opens by input device, platform and level type.
		EnableOnPlatform help = Make<EnableOnPlatform>("Help", tabUi.levelPage.transform);
		// Both help targets start hidden. EnableOnPlatform turns one on, and the names are in
		// Commands.DisplayNames.
		help.TargetTouch = Obj("TouchHelp", help.transform, false);
		help.TargetPad = Obj("PadHelp", help.transform, false);
		Obj("SwipeHint", tabUi.levelPage.transform).AddComponent<hideIfUsePad>();
		IfLevelTypeIsLevel buttons = Make<IfLevelTypeIsLevel>("Buttons", tabUi.levelPage.transform);
		// Play shows for levels and Back for other level types; both names are in
		// Commands.DisplayNames.
		buttons.whenIsLevel = new[] { Make<Button>("Play", buttons.transform) };
		buttons.whenNotLevel = new[] { Make<Button>("Back", buttons.transform) };
		buttons.menuElement = buttons.gameObject.AddComponent<MenuElement>();
		tabUi.cameraUI3DHandler = Make<Camera>("SkinPreviewCamera", root.transform, false).gameObject;
		tabUi.UndoHelp = Obj("UndoHelp", root.transform, false);
		tabUi.screenDim = Obj("ScreenDim", root.transform, false);
		// Commands.Show prints the door hack countdown from this text only while this object is
		// active.
		tabUi.hackDoorTimer = Obj("HackDoorTimer", root.transform, false);
		tabUi.hackDoorTimerText = Make<Text>("Countdown", tabUi.hackDoorTimer.transform);
		return tabUi;
	}

	// The skin shop: a 4-column grid filled from an inactive cell template (UiSkinElement on a Button).
	static ShopSkin SkinShop(Transform page, MenuElement menuElement)
	{
		ShopSkin shop = Make<ShopSkin>("ShopSkin", page);
		shop.menuElement = menuElement;
		shop.ScollPad = shop.gameObject.AddComponent<VerticalScrollContenerWithPad>();
		shop.contener = Obj("Grid", shop.transform);
		// Four cells per row in the skin grid.
		shop.contener.AddComponent<GridLayoutGroup>().constraintCount = 4;
		shop.buyButton = Make<Button>("Buy", shop.transform).gameObject;
		Make<Text>("Label", shop.buyButton.transform);
		shop.applyButton = Make<Button>("Apply", shop.transform).gameObject;
		// An inactive template. The shop copies it into the grid, and Commands.Menu counts the
		// shop's goList for owned skins.
		shop.cell = Obj("SkinCell", shop.transform, false);
		shop.cell.AddComponent<Button>();
		UiSkinElement cell = shop.cell.AddComponent<UiSkinElement>();
		cell.shopSkin = shop;
		cell.ScollPad = shop.ScollPad;
		return shop;
	}

	// A pack shop (ShopKeys or ShopBundle): a row filled from an inactive cell template with its element, a Button and an AspectRatioFitter.
	static void PackShop<TShop, TCell>(Transform page) where TShop : MonoBehaviour where TCell : MonoBehaviour
	{
		// The shop object is named after its type. Commands finds shops by component type name,
		// not by object name.
		TShop shop = Make<TShop>(typeof(TShop).Name, page);
		GameObject contener = Obj("Row", shop.transform);
		contener.AddComponent<HorizontalLayoutGroup>();
		GameObject cell = Obj("Cell", shop.transform, false);
		cell.AddComponent<TCell>();
		cell.AddComponent<Button>();
		cell.AddComponent<AspectRatioFitter>();
		// The scroll pad and menu element go on the shop object and are handed to the shop below.
		ScrollContenerWithPad pad = shop.gameObject.AddComponent<ScrollContenerWithPad>();
		MenuElement menuElement = shop.gameObject.AddComponent<MenuElement>();
		// Only these two shop types get their fields set. The generic constraints alone would let
		// another type through unwired.
		if (shop is ShopKeys keys) { keys.contener = contener; keys.cell = cell; keys.ScollPad = pad; keys.menuElement = menuElement; }
		if (shop is ShopBundle bundle) { bundle.contener = contener; bundle.cell = cell; bundle.ScollPad = pad; bundle.menuElement = menuElement; }
	}

	// The level grid: ListingLevels instantiates line prefabs (UILevelLines with 8 UILevelElement buttons) under its content.
	static void LevelGrid(GameObject popup)
	{
		ListingLevels listing = popup.AddComponent<ListingLevels>();
		MenuElement menuElement = popup.AddComponent<MenuElement>();
		listing.ScollPad = popup.AddComponent<VerticalScrollContenerWithPad>();
		listing.content = Obj("Content", popup.transform).transform;
		GameObject line = Engine.CreatePrefab("LevelLine");
		// The cast below needs the prefab's transform to be a RectTransform, so one is added
		// first.
		line.AddComponent<RectTransform>();
		UILevelLines lines = line.AddComponent<UILevelLines>();
		lines.rectTransform = (RectTransform)line.transform;
		lines.elements = Obj("Elements", line.transform);
		// Eight level buttons per line. Commands.Menu prints the interactable ones for each live
		// line, ordered by lineID.
		lines.elementsInLine = new UILevelElement[8];
		for (int i = 0; i < 8; i++)
		{
			UILevelElement e = Make<UILevelElement>("Level" + i, lines.elements.transform);
			e.button = e.gameObject.AddComponent<Button>();
			// Level stars have no Glow child. Commands prints a cell's stars by counting those
			// whose sprite is Star.
			e.stars = Images(3, e.transform, "Star", false);
			e.Star = Blank("star");
			e.emptyStar = Blank("star_empty");
			e.starYellow = Color.yellow;
			e.starWhite = Color.white;
			e.levelLines = lines;
			e.menuElement = menuElement;
			lines.elementsInLine[i] = e;
		}
		// The listing instantiates this line prefab under its content.
		listing.linePrefab = lines;
	}

	// ---- resources ----

	static void RegisterResources()
	{
		GameObject wall = Engine.CreatePrefab("Wall");
		Engine.RegisterAsset("Blocks/Wall", wall);
		// Activity flags for Child0 to Child3. The Block has its first two children on, the Orb
		// only its second.
		Engine.RegisterAsset("Blocks/Block", Children(Engine.CreatePrefab("Block"), true, true, false, false));
		Engine.RegisterAsset("Blocks/Orb", Children(Engine.CreatePrefab("Orb"), false, true, false, false));
		GameObject receptorWall = Engine.CreatePrefab("ReceptorWall");
		receptorWall.AddComponent<MicroBlockAnim>().fullBlock = Obj("FullBlock", receptorWall.transform);
		Engine.RegisterAsset("Blocks/ReceptorWall", receptorWall);
		Engine.RegisterAsset("Blocks/Receptor", Engine.CreatePrefab("Receptor"));
		GameObject obstacle = Engine.CreatePrefab("Obstacle");
		ObstacleState state = obstacle.AddComponent<ObstacleState>();
		state.GOn = Obj("On", obstacle.transform);
		// The obstacle starts with On shown and Off hidden.
		state.GOff = Obj("Off", obstacle.transform, false);
		Engine.RegisterAsset("Blocks/Obstacle", obstacle);
		GameObject door = Engine.CreatePrefab("Door");
		door.AddComponent<Animator>();
		Engine.RegisterAsset("Blocks/Door", door);
		GameObject exit = Engine.CreatePrefab("Exit");
		ExitDoor exitDoor = exit.AddComponent<ExitDoor>();
		exitDoor.anim = exit.AddComponent<Animator>();
		exitDoor.particles = Obj("Particles", exit.transform, false);
		Engine.RegisterAsset("Blocks/Exit", exit);
		Engine.RegisterAsset("Blocks/Tile", Engine.CreatePrefab("Tile"));
		// The star collectible gets three children and the coin two. In both, the first starts
		// off.
		Engine.RegisterAsset("Collectibles/Star", CollectiblePrefab(Engine.CreatePrefab("Star"), 3));
		Engine.RegisterAsset("Collectibles/Coin", CollectiblePrefab(Engine.CreatePrefab("Coin"), 2));
		Engine.RegisterAsset("Extras/FireTool", Engine.CreatePrefab("FireTool"));
		// The Garden levels' decor darkens the floor through the theme.
		GameObject garden = Engine.CreatePrefab("Garden");
		// A negative floorColorLight darkens the themed floor by half.
		garden.AddComponent<ByPassThemeColor>().floorColorLight = -0.5f;
		Engine.RegisterAsset("Levels/Garden", garden);

		foreach (StoreProduct product in IAPs.Setup())
		{
			if (product.Type.Equals(IAPs.IAPType.Skin))
			{
				// Skin IDs that contain "ball" get the rolling ball prefab, and every other skin
				// gets the robot. Each skin also gets a blank avatar sprite under
				// "SkinsAvatar/avatar_" plus its ID.
				Engine.RegisterAsset("Skins/" + product.ItemId, product.ItemId.Contains("ball") ? BallSkin(product.ItemId) : BotSkin(product.ItemId));
				Engine.RegisterAsset("SkinsAvatar/avatar_" + product.ItemId, Blank("avatar_" + product.ItemId));
			}
			else if (product.Type.Equals(IAPs.IAPType.BitsPack) || product.Type.Equals(IAPs.IAPType.Bundle))
				Engine.RegisterAsset("ValuePack/" + product.ItemId, Blank(product.ItemId));
		}
	}

	// A robot skin: DefaultBot with the children it indexes and an Animator carrying a StateMachineRouter.
	static GameObject BotSkin(string id)
	{
		GameObject g = Engine.CreatePrefab(id);
		DefaultBot bot = g.AddComponent<DefaultBot>();
		bot.anim = g.AddComponent<Animator>();
		bot.anim.avatar = new Avatar();
		// The robot's Animator gets an avatar and a StateMachineRouter behaviour.
		bot.anim.AddBehaviour(new StateMachineRouter());
		bot.body = Obj("Body", g.transform);
		bot.wheels = Obj("Wheels", bot.body.transform);
		bot.tears = Obj("Tears", bot.body.transform, false);
		bot.extinguisherCannon = Obj("ExtinguisherCannon", bot.body.transform);
		bot.trails = new[] { Make<Trail>("TrailLeft", g.transform), Make<Trail>("TrailRight", g.transform) };
		// The shadow is listed among the parts to disable in the UI.
		bot.toDisableInUi = new[] { Obj("Shadow", g.transform) };
		return g;
	}

	static GameObject BallSkin(string id)
	{
		GameObject g = Engine.CreatePrefab(id);
		g.AddComponent<RollingBall>();
		Obj("Ball", g.transform);
		return g;
	}

	// Children 0..n-1; the first (the pick-up effect) starts off.
	static GameObject CollectiblePrefab(GameObject g, int n)
	{
		// For example, n = 3 makes Child0 inactive and Child1 and Child2 active.
		for (int i = 0; i < n; i++) Obj("Child" + i, g.transform, i != 0);
		return g;
	}

	static GameObject Children(GameObject g, params bool[] active)
	{
		// One child per flag, named Child0, Child1 and so on, active as its flag says.
		for (int i = 0; i < active.Length; i++) Obj("Child" + i, g.transform, active[i]);
		return g;
	}

	static Sprite Blank(string name)
	{
		// A 4×4 texture named like the sprite, cut whole with its pivot at the corner. It only
		// gives fields a distinct sprite to compare against.
		Texture2D texture = new Texture2D(4, 4);
		texture.name = name;
		return Sprite.Create(texture, new Rect(0f, 0f, 4f, 4f), Vector2.zero);
	}

	// ---- building helpers ----

	public static GameObject Obj(string name, Transform parent = null, bool active = true)
	{
		// Every object gets a RectTransform, 3D ones too, so the casts and UI layout find one.
		GameObject g = new GameObject(name, typeof(RectTransform));
		// Passing false keeps local position, rotation and scale instead of the world values.
		if (parent != null) g.transform.SetParent(parent, false);
		// Deactivated after parenting, so the object is inactive in its place from the start.
		if (!active) g.SetActive(false);
		return g;
	}

	public static T Make<T>(string name, Transform parent, bool active = true) where T : Component => Obj(name, parent, active).AddComponent<T>();

	// n Images, each with one child (the glow GameMenu.UpdateStar turns on).
	static Image[] Images(int n, Transform parent, string name, bool withChild)
	{
		Image[] images = new Image[n];
		for (int i = 0; i < n; i++)
		{
			images[i] = Make<Image>(name + i, parent);
			// The glow child starts inactive under each image.
			if (withChild) Obj("Glow", images[i].transform, false);
		}
		return images;
	}

	// The root objects made since the given count of engine objects (the scene being built).
	static List<GameObject> RootsSince(int start)
	{
		List<GameObject> roots = new List<GameObject>();
		for (int i = start; i < Engine.objects.Count; i++)
			if (Engine.objects[i].transform.parent == null) roots.Add(Engine.objects[i]);
		return roots;
	}

	/// <summary>
	/// Types with no namespace count as project types and so get filled.
	/// </summary>
	static bool IsEngineType(Type t) => t.Namespace != null && (t.Namespace.StartsWith("UnityEngine") || t.Namespace.StartsWith("Rewired") || t.Namespace.StartsWith("PigeonCoop"));

	// Fills what the Inspector would: on every project component under root, each still-empty serialized field of an engine
	// type gets a blank child object carrying that component (cameras excepted); arrays, lists and strings left null become empty.
	public static void FillAll(GameObject root)
	{
		// Including inactive children matters because many pages and popups start inactive.
		foreach (MonoBehaviour mb in root.GetComponentsInChildren<MonoBehaviour>(true))
			if (!IsEngineType(mb.GetType())) Fill(mb);
	}

	static void Fill(MonoBehaviour c)
	{
		const BindingFlags all = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
		// Walks up the base types until an engine type is reached. DeclaredOnly makes each field
		// come up once.
		for (Type t = c.GetType(); t != null && !IsEngineType(t); t = t.BaseType)
			foreach (FieldInfo f in t.GetFields(all))
			{
				// Mirrors Unity serialization: public or marked SerializeField, not NonSerialized,
				// and not readonly.
				if (!(f.IsPublic || f.IsDefined(typeof(SerializeField), false)) || f.IsDefined(typeof(NonSerializedAttribute), false) || f.IsInitOnly) continue;
				Type ft = f.FieldType;
				object value = f.GetValue(c);
				// Strings, one-dimensional arrays and List<T> left null become empty. Set ones
				// stay as they are.
				if (ft == typeof(string)) { if (value == null) f.SetValue(c, ""); continue; }
				if (ft.IsArray && ft.GetArrayRank() == 1) { if (value == null) f.SetValue(c, Array.CreateInstance(ft.GetElementType(), 0)); continue; }
				if (ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(List<>)) { if (value == null) f.SetValue(c, Activator.CreateInstance(ft)); continue; }
				// Unity's bool conversion counts destroyed objects as empty. Cameras, abstract
				// types and fields already set are skipped.
				if ((value as UnityEngine.Object) || ft == typeof(Camera) || ft.IsAbstract) continue;
				// For example, an empty Text field named label gets a child "label" with a Text.
				// Transform fields take the child's own transform. Fields of project component
				// types stay null.
				if (ft == typeof(GameObject)) f.SetValue(c, Obj(f.Name, c.transform));
				else if (typeof(Component).IsAssignableFrom(ft) && IsEngineType(ft))
					f.SetValue(c, typeof(Transform).IsAssignableFrom(ft) ? (object)Obj(f.Name, c.transform).transform : Obj(f.Name, c.transform).AddComponent(ft));
			}
	}
}
