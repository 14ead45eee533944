/*
 * Builds and holds the current level: loads levels, selectors, exits and corners from the level
 * tables, generates their objects around the grid origin, answers tile queries for a grid cell,
 * and applies the colour theme.
 * Level uids name their table by prefix: "LID<n>" LevelDatas (puzzle levels), "SID<n>"
 * LevelSelectorDatas, "XID<n>" ExitLevelDatas, "CID<n>" CornerLevelsDatas.
 * Every block is its own object under LevelObject, which sits at the origin's zero point, so a
 * block's local position is origin.ToLocal(x, y). Block ids follow map reading order, so they are
 * the same each time a level is built and serve as save keys and in the dead-end hash text.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Runtime.CompilerServices;
using System.Text;
using DG.Tweening;
using FlatBuffers;
using ixmeFen.AfterLoop.Saves;
using UnityEngine;

public class WorldManager : MonoBehaviour
{
	public string startLevel = "LID0";

	public Light mainLight;

	public GameObject extinguisherParticles;

	// Prefab of the game-mode reward collectible (children 0 fx, 1 model, 2 extra); when empty,
	// Collectibles/Star is used.
	public GameObject multibits;

	// Root of the generated level; created by Init when not wired.
	public GameObject LevelObject;

	// Floor renderer whose material takes the theme's floor colour.
	public Renderer floor;

	// Camera whose background takes the theme's ground colour; when empty, the gameplay camera.
	public Camera mainCamera;

	public Google2u.LevelDatas levelDatas;

	public FBS_LevelState data;

	public uint[] blockedStates;

	public List<BlockData> levelExtras = new List<BlockData>();

	public Level level { get; set; }

	public ThemeDataColors themeDataColors { get; set; }

	public event Action beforeLoadingNewPrefab;

	public event Action<ThemeDataColors> onThemeChange;

	// How a level was laid out when it was built, so ReloadLevel can put it back.
	private class LevelStart
	{
		public int[] blockX;
		public int[] blockY;
		public List<Collectible> collectibles = new List<Collectible>();
		public List<Vector2> coins = new List<Vector2>();
		public List<Vector2> bonus = new List<Vector2>();
		public List<Vector2> extras = new List<Vector2>();
	}

	private readonly ConditionalWeakTable<Level, LevelStart> starts = new ConditionalWeakTable<Level, LevelStart>();

	private readonly Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();

	private MiniBlockOnWay[] miniBlocks = new MiniBlockOnWay[0];

	private Google2u.ThemeDataRow currentTheme;

	private bool closeEntranceOnGenerate;

	// The finished level that the next exit level continues from (kept across a corner piece).
	private string exitNextLevel = string.Empty;
	private bool exitLevelSel;
	private string exitPack = string.Empty;
	private string exitFromUid = string.Empty;
	private string lastExitUid = "XID0";

	private const char Entry = '\u00A4';
	private const char Exit = '>';
	private const char NextLevelChar = '~';
	private const char SelectorChar = '\u2021';
	private const char Orb = '\u25CA';
	private const char ReceptorWall = '\u25CF';
	private const char Receptor = '\u00A9';
	private const char InfoChar = '\u2660';
	private const char ToolChar = '@';

	public void Init()
	{
		levelDatas = Google2u.LevelDatas.Instance;
		if (LevelObject == null)
		{
			LevelObject = new GameObject("LevelObject");
		}
		LevelObject.transform.position = SharedData.origin.ZeroPoint();
	}

	private void Update()
	{
		if (level == null || SharedData.player == null)
		{
			return;
		}
		// Standing on a level-info tile: KeyController then turns Menu and AutoExit into a step down.
		BlockData tile = getTile(SharedData.player.position);
		SharedData.isOnInfoLevel = tile != null && tile.type == InfoChar;
		for (int i = 0; i < miniBlocks.Length; i++)
		{
			MiniBlockOnWay mini = miniBlocks[i];
			if (mini != null && mini.anim != null && mini.isActiveAndEnabled)
			{
				mini.Sync();
			}
		}
	}

	// ---- loading ----

	// The start level, or on a returning player the last zone played when it is a level or a selector.
	public void LoadLevel()
	{
		string uid = startLevel;
		string zone = SharedData.lastZoneLoaded;
		if (SharedData.savedSharedData != null && !SharedData.savedSharedData.firstTimePlaying && IsKnownUid(zone))
		{
			LevelType zoneType = GetLevelType(zone);
			if (zoneType == LevelType.Level || zoneType == LevelType.LevelSelector)
			{
				uid = zone;
			}
		}
		if (!IsKnownUid(uid))
		{
			Debug.LogError("WorldManager: unknown start level " + uid);
			uid = LevelTable().rowNames[0];
		}
		level = LoadLevel(uid, false, string.Empty);
	}

	// Builds the level of any kind named by uid without making it current. A puzzle level keeps
	// its own next level unless one is given; exits and corners take nextLevel and levelSel as given.
	public Level LoadLevel(string uid, bool levelSel, string nextLevel)
	{
		if (!IsKnownUid(uid))
		{
			Debug.LogError("WorldManager: unknown level uid " + uid);
			throw new ArgumentException("Unknown level uid: " + uid);
		}
		switch (GetLevelType(uid))
		{
			case LevelType.LevelSelector:
				return LoadLevelSelector(uid);
			case LevelType.Exit:
				return BuildExit(Google2u.ExitLevelDatas.Instance.GetRow(uid), uid, nextLevel ?? string.Empty, levelSel);
			case LevelType.Corner:
				return BuildCorner(Google2u.CornerLevelsDatas.Instance.GetRow(uid), uid, nextLevel ?? string.Empty, levelSel);
		}
		Google2u.LevelDatasRow row = LevelTable().GetRow(uid);
		int minBlockMoves = row._blockMoves > 0 ? row._blockMoves : row._movesMin;
		Level lvl = new Level(LevelType.Level, uid, row._name ?? string.Empty, row._pack ?? string.Empty, row._level, row._mask ?? string.Empty,
			Copy(row._links), Copy(row._collectibe), new List<string>(), Copy(row._prefab),
			string.IsNullOrEmpty(nextLevel) ? (row._nextLevel ?? string.Empty) : nextLevel, levelSel || row._levelSel,
			row._autoClose, row._stuckable, false, row._follow, row._difficulty, minBlockMoves, row._time,
			Copy(row._padding), GetThemeRow(row._theme), false, string.Empty, new List<int>(), row._savebot ?? string.Empty);
		return Prepare(lvl, row._collectibe, null);
	}

	// An unknown or empty uid gives the selector the player would return to.
	public Level LoadLevelSelector(string uid)
	{
		Google2u.LevelSelectorDatas table = Google2u.LevelSelectorDatas.Instance;
		if (!Contains(table.rowNames, uid))
		{
			uid = GetLevelSelectorName();
		}
		Google2u.LevelSelectorDatasRow row = table.GetRow(uid);
		Level lvl = new Level(LevelType.LevelSelector, uid, row._Comment ?? string.Empty, row._pack ?? string.Empty, row._level, string.Empty,
			Copy(row._links), new List<string>(), Copy(row._levelList), Copy(row._prefab), string.Empty, false,
			false, false, row._persistent, row._follow, 0, 0, 0,
			Copy(row._padding), GetThemeRow(row._theme), row._Temple, row._progress ?? string.Empty, row._doors != null ? new List<int>(row._doors) : new List<int>(), row._savebot ?? string.Empty);
		return Prepare(lvl, null, null);
	}

	// The exit level after a finished level: an exit row of the finished level's pack (the same
	// one each time for a given level), else XID0. It carries the finished level's nextLevel and
	// levelSel, which its signs and exits read. Called from a corner piece it keeps the values
	// remembered when the exit was first chosen.
	public Level LoadExit()
	{
		if (level != null && level.type != LevelType.Corner && level.type != LevelType.Exit)
		{
			exitNextLevel = level.nextLevel ?? string.Empty;
			exitLevelSel = level.levelSel;
			exitPack = level.pack ?? string.Empty;
			exitFromUid = level.uid;
		}
		Google2u.ExitLevelDatas table = Google2u.ExitLevelDatas.Instance;
		List<Google2u.ExitLevelDatasRow> matches = new List<Google2u.ExitLevelDatasRow>();
		foreach (Google2u.ExitLevelDatasRow r in table.Rows)
		{
			if (string.Equals(r._pack, exitPack, StringComparison.OrdinalIgnoreCase))
			{
				matches.Add(r);
			}
		}
		Google2u.ExitLevelDatasRow row = matches.Count > 0 ? matches[Math.Max(0, LevelID(exitFromUid)) % matches.Count] : table.GetRow("XID0");
		lastExitUid = "XID" + row._uid;
		return BuildExit(row, lastExitUid, exitNextLevel, exitLevelSel);
	}

	// Two letters: the side of the corner piece the player comes in through, then the side it
	// leaves by toward the new level's entry cell. A straight pass (RL, LR, UD, DU) needs no corner.
	public string CornerLevel(Level from, Level to, Vector2 coords, Vector2 newPosition, Vector2 signMove)
	{
		char moving = MoveLetter(signMove);
		char enter = Opposite(moving);
		char leave = moving;
		if (to != null)
		{
			int x = Mathf.RoundToInt(coords.x);
			int y = Mathf.RoundToInt(coords.y);
			bool left = x == 0;
			bool right = x == to.width - 1;
			bool top = y == 0;
			bool bottom = y == to.height - 1;
			bool straight = (moving == 'R' && left) || (moving == 'L' && right) || (moving == 'D' && top) || (moving == 'U' && bottom);
			if (!straight)
			{
				// The entry's edge decides the last move: an entry on the left edge is walked into rightward.
				if (left)
				{
					leave = 'R';
				}
				else if (right)
				{
					leave = 'L';
				}
				else if (top)
				{
					leave = 'D';
				}
				else if (bottom)
				{
					leave = 'U';
				}
			}
		}
		return new string(new char[] { enter, leave });
	}

	// The corner piece for a two-letter code. Its nextLevel is where the corner leads: linkTo, or
	// the exit chosen by the last LoadExit when the corner leads to an exit level.
	public Level LoadCornerLevel(string corner, LevelType type, string linkTo, char link)
	{
		Google2u.CornerLevelsDatas table = Google2u.CornerLevelsDatas.Instance;
		Google2u.CornerLevelsDatasRow row = null;
		foreach (Google2u.CornerLevelsDatasRow r in table.Rows)
		{
			if (r._pack == corner)
			{
				row = r;
				break;
			}
		}
		if (row == null)
		{
			Debug.LogError("WorldManager: no corner level for " + corner);
			row = table.Rows[0];
		}
		string next = type == LevelType.Exit ? lastExitUid : (linkTo ?? string.Empty);
		Level lvl = BuildCorner(row, "CID" + row._uid, next, level != null && level.levelSel);
		lvl.link = link;
		return lvl;
	}

	// Makes newLevel current, laid out so that its entry cell sits one step past the old level's exit
	// cell (absolutePosition, an absolute grid cell) in the move direction, two steps for a Level, whose
	// entry is the player's cell: Gameplay's three-cell lead-in from before the exit then ends on it.
	// A corner piece is laid by the opening its path enters through. Gameplay walks the player one
	// cell past the returned cell on exits and selectors, so there the returned cell is chosen so
	// that this next cell is free floor.
	public Vector2 LoadNewLevel(Level newLevel, Vector2 coords, Vector2 absolutePosition, char link, Directions dir, Vector2 signMove)
	{
		UnloadLevel();
		Vector2 step = new Vector2(Mathf.Round(signMove.x), -Mathf.Round(signMove.y));
		if (step == Vector2.zero)
		{
			step = GridStep(dir);
		}
		Vector2 result = coords;
		Vector2 anchor = coords;
		if (newLevel.type == LevelType.Corner)
		{
			anchor = EdgeCell(newLevel, coords, step);
		}
		else if (newLevel.type != LevelType.Level)
		{
			result = LandingCell(newLevel, coords, step);
			anchor = result;
		}
		Vector2 target = absolutePosition + (newLevel.type == LevelType.Level ? step * 2f : step);
		SharedData.origin.NewOrigin(Mathf.RoundToInt(target.x - anchor.x), Mathf.RoundToInt(target.y - anchor.y));
		level = newLevel;
		GenerateLevel();
		return result;
	}

	// Solutions and dead-end hashes of the current level from StreamingAssets/LevelStates/<uid>.bytes
	// (an FBS_LevelState). No file, a bad file or one made for another map leaves both null.
	public IEnumerator CoroutineLoadData()
	{
		data = null;
		blockedStates = null;
		Level target = level;
		if (target == null)
		{
			yield break;
		}
		string path = Path.Combine(Application.streamingAssetsPath, "LevelStates", target.uid + ".bytes");
		WWW www = new WWW(path.Contains("://") ? path : "file://" + path);
		yield return www;
		if (target != level || !string.IsNullOrEmpty(www.error) || www.bytes == null || www.bytes.Length == 0)
		{
			yield break;
		}
		FBS_LevelState state = ReadLevelState(www.bytes);
		if (state == null)
		{
			yield break;
		}
		if (state.HashCode != 0 && state.HashCode != target.hashCode)
		{
			Debug.LogWarning("WorldManager: level data of " + target.uid + " was made for another map");
			yield break;
		}
		data = state;
		if (!state.BlockedStateIgnored)
		{
			uint[] states = new uint[state.BlockedStatesLength];
			for (int i = 0; i < states.Length; i++)
			{
				states[i] = state.GetBlockedStates(i);
			}
			blockedStates = states;
		}
		SharedData.gameplay.CheckIfLevelUnlocked(SharedData.player.position, true);
	}

	private static FBS_LevelState ReadLevelState(byte[] bytes)
	{
		try
		{
			FBS_LevelState state = FBS_LevelState.GetRootAsFBS_LevelState(new ByteBuffer(bytes));
			// Read the vector lengths once so a malformed buffer fails here rather than in Gameplay.
			return state.BlockedStatesLength >= 0 && state.SolutionsLength >= 0 ? state : null;
		}
		catch (Exception e)
		{
			Debug.LogError("WorldManager: bad level data: " + e.Message);
			return null;
		}
	}

	// ---- generating ----

	// Instantiates the current level under LevelObject and publishes its cells in SharedData.
	public void GenerateLevel()
	{
		if (level == null)
		{
			return;
		}
		ClearLevelObjects();
		if (LevelObject == null)
		{
			LevelObject = new GameObject("LevelObject");
		}
		LevelObject.transform.position = SharedData.origin.ZeroPoint();
		LevelStart start = GetStart(level);
		ExitDoor door = null;
		foreach (BlockData b in level.blocks)
		{
			b.gameObject = null;
			if (b.type == ' ')
			{
				continue;
			}
			b.gameObject = Spawn(PrefabPath(b.type), b.x, b.y);
			SetBlockLook(b);
			if (b.type == '=' || b.type == '\u2248')
			{
				if (IsDoorOpen(b))
				{
					Animator anim = b.gameObject.GetComponent<Animator>();
					if (anim != null)
					{
						anim.SetTrigger("Open");
					}
				}
			}
			else if (b.type == Exit && door == null)
			{
				door = b.gameObject.GetComponent<ExitDoor>();
			}
		}
		if (door == null)
		{
			// Levels without a '>' still get a (hidden) exit door, so SharedData.exitDoor is never null.
			Vector2 at = level.endPoint.x >= 0 ? level.endPoint : Vector2.zero;
			GameObject go = Spawn("Blocks/Exit", at.x, at.y);
			go.SetActive(false);
			door = go.GetComponent<ExitDoor>();
		}
		SharedData.exitDoor = door;
		PlaceExtras(start);
		PlaceCollectibles(start);
		PlaceCoins(start);
		foreach (string name in level.prefab)
		{
			GameObject prefab = Resources.Load<GameObject>("Levels/" + name);
			if (prefab == null)
			{
				continue;
			}
			GameObject deco = Instantiate(prefab, LevelObject.transform, false);
			deco.transform.localPosition = Vector3.zero;
			PrefabData prefabData = deco.GetComponent<PrefabData>();
			if (prefabData != null)
			{
				prefabData.level = level;
				prefabData.uid = level.uid;
			}
		}
		miniBlocks = LevelObject.GetComponentsInChildren<MiniBlockOnWay>(true);
		SharedData.width = level.width;
		SharedData.height = level.height;
		SharedData.startX = Mathf.RoundToInt(level.startPoint.x);
		SharedData.startY = Mathf.RoundToInt(level.startPoint.y);
		SharedData.endX = Mathf.RoundToInt(level.endPoint.x);
		SharedData.endY = Mathf.RoundToInt(level.endPoint.y);
		Vector2 autoExit = AutoExitCell();
		SharedData.autoExitX = Mathf.RoundToInt(autoExit.x);
		SharedData.autoExitY = Mathf.RoundToInt(autoExit.y);
		SharedData.currentLevelType = level.type;
		SharedData.isOnInfoLevel = false;
		SharedData.levelUnlocked = false;
		if (closeEntranceOnGenerate)
		{
			closeEntranceOnGenerate = false;
			CloseLevel();
		}
	}

	// Puts the saved block cells (by block id) and picked coins back on the level built for the save.
	public void RestoreSave()
	{
		_SavedCurrentLevel saved = SharedData.savedCurrentLevel;
		if (level == null || saved == null)
		{
			return;
		}
		int count = Math.Min(saved.blockIds.Count, Math.Min(saved.blockX.Count, saved.blockY.Count));
		for (int i = 0; i < count; i++)
		{
			BlockData b = BlockById(saved.blockIds[i]);
			if (b != null)
			{
				b.x = saved.blockX[i];
				b.y = saved.blockY[i];
			}
		}
		BuildCoins(level);
		foreach (Collectible coin in level.collects)
		{
			coin.pickedUp = saved.gameModeCollects.Contains(coin.id);
		}
		// The player had already left the entry: it stays closed.
		closeEntranceOnGenerate = !saved.freshStart;
	}

	public void UnloadLevel()
	{
		closeEntranceOnGenerate = false;
		if (beforeLoadingNewPrefab != null)
		{
			beforeLoadingNewPrefab();
		}
		ClearLevelObjects();
	}

	// Back to the state the level was built in: blocks on their first cells, receptors and
	// obstacles reset, entry and exit open, stars not yet collected, coins and the fire tool back.
	// Doors opened with keys stay open (they are saved progress).
	public void ReloadLevel()
	{
		if (level == null)
		{
			return;
		}
		LevelStart start = GetStart(level);
		foreach (BlockData b in level.blocks)
		{
			if (b.id >= 0 && b.id < start.blockX.Length)
			{
				b.x = start.blockX[b.id];
				b.y = start.blockY[b.id];
			}
			b.activated = false;
			b.walkable = new BlockData(b.type, -1, 0, 0, null).walkable;
			if (b.gameObject == null)
			{
				continue;
			}
			DOTween.Kill(b.gameObject.transform);
			b.gameObject.transform.localPosition = SharedData.origin.ToLocal(b.x, b.y, 0f);
			SetBlockLook(b);
			if (b.type == ReceptorWall)
			{
				MicroBlockAnim micro = b.gameObject.GetComponent<MicroBlockAnim>();
				if (micro != null)
				{
					micro.Toggle(false);
				}
			}
			ObstacleState obstacle = b.gameObject.GetComponent<ObstacleState>();
			if (obstacle != null)
			{
				obstacle.State(true);
			}
		}
		foreach (Collectible c in level.collectibles)
		{
			DestroyObject(c.gameObject);
			c.gameObject = null;
		}
		foreach (Collectible c in level.collects)
		{
			DestroyObject(c.gameObject);
			c.gameObject = null;
		}
		level.collects.Clear();
		PlaceExtras(start);
		PlaceCollectibles(start);
		PlaceCoins(start);
		if (SharedData.exitDoor != null && SharedData.exitDoor.anim != null)
		{
			SharedData.exitDoor.Closed();
		}
		SharedData.levelUnlocked = false;
	}

	// Replaces the level with the selector that lists the last level played.
	public void GoToLevelSelector()
	{
		string uid = GetLevelSelectorName();
		UnloadLevel();
		level = LoadLevelSelector(uid);
		GenerateLevel();
		StartCoroutine(CoroutineLoadData());
	}

	// The current selector, else the selector whose level list holds the last level (or zone)
	// played, else the first selector.
	public string GetLevelSelectorName()
	{
		if (level != null && level.type == LevelType.LevelSelector)
		{
			return level.uid;
		}
		List<string> keys = new List<string>();
		if (SharedData.savedCurrentLevel != null)
		{
			keys.Add(SharedData.savedCurrentLevel.lastLevel);
		}
		if (level != null && level.type == LevelType.Level)
		{
			keys.Add(level.uid);
		}
		keys.Add(SharedData.lastZoneLoaded);
		if (SharedData.savedCurrentLevel != null)
		{
			keys.Add(SharedData.savedCurrentLevel.nextLevel);
		}
		keys.Add(exitFromUid);
		Google2u.LevelSelectorDatas table = Google2u.LevelSelectorDatas.Instance;
		foreach (string key in keys)
		{
			if (string.IsNullOrEmpty(key))
			{
				continue;
			}
			foreach (Google2u.LevelSelectorDatasRow row in table.Rows)
			{
				if (row._levelList != null && row._levelList.Contains(key))
				{
					return "SID" + row._uid;
				}
			}
		}
		return table.rowNames.Length > 0 ? table.rowNames[0] : "SID0";
	}

	// From the uid prefix; an empty uid (no next level) leads back to a selector.
	public LevelType GetLevelType(string uid)
	{
		if (string.IsNullOrEmpty(uid))
		{
			return LevelType.LevelSelector;
		}
		if (uid.StartsWith("SID", StringComparison.Ordinal))
		{
			return LevelType.LevelSelector;
		}
		if (uid.StartsWith("XID", StringComparison.Ordinal))
		{
			return LevelType.Exit;
		}
		if (uid.StartsWith("CID", StringComparison.Ordinal))
		{
			return LevelType.Corner;
		}
		return LevelType.Level;
	}

	// The number in a uid ("LID17" gives 17); -1 when there is none.
	public int LevelID(string uid)
	{
		if (string.IsNullOrEmpty(uid))
		{
			return -1;
		}
		int i = 0;
		while (i < uid.Length && !char.IsDigit(uid[i]))
		{
			i++;
		}
		int id;
		return int.TryParse(uid.Substring(i), out id) ? id : -1;
	}

	// Dead-end key of the current layout, hashed with Crc32 by Gameplay and by the tool that makes
	// the blockedStates files: "x,y;" for every pushable block (group != -1) in block-id order,
	// then "P" and the player cell "x,y". Example: "3,2;4,2;6,1;P2,2".
	public string GetHashCodeText(Vector2 playerPos)
	{
		List<BlockData> movable = new List<BlockData>();
		if (level != null)
		{
			foreach (BlockData b in level.blocks)
			{
				if (b.group != -1)
				{
					movable.Add(b);
				}
			}
		}
		movable.Sort((a, b) => a.id.CompareTo(b.id));
		StringBuilder text = new StringBuilder();
		foreach (BlockData b in movable)
		{
			text.Append(b.x).Append(',').Append(b.y).Append(';');
		}
		text.Append('P').Append(Mathf.RoundToInt(playerPos.x)).Append(',').Append(Mathf.RoundToInt(playerPos.y));
		return text.ToString();
	}

	// After a failed TimeAttack or PerfectMove run: the exit door shuts and its cell blocks the
	// player until the level is reloaded.
	public void CloseExit()
	{
		if (level == null)
		{
			return;
		}
		foreach (BlockData b in level.blocks)
		{
			if (b.type == Exit)
			{
				b.walkable = false;
			}
		}
		if (SharedData.exitDoor != null && SharedData.exitDoor.anim != null)
		{
			SharedData.exitDoor.Closed();
		}
		SharedData.levelUnlocked = false;
	}

	// The player left the entry of a level whose row says autoClose: the entry cell stops being
	// walkable, so the way back is shut until the level is reloaded.
	public void CloseLevel()
	{
		if (level == null || !level.autoClose)
		{
			return;
		}
		foreach (BlockData b in level.blocks)
		{
			if (b.type == Entry)
			{
				b.walkable = false;
			}
		}
	}

	// Spawns a collectible's object (prefab, else Collectibles/Star) on its cell. A collectible
	// laid out with the level (flag true) is just there; one spawned during play pops in.
	public void AddCollectible(Collectible collectible, GameObject prefab, bool flag)
	{
		if (collectible == null || level == null)
		{
			return;
		}
		GameObject go = prefab != null ? Instantiate(prefab, LevelObject.transform, false) : Spawn("Collectibles/Star", 0f, 0f);
		go.transform.localPosition = SharedData.origin.ToLocal(collectible.coords.x, collectible.coords.y, 0f);
		SetChild(go, 0, false);
		SetChild(go, 1, true);
		SetChild(go, 2, true);
		if (!flag)
		{
			Vector3 scale = go.transform.localScale;
			go.transform.localScale = Vector3.zero;
			go.transform.DOScale(scale, 0.5f).SetEase(Ease.OutBack);
		}
		collectible.gameObject = go;
	}

	// ---- theme ----

	// Sets themeDataColors from the row, lets onThemeChange handlers replace them, then applies
	// them: ambient sky/equator/ground, main light, floor material and camera background (ground).
	public void ApplyTheme(Google2u.ThemeDataRow row)
	{
		if (row == null)
		{
			Google2u.ThemeData table = Google2u.ThemeData.Instance;
			row = table.Rows.Count > 0 ? table.Rows[0] : null;
			if (row == null)
			{
				return;
			}
		}
		currentTheme = row;
		themeDataColors = new ThemeDataColors(row._ambiantSky, row._ambiantEquator, row._ambiantGround, row._lightColor, row._floorColor, row._thumbsColor);
		if (onThemeChange != null)
		{
			onThemeChange(themeDataColors);
		}
		ThemeDataColors colors = themeDataColors;
		RenderSettings.ambientSkyColor = colors.ambiantSky;
		RenderSettings.ambientEquatorColor = colors.ambiantEquator;
		RenderSettings.ambientGroundColor = colors.ambiantGround;
		if (mainLight != null)
		{
			mainLight.color = colors.lightColor;
		}
		if (floor != null)
		{
			floor.material.color = colors.floorColor;
		}
		Camera cam = mainCamera;
		if (cam == null && SharedData.gameplay != null && SharedData.gameplay.camHandler != null)
		{
			cam = SharedData.gameplay.camHandler.cam;
		}
		if (cam == null)
		{
			cam = Camera.main;
		}
		if (cam != null)
		{
			cam.backgroundColor = colors.ambiantGround;
		}
	}

	// Re-applies the current theme (the saved one if none was applied yet), so that the
	// onThemeChange handlers now subscribed take effect; flag (bypass on/off) needs nothing more.
	public void RefreshTheme(bool flag)
	{
		Google2u.ThemeDataRow row = currentTheme;
		if (row == null && SharedData.savedSharedData != null)
		{
			row = GetThemeRow(SharedData.savedSharedData.currentTheme);
		}
		if (row != null)
		{
			ApplyTheme(row);
		}
	}

	// A theme by uid ("TID0") or by name; null when unknown.
	public Google2u.ThemeDataRow GetThemeRow(string theme)
	{
		if (string.IsNullOrEmpty(theme))
		{
			return null;
		}
		Google2u.ThemeData table = Google2u.ThemeData.Instance;
		if (Contains(table.rowNames, theme))
		{
			return table.GetRow(theme);
		}
		foreach (Google2u.ThemeDataRow row in table.Rows)
		{
			if (string.Equals(row._name, theme, StringComparison.OrdinalIgnoreCase))
			{
				return row;
			}
		}
		return null;
	}

	// ---- tile queries (all bounds-safe: null or wall outside the grid) ----

	public BlockData getTile(Vector2 pos)
	{
		return TileAt(level, Mathf.RoundToInt(pos.x), Mathf.RoundToInt(pos.y), false);
	}

	public BlockData getNonWalkableTile(Vector2 pos)
	{
		return TileAt(level, Mathf.RoundToInt(pos.x), Mathf.RoundToInt(pos.y), true);
	}

	public BlockData getNonWalkableTile(int x, int y)
	{
		return TileAt(level, x, y, true);
	}

	public BlockData getTileWithPadding(Vector2 pos)
	{
		return TileAt(level, Mathf.RoundToInt(pos.x), Mathf.RoundToInt(pos.y), false);
	}

	public BlockData getTileWithPadding(int x, int y)
	{
		return TileAt(level, x, y, false);
	}

	// Outside the grid, or a cell holding something that never moves and cannot be walked on.
	public bool isWall(int x, int y)
	{
		if (level == null || x < 0 || y < 0 || x >= level.width || y >= level.height)
		{
			return true;
		}
		BlockData b = TileAt(level, x, y, true);
		return b != null && b.group == -1;
	}

	// The block at a cell; null outside the grid or on bare floor. A cell can hold two blocks (one
	// pushed onto a receptor or a lowered receptor wall): the pushable one wins, then a
	// non-walkable one. With solidOnly, walkable blocks are ignored.
	private static BlockData TileAt(Level lvl, int x, int y, bool solidOnly)
	{
		if (lvl == null || x < 0 || y < 0 || x >= lvl.width || y >= lvl.height)
		{
			return null;
		}
		BlockData found = null;
		int rank = -1;
		foreach (BlockData b in lvl.blocks)
		{
			if (b.x != x || b.y != y || (solidOnly && b.walkable))
			{
				continue;
			}
			int r = b.group != -1 ? 2 : (!b.walkable ? 1 : 0);
			if (r > rank)
			{
				found = b;
				rank = r;
			}
		}
		return found;
	}

	// ---- building helpers ----

	private Level BuildExit(Google2u.ExitLevelDatasRow row, string uid, string nextLevel, bool levelSel)
	{
		Level lvl = new Level(LevelType.Exit, uid, row._pack ?? string.Empty, row._pack ?? string.Empty, row._level, string.Empty,
			Copy(row._links), new List<string>(), new List<string>(), Copy(row._prefab), nextLevel, levelSel,
			row._autoClose, false, false, row._follow, row._difficulty, 0, 0,
			Copy(row._padding), GetThemeRow(row._theme), false, string.Empty, new List<int>(), string.Empty);
		return Prepare(lvl, null, row._bonus);
	}

	private Level BuildCorner(Google2u.CornerLevelsDatasRow row, string uid, string nextLevel, bool levelSel)
	{
		Level lvl = new Level(LevelType.Corner, uid, row._pack ?? string.Empty, row._pack ?? string.Empty, row._level, string.Empty,
			new List<string>(), new List<string>(), new List<string>(), Copy(row._prefab), nextLevel, levelSel,
			row._autoClose, false, false, row._follow, 0, 0, 0,
			Copy(row._padding), GetThemeRow(row._theme), false, string.Empty, new List<int>(), string.Empty);
		return Prepare(lvl, null, null);
	}

	// Completes a level the Level constructor built: block ids in map reading order, door tags,
	// push groups, receptors, walls, and the start layout kept for ReloadLevel.
	private Level Prepare(Level lvl, List<string> coinCells, List<string> bonusCells)
	{
		LevelStart start = new LevelStart();
		// '@' is floor carrying the fire tool extra, not a tile.
		for (int i = lvl.blocks.Count - 1; i >= 0; i--)
		{
			if (lvl.blocks[i].type == ToolChar)
			{
				start.extras.Insert(0, lvl.blocks[i].position);
				lvl.blocks.RemoveAt(i);
			}
		}
		int count = lvl.blocks.Count;
		start.blockX = new int[count];
		start.blockY = new int[count];
		int doorTag = 0;
		lvl.walls = new int[lvl.width, lvl.height];
		lvl.wallCount = 0;
		lvl.receptors.Clear();
		for (int i = 0; i < count; i++)
		{
			BlockData b = lvl.blocks[i];
			b.id = i;
			b.group = -1;
			b.tagId = -1;
			start.blockX[i] = b.x;
			start.blockY[i] = b.y;
			if (b.type == '=' || b.type == '\u2248')
			{
				b.tagId = doorTag++;
			}
			else if (b.type == Receptor)
			{
				lvl.receptors.Add(b);
			}
			else if (BlockData.IsWall(b.type))
			{
				lvl.walls[b.x, b.y] = 1;
				lvl.wallCount++;
			}
		}
		AssignGroups(lvl);
		lvl.blockIds = count;
		foreach (Collectible c in lvl.collectibles)
		{
			start.collectibles.Add(new Collectible(c.id, lvl.uid, c.coords));
		}
		start.coins = ParseCells(coinCells);
		start.bonus = ParseCells(bonusCells);
		starts.Remove(lvl);
		starts.Add(lvl, start);
		return lvl;
	}

	// Same-char neighbours of # $ § ¥ £ ¢ % ± Ŧ form one group; + and the arrow blocks and the
	// receptor activator ◊ are each a group alone; everything else has group -1.
	private static void AssignGroups(Level lvl)
	{
		Dictionary<int, BlockData> cells = new Dictionary<int, BlockData>();
		foreach (BlockData b in lvl.blocks)
		{
			if (IsGroupedChar(b.type))
			{
				cells[b.x + b.y * lvl.width] = b;
			}
		}
		int next = 0;
		Stack<BlockData> open = new Stack<BlockData>();
		foreach (BlockData b in lvl.blocks)
		{
			if (b.group != -1)
			{
				continue;
			}
			if (!BlockData.IsPushable(b.type))
			{
				continue;
			}
			if (!IsGroupedChar(b.type))
			{
				b.group = next++;
				continue;
			}
			b.group = next;
			open.Push(b);
			while (open.Count > 0)
			{
				BlockData cur = open.Pop();
				for (int d = 0; d < 4; d++)
				{
					int nx = cur.x + (d == 0 ? -1 : d == 2 ? 1 : 0);
					int ny = cur.y + (d == 1 ? 1 : d == 3 ? -1 : 0);
					if (nx < 0 || ny < 0 || nx >= lvl.width || ny >= lvl.height)
					{
						continue;
					}
					BlockData n;
					if (cells.TryGetValue(nx + ny * lvl.width, out n) && n.group == -1 && n.type == cur.type)
					{
						n.group = next;
						open.Push(n);
					}
				}
			}
			next++;
		}
	}

	private LevelStart GetStart(Level lvl)
	{
		LevelStart start;
		if (!starts.TryGetValue(lvl, out start))
		{
			// A level built elsewhere: prepare it now.
			Prepare(lvl, null, null);
			starts.TryGetValue(lvl, out start);
		}
		return start;
	}

	private BlockData BlockById(int id)
	{
		if (id >= 0 && id < level.blocks.Count && level.blocks[id].id == id)
		{
			return level.blocks[id];
		}
		foreach (BlockData b in level.blocks)
		{
			if (b.id == id)
			{
				return b;
			}
		}
		return null;
	}

	// The fire tool lies on its '@' cell until the player owns it.
	private void PlaceExtras(LevelStart start)
	{
		foreach (BlockData extra in levelExtras)
		{
			if (extra.gameObject != null && extra.gameObject.transform.parent == LevelObject.transform)
			{
				DestroyObject(extra.gameObject);
			}
		}
		levelExtras.Clear();
		if (SharedData.savedSharedData != null && (SharedData.savedSharedData.availableTools & (uint)ObstacleTools.FireTool) == (uint)ObstacleTools.FireTool)
		{
			return;
		}
		foreach (Vector2 cell in start.extras)
		{
			GameObject go = Spawn("Extras/FireTool", cell.x, cell.y);
			go.name = "FireTool";
			levelExtras.Add(new BlockData(ToolChar, -1, (int)cell.x, (int)cell.y, go));
		}
	}

	// Stars the player already holds are left out. In Adventure an exit level shows up to three of
	// the bits reserved by earlier stars: on its bonus cells, else on the free floor of the entry
	// row after the landing cell.
	private void PlaceCollectibles(LevelStart start)
	{
		level.collectibles.Clear();
		foreach (Collectible spec in start.collectibles)
		{
			if (level.type == LevelType.Level && SharedData.gameMode == GameMode.Adventure && SharedData.savedSharedData != null
				&& SharedData.savedSharedData.stars.Contains(level.uid + "c" + spec.id))
			{
				continue;
			}
			level.collectibles.Add(new Collectible(spec.id, level.uid, spec.coords));
		}
		if (level.type == LevelType.Exit && SharedData.gameMode == GameMode.Adventure && SharedData.savedSharedData != null)
		{
			List<Vector2> cells = start.bonus.Count > 0 ? start.bonus : EntryRowCells();
			int bits = Math.Min(Math.Min(SharedData.savedSharedData.reservedBits, 3), cells.Count);
			for (int i = 0; i < bits; i++)
			{
				level.collectibles.Add(new Collectible(i, level.uid, cells[i]));
			}
		}
		foreach (Collectible c in level.collectibles)
		{
			AddCollectible(c, null, true);
		}
	}

	private List<Vector2> EntryRowCells()
	{
		List<Vector2> cells = new List<Vector2>();
		if (level.startPoint.x < 0)
		{
			return cells;
		}
		int y = Mathf.RoundToInt(level.startPoint.y);
		for (int x = Mathf.RoundToInt(level.startPoint.x) + 2; x < level.width; x++)
		{
			if (TileAt(level, x, y, false) == null)
			{
				cells.Add(new Vector2(x, y));
			}
		}
		return cells;
	}

	// CollectMania coins: one on each of the level row's collectible cells ("x:y" entries, the
	// cells Adventure uses for stars), ids 0.. in row order. Other modes have no coins.
	private void BuildCoins(Level lvl)
	{
		if (lvl.collects.Count > 0 || lvl.type != LevelType.Level || SharedData.gameMode != GameMode.CollectMania)
		{
			return;
		}
		LevelStart start = GetStart(lvl);
		for (int i = 0; i < start.coins.Count; i++)
		{
			lvl.collects.Add(new Collectible(i, lvl.uid, start.coins[i]));
		}
	}

	private void PlaceCoins(LevelStart start)
	{
		BuildCoins(level);
		foreach (Collectible coin in level.collects)
		{
			if (coin.pickedUp)
			{
				continue;
			}
			coin.gameObject = Spawn("Collectibles/Coin", coin.coords.x, coin.coords.y);
			SetChild(coin.gameObject, 0, false);
			SetChild(coin.gameObject, 1, true);
		}
	}

	// Where AutoExit walks: the exit of a level or corner; on an exit level the next-level cell
	// (when there is a next level) else the selector cell; on a selector the info tile of the first
	// listed level not yet finished (its goto tile when the selector has no info tiles), where
	// KeyController turns the next AutoExit into a step down.
	private Vector2 AutoExitCell()
	{
		Vector2 none = new Vector2(-1f, -1f);
		if (level.type == LevelType.Exit)
		{
			Vector2 next = level.GetCharCoords(NextLevelChar);
			if (!string.IsNullOrEmpty(level.nextLevel) && next != none)
			{
				return next;
			}
			Vector2 sel = level.GetCharCoords(SelectorChar);
			return sel != none ? sel : level.endPoint;
		}
		if (level.type == LevelType.LevelSelector)
		{
			Links best = null;
			foreach (Links l in level.infoLevel.Values.Count > 0 ? level.infoLevel.Values : level.gotoLevel.Values)
			{
				_SavedLevelData saved = null;
				if (SharedData.savedLevels != null)
				{
					SharedData.savedLevels.TryGetValue(l.linkTo, out saved);
				}
				if ((saved == null || !saved.finished) && (best == null || l.id < best.id))
				{
					best = l;
				}
			}
			return best != null ? best.coords : none;
		}
		return level.endPoint;
	}

	// The cell one step before the cell the player lands on, chosen so that the landing cell is
	// free floor: coords itself when possible, else a free neighbour of coords.
	private Vector2 LandingCell(Level lvl, Vector2 coords, Vector2 step)
	{
		Vector2[] steps = { step, new Vector2(1f, 0f), new Vector2(-1f, 0f), new Vector2(0f, 1f), new Vector2(0f, -1f) };
		foreach (Vector2 s in steps)
		{
			if (IsFreeLanding(lvl, coords + s))
			{
				return coords + s - step;
			}
		}
		return coords;
	}

	private static bool IsFreeLanding(Level lvl, Vector2 cell)
	{
		int x = Mathf.RoundToInt(cell.x);
		int y = Mathf.RoundToInt(cell.y);
		if (x < 0 || y < 0 || x >= lvl.width || y >= lvl.height)
		{
			return false;
		}
		foreach (BlockData b in lvl.blocks)
		{
			if (b.x == x && b.y == y && (!b.walkable || IsActionChar(b.type) || lvl.HasLink(b.type)))
			{
				return false;
			}
		}
		return true;
	}

	// The cell on the side of a corner piece that the player enters through, in line with coords.
	private static Vector2 EdgeCell(Level lvl, Vector2 coords, Vector2 step)
	{
		if (step.x > 0f)
		{
			return new Vector2(0f, coords.y);
		}
		if (step.x < 0f)
		{
			return new Vector2(lvl.width - 1, coords.y);
		}
		if (step.y > 0f)
		{
			return new Vector2(coords.x, 0f);
		}
		return new Vector2(coords.x, lvl.height - 1);
	}

	// Grid step (y down) of a move direction.
	private static Vector2 GridStep(Directions dir)
	{
		switch (dir)
		{
			case Directions.LEFT:
				return new Vector2(-1f, 0f);
			case Directions.UP:
				return new Vector2(0f, -1f);
			case Directions.DOWN:
				return new Vector2(0f, 1f);
		}
		return new Vector2(1f, 0f);
	}

	// Letter of a move (signMove has y up): R, L, U or D.
	private static char MoveLetter(Vector2 signMove)
	{
		if (Mathf.Abs(signMove.x) >= Mathf.Abs(signMove.y))
		{
			return signMove.x < 0f ? 'L' : 'R';
		}
		return signMove.y > 0f ? 'U' : 'D';
	}

	private static char Opposite(char side)
	{
		switch (side)
		{
			case 'L':
				return 'R';
			case 'R':
				return 'L';
			case 'U':
				return 'D';
		}
		return 'U';
	}

	private bool IsDoorOpen(BlockData door)
	{
		long state = 0;
		return SharedData.savedSharedData != null && SharedData.savedSharedData.doors.TryGetValue(level.uid + "d" + door.tagId, out state) && state != 0;
	}

	// Pushable blocks show child 0 (normal) and hide 2 (highlight) and 3 (arrow); the receptor
	// activator shows child 0 when it sits on a receptor and child 1 when it does not.
	private static void SetBlockLook(BlockData b)
	{
		if (b.gameObject == null || b.group == -1)
		{
			return;
		}
		if (b.type == Orb)
		{
			SetChild(b.gameObject, 0, b.activated);
			SetChild(b.gameObject, 1, !b.activated);
		}
		else
		{
			SetChild(b.gameObject, 0, true);
		}
		SetChild(b.gameObject, 2, false);
		SetChild(b.gameObject, 3, false);
	}

	private static void SetChild(GameObject go, int index, bool on)
	{
		if (go != null && go.transform.childCount > index)
		{
			go.transform.GetChild(index).gameObject.SetActive(on);
		}
	}

	private void ClearLevelObjects()
	{
		levelExtras.Clear();
		miniBlocks = new MiniBlockOnWay[0];
		if (LevelObject == null)
		{
			return;
		}
		Transform root = LevelObject.transform;
		for (int i = root.childCount - 1; i >= 0; i--)
		{
			DestroyObject(root.GetChild(i).gameObject);
		}
	}

	private static void DestroyObject(GameObject go)
	{
		if (go != null)
		{
			DOTween.Kill(go.transform);
			Destroy(go);
		}
	}

	private GameObject Spawn(string path, float x, float y)
	{
		GameObject prefab;
		if (!prefabs.TryGetValue(path, out prefab) || prefab == null)
		{
			prefab = Resources.Load<GameObject>(path);
			prefabs[path] = prefab;
		}
		GameObject go = Instantiate(prefab, LevelObject.transform, false);
		go.name = prefab.name;
		go.transform.localPosition = SharedData.origin.ToLocal(x, y, 0f);
		return go;
	}

	private static string PrefabPath(char c)
	{
		if (BlockData.IsWall(c))
		{
			return "Blocks/Wall";
		}
		if (c == Orb)
		{
			return "Blocks/Orb";
		}
		if (BlockData.IsPushable(c))
		{
			return "Blocks/Block";
		}
		if (c == ReceptorWall)
		{
			return "Blocks/ReceptorWall";
		}
		if (c == Receptor)
		{
			return "Blocks/Receptor";
		}
		if (BlockData.IsObstacle(c))
		{
			return "Blocks/Obstacle";
		}
		if (c == '=' || c == '\u2248')
		{
			return "Blocks/Door";
		}
		if (c == Exit)
		{
			return "Blocks/Exit";
		}
		return "Blocks/Tile";
	}

	// # $ § ¥ £ ¢ % ± Ŧ
	private static bool IsGroupedChar(char c)
	{
		switch ((int)c)
		{
			case (int)BlockType.HORIZONTAL:
			case (int)BlockType.VERTICAL:
			case (int)BlockType.HORIZONTAL_ALL:
			case (int)BlockType.HORIZONTAL_ALL_2:
			case (int)BlockType.VERTICAL_ALL:
			case (int)BlockType.VERTICAL_ALL_2:
			case (int)BlockType.OMNI_ALL:
			case (int)BlockType.OMNI_ALL_2:
			case (int)BlockType.OMNI_ALL_3:
				return true;
		}
		return false;
	}

	// Tiles that do something when the player arrives (doors, shop shortcuts, exits, level links, arrows).
	private static bool IsActionChar(char c)
	{
		switch ((int)c)
		{
			case (int)Elements.door:
			case (int)Elements.doorPremium:
			case (int)Elements.UI_Shortcut_extend:
			case (int)Elements.UI_Shortcut_skin:
			case (int)Elements.UI_Shortcut_amo:
			case (int)Elements.nextLevel:
			case (int)Elements.exit:
			case (int)Elements.levelSelector:
			case (int)Elements.gotoLevel:
			case (int)Elements.ArrowLeft:
			case (int)Elements.ArrowUp:
			case (int)Elements.ArrowRight:
			case (int)Elements.ArrowDown:
			case (int)Elements.ObstacleFire:
			case (int)Elements.ObstacleAir:
			case (int)Elements.ObstacleIce:
			case (int)Elements.ObstacleStone:
				return true;
		}
		return false;
	}

	private bool IsKnownUid(string uid)
	{
		if (string.IsNullOrEmpty(uid))
		{
			return false;
		}
		switch (GetLevelType(uid))
		{
			case LevelType.LevelSelector:
				return Contains(Google2u.LevelSelectorDatas.Instance.rowNames, uid);
			case LevelType.Exit:
				return Contains(Google2u.ExitLevelDatas.Instance.rowNames, uid);
			case LevelType.Corner:
				return Contains(Google2u.CornerLevelsDatas.Instance.rowNames, uid);
		}
		return Contains(LevelTable().rowNames, uid);
	}

	private Google2u.LevelDatas LevelTable()
	{
		return levelDatas != null ? levelDatas : Google2u.LevelDatas.Instance;
	}

	private static bool Contains(string[] names, string name)
	{
		return names != null && name != null && Array.IndexOf(names, name) >= 0;
	}

	private static List<T> Copy<T>(List<T> list)
	{
		return list != null ? new List<T>(list) : new List<T>();
	}

	private static List<Vector2> ParseCells(List<string> cells)
	{
		List<Vector2> result = new List<Vector2>();
		if (cells == null)
		{
			return result;
		}
		foreach (string cell in cells)
		{
			string[] v = cell.Split(':');
			int x;
			int y;
			if (v.Length == 2 && int.TryParse(v[0].Trim(), out x) && int.TryParse(v[1].Trim(), out y))
			{
				result.Add(new Vector2(x, y));
			}
		}
		return result;
	}
}
