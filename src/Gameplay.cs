/*
 * Runs the turn-by-turn puzzle play: a player step can push chains of grouped blocks, pick up
 * items, trigger tile actions, and is logged in a move history that the rewind coroutine replays
 * backwards. Push checks walk connected block groups breadth-first and leave the groups to move in
 * the shared groupsClosed list. MoveBlock, Moved and the highlight code read that list, so the
 * check must run right before them. After a push, receptor coverage is recounted and a CRC32 hash
 * of the board is compared with the level's known blocked states, which either flags the player as
 * stuck or opens the exit. Level changes run in a coroutine that records completion, achievements
 * and save data, loads the target (possibly through a corner level) and tweens the player in, with
 * all shared state kept in SharedData.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;
using DamienG.Security.Cryptography;
using DarkTonic.MasterAudio;
using DG.Tweening;
using ixmeFen.AfterLoop.Saves;
using Ixmefen.Inputs;
using Ixmefen.Notifications;
using Ixmefen.Utils;
using GameAnalyticsSDK;
using Google2u;
using I2.Loc;
using PigeonCoopToolkit.Effects.Trails;
using UnityEngine;

public class Gameplay : MonoBehaviour
{
    /// <summary>
    /// Bits granted through AddBits when the goal collectible of a TimeAttack, CollectMania or
    /// PerfectMove level is picked up. The same amount is added to the BitsGainedInGameModes
    /// analytics counter.
    /// </summary>
    private const int bitsPerGameModes = 15;
    /// <summary>
    /// Added to savedSharedData.reservedBits for each Adventure star picked up in a Level. Picking
    /// up an Exit-level collectible later takes one reserved bit back and grants one real bit.
    /// </summary>
    private const int bitsPerStars = 2;

    public Level map;
    /// <summary>
    /// Recorded moves in play order. Moved appends to it, CoroutineUndoLoop consumes it from Last,
    /// and each entry is mirrored in savedCurrentLevel.undos so the two shrink together during a
    /// rewind.
    /// </summary>
    public LinkedList<MoveHistory> history = new LinkedList<MoveHistory>();
    /// <summary>
    /// Shared zero-length block list stored in a MoveHistory for a plain step. A zero blocks.Length
    /// is what the undo loop reads as "not a push", choosing the shorter step time.
    /// </summary>
    private int[] emptyIntArray = new int[0];
    public HelpingTexts[] texts;
    public Camera cameraUI;
    public CameraHandler camHandler;
    public int test_level;
    /// <summary>
    /// Receptor count at which the completion cue last fired. It is reset to 0 on every level load,
    /// and CheckForReceptors only replays the cue when the covered count reaches at least this
    /// value again.
    /// </summary>
    public int activatedReceptors;
    public GameMenu gameMenu;
    public AnimationCurve blockHighlightEffect;
    public AnimationCurve shakeEffect;
    /// <summary>
    /// Unit vectors in screen sense, indexed by (int)Directions (the undo loop negates
    /// Dirs[(int)dir]), so their order must match the enum. Grid y is applied with a minus sign
    /// everywhere: (0,1) moves a piece to row y-1.
    /// </summary>
    public static Vector2[] Dirs = new Vector2[] { 
        new Vector2(-1f, 0f), 
        new Vector2(0f, -1f), 
        new Vector2(1f, 0f), 
        new Vector2(0f, 1f)
    };
    public InputsController inputs;
    public GameObject winItemEffect;
    public GameObject solutionStepObject;
    public GameObject stargainFx;
    /// <summary>
    /// Handle of the looping rewind sound started by UndoMove. UndoLoopComplete stops it only if
    /// its variation is still playing.
    /// </summary>
    private PlaySoundResult undoLoopSound;
    public LocalNotif notif;
    public OnEventRewind onEventRewind;
    public OnEventBlocked onEventBlocked;
    public OnEventRestartLevel onEventRestartLevel;
    public OnEventLevelUnlocked onEventLevelUnlocked;
    public OnEventMove onEventMove;
    public OnEventInput onEventInput;
    /// <summary>
    /// Handle of the delayed HappyTime coroutine, kept so it can be stopped when the exit stops
    /// being reachable or is re-evaluated.
    /// </summary>
    private Coroutine coroutineHappyDelay;
    /// <summary>
    /// Breadth-first work queue of block group ids. It is shared by CanMoveBlocks and
    /// FindContactPoints and is cleared at the start of each walk.
    /// </summary>
    private Queue<int> groupsOpen = new Queue<int>(1);
    /// <summary>
    /// Groups visited by the last walk. After CanMoveBlocks returns true, this is exactly the set
    /// of groups a push moves, and MoveBlock, Moved and HighlightTheSurroundings read it. Any other
    /// walk in between would overwrite it.
    /// </summary>
    private List<int> groupsClosed = new List<int>(1);
    /// <summary>
    /// Half-cell points between a block and whatever stops it. FindContactPoints refills it and
    /// spawns one hitBox per entry.
    /// </summary>
    public List<Vector2> GroupsContact = new List<Vector2>();
    /// <summary>
    /// Pitch factor for consecutive CollectMania coin pickups. It starts at 1, is multiplied by
    /// 1.05946 (one equal-tempered semitone) per coin and is capped at 20 when passed to the sound.
    /// For example the first coin plays at 1.059 and the second at 1.122. A step that collects
    /// nothing resets it to 0.
    /// </summary>
    private float collectedCoins;
    /// <summary>
    /// Blocked state at the previous check. It starts true, so a board that is already blocked at
    /// startup is not counted as a new blocked entry until it has been unblocked once.
    /// </summary>
    private bool prevBlocked = true;
    /// <summary>
    /// Set by CanMoveBlock whenever a RECEPTOR_ACTIVATOR is tested, including highlight checks.
    /// CheckForReceptors clears it after firing the completion cue.
    /// </summary>
    private bool receptorMoving;
    /// <summary>
    /// Blocks whose highlight children were switched on. UnLightTheSurroundings reverts and empties
    /// this list.
    /// </summary>
    public List<BlockData> highlight = new List<BlockData>();
    public GameObject hitBox;
    public uint currentHash;
    /// <summary>
    /// Earliest time the next share, invite or interstitial prompt may appear. Each prompt pushes
    /// it forward by waitNext minutes.
    /// </summary>
    private DateTime popupPerSessions = DateTime.Now;
    /// <summary>
    /// Undo count as it stood just before UndoLoopComplete charged an undo.
    /// </summary>
    private ObscuredInt tmpUndoCount;
    /// <summary>
    /// True after the last rewind charged an undo; cleared at the start of UndoLoopComplete.
    /// </summary>
    private bool decreaseTimeCoins;
    /// <summary>
    /// Minutes of spacing between prompts on Exit levels. It grows by one per prompt, drops by one
    /// when none is shown, is floored at 0 and resets to 0 once above 3.
    /// </summary>
    private double waitNext;

    public void OnInjectionDetected()
    {
    }

    /// <summary>
    /// Chooses the "Alt" playlist in the level selector and "Main" everywhere else. The switch only
    /// happens when the name differs, so loading another level of the same kind does not restart
    /// the music.
    /// </summary>
    public void AdjustMusic()
    {
        var str = "Main";
        if (SharedData.currentLevelType == LevelType.LevelSelector)
            str = "Alt";
        if (MasterAudio.OnlyPlaylistController.PlaylistName != str)
        {
            MasterAudio.ChangePlaylistByName(str, true);
            MasterAudio.OnlyPlaylistController.PlayARandomSong(PlaylistController.AudioPlayType.AlsoScheduleNext, true);
        }
    }

    /// <summary>
    /// Saves and schedules notifications, then runs the pause path (which logs GamePause and saves
    /// again when saved data exists) before the analytics session is stopped, so both events are
    /// logged inside the session.
    /// </summary>
    public void OnApplicationQuit()
    {
        if (SharedData.savedSharedData != null)
        {
            SetHelpCallBack();
            SharedData.savedSharedData.Save(true);
        }
        SharedData.analytics.LogGameEvent("GameQuit");
        OnApplicationPause(true);
        SharedData.analytics.StopSession();
    }

    public void OnApplicationFocus(bool focus)
    {
        SharedData.focus = focus;
    }

    /// <summary>
    /// Pausing persists the save and schedules help/undo notifications. Unpausing only logs the
    /// event. Nothing happens before saved data exists.
    /// </summary>
    public void OnApplicationPause(bool pause)
    {
        if (SharedData.savedSharedData != null)
        {
            SharedData.analytics.LogGameEvent("Game" + (pause ? "Pause" : "Unpause"));
            if (pause)
            {
                SetHelpCallBack();
                SharedData.savedSharedData.Save(true);
            }
        }
    }

    /// <summary>
    /// Callback for the help timer, keyed by level uid. It offers a free solution only when
    /// solutions are off, the uid is the level being played, the mode is Adventure and the player
    /// is still blocked.
    /// </summary>
    public void GetHelpCallBack(string uid)
    {
        if (((!SharedData.solutionsActive && !(uid != SharedData.savedCurrentLevel.uid)) && (SharedData.gameMode == GameMode.Adventure)) && SharedData.savedCurrentLevel.isBlocked)
        {
            SharedData.tabMenu.freeSolution = true;
            SharedData.tabMenu.ShowPopup(PopupName.SolutionEnable, string.Empty);
        }
    }

    /// <summary>
    /// Returns a constant false, so every caller in this file takes its non-premium branch.
    /// </summary>
    public bool isPremium()
    {
        return false;
    }

    /// <summary>
    /// The saved flag counts as infinite only when its byte value is 1. Infinite undos make
    /// UndoMove and UndoLoopComplete skip the zero-count check and the decrement.
    /// </summary>
    public bool isTimeCoinsInfinit()
    {
        if ((byte)SharedData.savedSharedData.timeCoinsInfinite == 1)
            return true;
        return false;
    }

    /// <summary>
    /// While the player is blocked and no help timer exists, schedules a GET_HELPCALLBACK timer six
    /// hours out carrying the level uid and registers a local notification from its first entry.
    /// When not blocked, a pending timer that is not ending soon is removed and the notification
    /// list is refreshed. Separately, with one undo or fewer left, a 20% roll schedules a two-hour
    /// GET_UNDOS timer and notification.
    /// </summary>
    public void SetHelpCallBack()
    {
        if (SharedData.savedCurrentLevel.isBlocked && !Singleton<TimerManager>.Instance.HasTimeActions(TimerManager.TimerActions.GET_HELPCALLBACK))
        {
            Singleton<TimerManager>.Instance.Set(TimerManager.TimerActions.GET_HELPCALLBACK, SharedData.savedCurrentLevel.uid, DateTime.Now.AddHours(6));
            SharedData.initGame.AddNotification(false, Singleton<TimerManager>.Instance.Get(TimerManager.TimerActions.GET_HELPCALLBACK)[0]);
        }
        else
        {
            if (!SharedData.savedCurrentLevel.isBlocked && Singleton<TimerManager>.Instance.HasTimeActions(TimerManager.TimerActions.GET_HELPCALLBACK) && !Singleton<TimerManager>.Instance.EndingSoon(TimerManager.TimerActions.GET_HELPCALLBACK))
            {
                Singleton<TimerManager>.Instance.Remove(TimerManager.TimerActions.GET_HELPCALLBACK);
                SharedData.initGame.RefreshNotificationsList();
            }
        }
        if (SharedData.savedSharedData.undoCount <= 1 && UnityEngine.Random.Range(0f, 100f) < 20f)
        {
            Singleton<TimerManager>.Instance.Set(TimerManager.TimerActions.GET_UNDOS, SharedData.savedSharedData.undoCount.ToString(), DateTime.Now.AddHours(2));
            SharedData.initGame.AddNotification(false, Singleton<TimerManager>.Instance.Get(TimerManager.TimerActions.GET_UNDOS)[0]);
        }
    }

    /// <summary>
    /// Per-frame mode logic. It is skipped while loading or while input is disabled, and the level
    /// timer only runs after the first move clears freshStart.
    /// </summary>
    public void Update()
    {
        if (SharedData.loading || !SharedData.isEnabled)
            return;
        if (SharedData.savedCurrentLevel != null && !SharedData.savedCurrentLevel.freshStart)
        {
            if ((SharedData.currentLevelType == LevelType.Level))
            {
                SharedData.savedCurrentLevel.timer += Time.deltaTime;
                if (SharedData.gameMode == GameMode.TimeAttack)
                {
                    // The TimeAttack countdown is frozen during a rewind but not restored, so
                    // undoing gives back no time.
                    if (!SharedData.isUndoing)
                        SharedData.savedCurrentLevel.gameModeTimer -= Time.deltaTime;
                    // When time runs out and the goal collectible is still there, its burst child
                    // is shown, the other two are hidden, it is destroyed after 2 s and the list
                    // is cleared. The clear means this failure branch runs only once per attempt.
                    if (SharedData.savedCurrentLevel.gameModeTimer < 0f)
                    {
                        SharedData.savedCurrentLevel.gameModeTimer = 0f;
                        if (SharedData.worldManager.level.collectibles.Count != 0)
                        {
                            var item = SharedData.worldManager.level.collectibles[0];
                            item.gameObject.transform.GetChild(0).gameObject.SetActive(true);
                            item.gameObject.transform.GetChild(1).gameObject.SetActive(false);
                            item.gameObject.transform.GetChild(2).gameObject.SetActive(false);
                            Destroy(item.gameObject, 2);
                            SharedData.worldManager.level.collectibles.Clear();
                            SharedData.worldManager.CloseExit();
                            SharedData.savedCurrentLevel.isBlocked = true;
                            // A position of -1 makes CoroutineUndoLoop never lift this blocked
                            // state, so a timeout can only be cleared by a reset, which the undo
                            // button now turns into.
                            SharedData.savedCurrentLevel.blockedHistoryPos = -1;
                            SharedData.player.SetBlockedState(true, false);
                            SharedData.gameplayMenu.UndoButton.ChangeToReset(true);
                            SharedData.analytics.ProgressEvent(GAProgressionStatus.Fail, SharedData.gameMode, SharedData.savedCurrentLevel.uid, (int)(SharedData.savedCurrentLevel.timer * 100));
                        }
                    }
                }
                else
                {
                    if (SharedData.gameMode == GameMode.PerfectMove)
                    {
                        // PerfectMove fails on the first push beyond the level's minimum. For
                        // example, with minBlockMoves 6 the seventh push removes the goal and
                        // blocks the player, using the same teardown as a timeout.
                        if ((SharedData.savedCurrentLevel.blockMoveCount > SharedData.worldManager.level.minBlockMoves) && SharedData.worldManager.level.collectibles.Count != 0)
                        {
                            var item = SharedData.worldManager.level.collectibles[0];
                            item.gameObject.transform.GetChild(0).gameObject.SetActive(true);
                            item.gameObject.transform.GetChild(1).gameObject.SetActive(false);
                            item.gameObject.transform.GetChild(2).gameObject.SetActive(false);
                            Destroy(item.gameObject, 2);
                            SharedData.worldManager.level.collectibles.Clear();
                            SharedData.worldManager.CloseExit();
                            gameMenu.Hide();
                            SharedData.savedCurrentLevel.isBlocked = true;
                            SharedData.savedCurrentLevel.blockedHistoryPos = -1;
                            SharedData.player.SetBlockedState(true, false);
                            SharedData.gameplayMenu.UndoButton.ChangeToReset(true);
                            SharedData.analytics.ProgressEvent(GAProgressionStatus.Fail, SharedData.gameMode, SharedData.savedCurrentLevel.uid, (int)(SharedData.savedCurrentLevel.timer * 100));
                        }
                    }
                    else
                    {
                        // The CollectMania goal appears once every coin id is in gameModeCollects
                        // and no goal exists yet. The non-empty collects check stops a level with
                        // no coins from matching 0 == 0.
                        if (((SharedData.gameMode == GameMode.CollectMania) && (SharedData.savedCurrentLevel.gameModeCollects.Count == SharedData.worldManager.level.collects.Count)) && ((SharedData.worldManager.level.collectibles.Count == 0) && (SharedData.worldManager.level.collects.Count != 0)))
                        {
                            // Missing dictionary keys leave levelState at 0, so a level never
                            // finished in this mode counts as not yet collected.
                            uint levelState = 0u;
                            SharedData.savedSharedData.levels_states.TryGetValue(SharedData.worldManager.level.uid, out levelState);
                            var alreadyCollected = (levelState & (uint)LevelState.FinishedCollect) == (uint)LevelState.FinishedCollect;
                            if (!SharedData.finished_collect && !alreadyCollected)
                            {
                                // The goal is created at the level's end point with id 0 and added
                                // both to the data list and to the world as an object.
                                var collectible = new Collectible(0, SharedData.worldManager.level.uid, SharedData.worldManager.level.endPoint);
                                SharedData.worldManager.level.collectibles.Add(collectible);
                                SharedData.worldManager.AddCollectible(collectible, SharedData.worldManager.multibits, false);
                                SharedData.analytics.ProgressEvent(GAProgressionStatus.Complete, SharedData.gameMode, SharedData.savedCurrentLevel.uid, (int)(SharedData.savedCurrentLevel.timer * 100));
                            }
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Each Event method raises its delegate only when a handler is attached. The delegates are
    /// public fields, so assigning one replaces previous handlers unless += is used.
    /// </summary>
    public void EventRewind()
    {
        if (onEventRewind != null)
            onEventRewind();
    }

    public void EventBlocked()
    {
        if (onEventBlocked != null)
            onEventBlocked();
    }

    public void EventRestartLevel()
    {
        if (onEventRestartLevel != null)
            onEventRestartLevel();
    }

    public void EventLevelUnlocked(bool open)
    {
        if (onEventLevelUnlocked != null)
            onEventLevelUnlocked(open);
    }

    public void EventMove(Vector2 position)
    {
        if (onEventMove != null)
            onEventMove(position);
    }

    public void EventInput(InputEvent inputEvent, object val)
    {
        if (onEventInput != null)
            onEventInput(inputEvent, val);
    }

    /// <summary>
    /// Rewinds only while input is enabled and the tab menu is closed. Otherwise the input closes
    /// an open menu and does nothing else.
    /// </summary>
    public void Rewind()
    {
        if (SharedData.isEnabled && ((SharedData.tabMenu.menuStatus == MenuStatus.Closed)))
            UndoMove();
        else
        {
            if (SharedData.tabMenu.menuStatus == MenuStatus.Open)
                SharedData.tabMenu.ToggleMenu();
        }
    }

    /// <summary>
    /// Wipes prefs, timers, the saved file, shared state and all tweens. It then writes
    /// SharedData.quality back to the "Quality" pref after DeleteAll, so the graphics setting
    /// survives the wipe, and reloads the current scene.
    /// </summary>
    public void ResetAllGame()
    {
        SharedData.analytics.LogGameEvent("GameResetAll");
        PlayerPrefs.DeleteAll();
        Singleton<TimerManager>.Instance.Clear();
        _SavedSharedData.Delete();
        SharedData.Reset();
        DOTween.CompleteAll(false);
        DOTween.Clear(true);
        PlayerPrefs.SetInt("Quality", SharedData.quality);
        Application.LoadLevel(Application.loadedLevel);
    }

    public void ReloadLevel()
    {
        // Adventure resets are logged as a failed attempt. CollectMania instead clears pickedUp on
        // every coin so they can be collected again.
        if ((SharedData.gameMode == GameMode.Adventure))
            SharedData.analytics.ProgressEvent(GAProgressionStatus.Fail, SharedData.gameMode, SharedData.savedCurrentLevel.uid, (int)(SharedData.savedCurrentLevel.timer * 100));
        else
        {
            if (SharedData.gameMode == GameMode.CollectMania)
            {
                for (var i = 0; i < SharedData.worldManager.level.collects.Count; i++)
                    SharedData.worldManager.level.collects[i].pickedUp = false;
            }
        }
        EventRestartLevel();
        // freshStart stops the level timer and keeps Moved from recording history until the first
        // real move clears it.
        SharedData.savedCurrentLevel.freshStart = true;
        SharedData.savedCurrentLevel.gameModeCollects.Clear();
        SharedData.worldManager.ReloadLevel();
        AdjustMusic();
        SharedData.player.WarpTo(SharedData.origin.StartPointCoords(0.0, 0.0));
        // The delayed step is issued 0.2 s later, after the synchronous Reset below has already
        // faced the player right.
        Tools.Delay(0.2f, delegate
        {
            SharedData.player.MoveCommand(Directions.RIGHT, false);
        });
        SharedData.player.Reset(Directions.RIGHT);
        SharedData.savedCurrentLevel.isBlocked = false;
        SharedData.savedCurrentLevel.blockedHistoryPos = -1;
        SharedData.gameplayMenu.UndoButton.ToggleUndoPulse(false);
        SharedData.gameplayMenu.UndoButton.ChangeToReset(false);
        gameMenu.Show();
        ResetHistory();
        SharedData.savedSharedData.totalResets++;
        SharedData.savedCurrentLevel.resetCount++;
        // With the solution guide running, the marker restarts at step 0. Otherwise any marker is
        // hidden, since -1 is never a valid step.
        if (SharedData.solutionsActive && SharedData.solutionsCurrentStep != -1)
        {
            SharedData.solutionsCurrentStep = 0;
            SharedData.gameplay.ShowSolutionStep(SharedData.solutionsCurrentStep);
        }
        else
            SharedData.gameplay.ShowSolutionStep(-1);
    }

    /// <summary>
    /// Leaves the current level for the selector. It stamps play and finish dates on the level's
    /// saved data, creating that entry if the uid has none, then rebuilds savedCurrentLevel for the
    /// selector and saves.
    /// </summary>
    public void GoToLevelSelector()
    {
        UnLightTheSurroundings();
        DOTween.Clear(true);
        DOTween.Validate();
        SharedData.savedLevelData.lastPlayedDate = Tools.GetCurrentUnixTimestampSeconds();
        if (SharedData.savedLevelData.finishDate == 0L)
            SharedData.savedLevelData.finishDate = Tools.GetCurrentUnixTimestampSeconds();
        _SavedLevelData value;
        SharedData.savedLevels.TryGetValue(SharedData.worldManager.level.uid, out value);
        if (value == null)
        {
            SharedData.savedLevelData = new _SavedLevelData
            {
                uid = SharedData.worldManager.level.uid,
                startedDate = Tools.GetCurrentUnixTimestampSeconds(),
                lastPlayedDate = Tools.GetCurrentUnixTimestampSeconds()
            };
            SharedData.savedLevels.Add(SharedData.worldManager.level.uid, SharedData.savedLevelData);
        }
        else
        {
            SharedData.savedLevelData = value;
            value.lastPlayedDate = Tools.GetCurrentUnixTimestampSeconds();
        }
        if ((SharedData.worldManager.level.type == LevelType.Level))
            SharedData.savedCurrentLevel.lastLevel = SharedData.worldManager.level.uid;
        var levelUid = SharedData.savedCurrentLevel.lastLevel;
        // The first six level uids share one selector entrance. For example, lastLevel "LID3"
        // places the player at LID0's link, while "LID7" keeps its own.
        if ((((levelUid == "LID0") || (levelUid == "LID1")) || ((levelUid == "LID2") || (levelUid == "LID3"))) || ((levelUid == "LID4") || (levelUid == "LID5")))
            levelUid = "LID0";
        SharedData.worldManager.GoToLevelSelector();
        // GetLevelLinkPos is read from the selector level, since worldManager.level has just been
        // switched by the previous call.
        SharedData.player.WarpTo(SharedData.worldManager.level.GetLevelLinkPos(levelUid));
        SharedData.width = SharedData.worldManager.level.width;
        SharedData.height = SharedData.worldManager.level.height;
        ResetHistory();
        camHandler.AdjustScreen(2f, default(Vector3));
        gameMenu.Hide();
        AdjustMusic();
        SharedData.gameplayMenu.UndoButton.Hide();
        SharedData.savedCurrentLevel = new _SavedCurrentLevel
        {
            uid = SharedData.worldManager.level.uid,
            playerPositionX = (int)SharedData.player.position.x,
            playerPositionY = (int)SharedData.player.position.y,
            levelSeletor = SharedData.worldManager.level.levelSel,
            lastLevel = levelUid,
            nextLevel = SharedData.worldManager.level.nextLevel,
            gameMode = SharedData.gameMode,
            gameModeTimer = SharedData.worldManager.level.timeRequired,
            hashCode = SharedData.worldManager.level.hashCode
        };
        SharedData.savedCurrentLevel.isBlocked = false;
        SharedData.savedCurrentLevel.blockedHistoryPos = -1;
        SharedData.gameplayMenu.UndoButton.ToggleUndoPulse(false);
        SharedData.player.Reset(Directions.UP);
        SharedData.savedSharedData.Save();
    }

    /// <summary>
    /// Walks to the stored auto-exit cell only if the input controller finds a valid path from the
    /// player's cell.
    /// </summary>
    public void AutoExit()
    {
        var targetPos = new Vector2(SharedData.autoExitX, SharedData.autoExitY);
        if (inputs.IsValidPath(SharedData.player.position, targetPos))
            inputs.PathFind(targetPos);
    }

    /// <summary>
    /// Resolves one step. signMove is a screen vector whose y is subtracted for grid rows, so from
    /// (3,4) with signMove (0,1) the target is (3,3). Walls, receptor walls that are not walkable,
    /// edges and obstacles stop the step. A blocking block is pushed only when both its own rule
    /// and the whole chain allow it, otherwise it shakes. Steps that go through record history,
    /// pick up items, run tile actions and re-evaluate receptors and the blocked state.
    /// </summary>
    public void MovingPlayer(Vector2 signMove, Directions dir)
    {
        var newPosition = new Vector2(SharedData.player.position.x + signMove.x, SharedData.player.position.y - signMove.y);
        var shouldPause = false;
        // Marks that a move happened since the last rewind. UndoMove's zero-undo gate and the
        // charge in UndoLoopComplete both depend on it.
        SharedData.lastUndoHasMoved = true;
        // The tile being left, used below to detect the first step off the level's entry.
        var currentBlock = SharedData.worldManager.getTile(SharedData.player.position);
        BlockData blockData = null;
        BlockData newBlockWalkable = null;
        if (((newPosition.y < 0f) || (newPosition.x < 0f)) || ((newPosition.x >= SharedData.worldManager.level.width) || (newPosition.y >= SharedData.worldManager.level.height)))
            shouldPause = true;
        else
        {
            // A non-null result means a block, wall or receptor wall occupies the target. A null
            // result means the cell is free, so the walkable tile is read instead for obstacle
            // handling.
            blockData = SharedData.worldManager.getNonWalkableTile(newPosition);
            if (blockData == null)
            {
                newBlockWalkable = SharedData.worldManager.getTile(newPosition);
                shouldPause = false;
            }
            else if ((blockData.type == (char)Elements.wall) || ((blockData.type == (char)BlockType.RECEPTOR_WALL) && (!blockData.walkable)))
            {
                shouldPause = true;
                // Clearing blockData makes isPushing false, so the player plays a plain bump
                // rather than a push.
                blockData = null;
            }
            else
            {
                // This first check only applies the touched block's own direction rule and
                // stopsBlocks flag. The chain behind it is checked next.
                if (!CanMoveBlock(blockData, signMove))
                {
                    SharedData.player.CannotMove();
                    shouldPause = true;
                    blockData = null;
                }
                else
                {
                    // On success groupsClosed holds every group in the chain. MoveBlock and Moved
                    // consume it immediately, and Moved copies it into the history entry.
                    if (CanMoveBlocks(blockData, signMove, true))
                    {
                        MoveBlock(blockData, signMove, SharedData.player.moveTime);
                        Moved(SharedData.player.position, dir, groupsClosed);
                        shouldPause = false;
                    }
                    else
                    {
                        // Jammed chain: shake feedback only. blockData stays set here, so the
                        // player still animates a push.
                        ShakeBlocks(blockData, signMove);
                        shouldPause = true;
                    }
                }
            }
        }
        var isPushing = blockData != null;
        SharedData.player.MoveCommand(dir, isPushing);
        // Fire, air, ice and stone obstacles block any step until activated. With the fire tool
        // unlocked, a fire obstacle plays the burn animation, input is disabled for 1.5 s, and
        // then the obstacle is marked activated and its visual switched off so the next step
        // passes.
        if (newBlockWalkable != null)
        {
            if (((((newBlockWalkable.type == (char)Elements.ObstacleFire) || (newBlockWalkable.type == (char)Elements.ObstacleAir)) || (newBlockWalkable.type == (char)Elements.ObstacleIce)) || (newBlockWalkable.type == (char)Elements.ObstacleStone)))
            {
                var canBurn = false;
                if ((((SharedData.savedSharedData.availableTools & (uint)ObstacleTools.FireTool) == (uint)ObstacleTools.FireTool) && (newBlockWalkable.type == (char)Elements.ObstacleFire)))
                    canBurn = true;
                if (!newBlockWalkable.activated)
                {
                    if (canBurn)
                    {
                        SharedData.isEnabled = false;
                        SharedData.player.ObstacleGetRidAnim(ObstacleTools.FireTool, true);
                        Tools.Delay(1.5f, delegate
                        {
                            SharedData.isEnabled = true;
                            newBlockWalkable.activated = true;
                            newBlockWalkable.gameObject.GetComponent<ObstacleState>().State(false);
                            SharedData.player.ObstacleGetRidAnim(ObstacleTools.FireTool, false);
                        });
                    }
                    else
                    {
                        SharedData.player.CannotMove();
                    }
                    shouldPause = true;
                }
            }
        }
        // A stopped step returns here before any history, pickup, counter or freshStart change,
        // and resetting inputTimer lets the next input be read without waiting.
        if (shouldPause)
        {
            SharedData.inputs.inputTimer = 0f;
            return;
        }
        // Plain steps are recorded here. Pushes were already recorded in the push branch with
        // their groups.
        if (blockData == null)
            Moved(SharedData.player.position, dir, null);
        // On the first step of a level, leaving the entry tile seals the entrance and sets the
        // Played bit once.
        if (((SharedData.worldManager.level.type == LevelType.Level) && SharedData.savedCurrentLevel.freshStart) && ((currentBlock != null) && (currentBlock.type == (char)Elements.entry)))
        {
            SharedData.worldManager.CloseLevel();
            uint levelState;
            SharedData.savedSharedData.levels_states.TryGetValue(SharedData.savedLevelData.uid, out levelState);
            if ((levelState & (uint)LevelState.Played) != (uint)LevelState.Played)
                SharedData.savedSharedData.levels_states[SharedData.savedLevelData.uid] = levelState | (uint)LevelState.Played;
        }
        // Runs backwards because a matched extra is removed inside the loop. Only an extra named
        // "FireTool" on the target cell grants the tool bit, gets reparented under the win
        // effect's container 1.5 units down, and is destroyed after 5 s.
        for (var i = SharedData.worldManager.levelExtras.Count - 1; i >= 0; i--)
        {
            var extra = SharedData.worldManager.levelExtras[i];
            if ((((newPosition.x != extra.x) || (newPosition.y != extra.y)) || (extra.gameObject.name != "FireTool")))
                continue;
            SharedData.savedSharedData.availableTools |= (uint)ObstacleTools.FireTool;
            SharedData.gameplay.camHandler.PlayerWinItemSequence(true);
            var list = winItemEffect.GetComponent<GameObjectList>();
            list.GetGameObject("Key").SetActive(false);
            var gameObject = list.GetGameObject("Container");
            gameObject.SetActive(true);
            extra.gameObject.transform.SetParent(gameObject.transform, false);
            extra.gameObject.transform.localPosition = new Vector3(0f, -1.5f, 0f);
            extra.gameObject.AddComponent<DestroyAfterTime>().lifetime = 5f;
            winItemEffect.SetActive(true);
            SharedData.worldManager.levelExtras.RemoveAt(i);
        }
        // Only collectibles not yet picked up and exactly on the target cell are taken. Their
        // GameObjects are destroyed with a delay, but the entries stay in the list.
        for (int i = 0; i < SharedData.worldManager.level.collectibles.Count; i++)
        {
            var item = SharedData.worldManager.level.collectibles[i];
            if (!item.pickedUp && (newPosition == item.coords))
            {
                item.pickedUp = true;
                var pathPoints = new Vector3[2];
                var position = item.gameObject.transform.position;
                // An Adventure star flies along a two-point CatmullRom path to the next empty star
                // slot: owning 1 star sends it to stars[1], and the slot lights when the tween
                // completes. Each star reserves 2 bits, bumps winCounter, stores "uid" + "c" + id,
                // and reports achievement progress up to 180 stars (90 stars gives 50%).
                if ((SharedData.gameMode == GameMode.Adventure) && (SharedData.currentLevelType == LevelType.Level))
                {
                    var starsAmount = SharedData.tabMenu.GetStars(SharedData.worldManager.level.uid);
                    var endPos = (gameMenu.stars[starsAmount].transform.position);
                    // The integer overload excludes the maximum, so the sideways offset is -2, -1,
                    // 0 or 1. The arc midpoint is raised 4 units and shifted by that offset.
                    var offset = UnityEngine.Random.Range(-2, 2);
                    pathPoints[0] = Vector3.Lerp(position, endPos, 0.5f) + new Vector3(offset, 4f, offset * 0.5f);
                    pathPoints[1] = endPos + new Vector3(0f, -1f, 0.15f);
                    SharedData.savedSharedData.reservedBits += bitsPerStars;
                    SharedData.savedSharedData.winCounter++;
                    SharedData.savedSharedData.stars.Add(SharedData.worldManager.level.uid + "c" + item.id);
                    SharedData.analytics[AnalyticsData.StarsAmount]++;
                    if (SharedData.analytics[AnalyticsData.StarsAmount] <= 180L)
                        SharedData.tabMenu.Achievement("ACHIEVEMENT_ID_STARS", Mathf.Clamp(SharedData.analytics[AnalyticsData.StarsAmount] / 180f * 100f, 0f, 100f));
                    // Run after winCounter has been incremented, so a threshold equal to the new
                    // count is rewarded.
                    CheckForCollectibleRewards();
                    item.gameObject.transform.DOPath(pathPoints, 1f, PathType.CatmullRom, PathMode.Full3D, 10, null)
                        .SetEase(Ease.InCubic)
                        .OnComplete(delegate
                        {
                            gameMenu.UpdateStar(starsAmount);
                        });
                    item.gameObject.transform.GetChild(1).gameObject.SetActive(false);
                    Destroy(item.gameObject, 1.2f);
                    var fx = Instantiate(stargainFx, position, Quaternion.identity);
                    Destroy(fx, 3);
                }
                else
                {
                    // Outside Adventure levels the pickup shows the burst child, hides the others
                    // and is destroyed after 2 s.
                    item.gameObject.transform.GetChild(0).gameObject.SetActive(true);
                    item.gameObject.transform.GetChild(1).gameObject.SetActive(false);
                    item.gameObject.transform.GetChild(2).gameObject.SetActive(false);
                    Destroy(item.gameObject, 2);
                }
                var strSound = "Collectible_Get";
                // The sum of both bit counters before the pickup. The first-bit achievement fires
                // only when it moves up from zero.
                var coinsValueBefore = SharedData.analytics[AnalyticsData.BitsRandomlyCollected] + SharedData.analytics[AnalyticsData.BitsGainedInGameModes];
                if ((SharedData.gameMode == GameMode.Adventure))
                {
                    // An Exit-level collectible turns one reserved bit into one real bit. In a
                    // Level, the pickup is a star and only changes the sound.
                    if (SharedData.currentLevelType == LevelType.Exit)
                    {
                        SharedData.savedSharedData.reservedBits--;
                        SharedData.tabMenu.AddBits(1);
                        SharedData.analytics[AnalyticsData.BitsRandomlyCollected]++;
                    }
                    else
                        strSound = "Stars";
                }
                else
                {
                    // A game-mode goal sets its finished flag, which CoroutineLoadLevel reads when
                    // the level is exited to set the mode's LevelState bit, and pays
                    // bitsPerGameModes.
                    if (SharedData.gameMode == GameMode.TimeAttack)
                    {
                        SharedData.finished_time = true;
                        SharedData.tabMenu.AddBits(bitsPerGameModes);
                        SharedData.analytics[AnalyticsData.BitsGainedInGameModes] += bitsPerGameModes;
                    }
                    else
                    {
                        if (SharedData.gameMode == GameMode.CollectMania)
                        {
                            SharedData.finished_collect = true;
                            SharedData.tabMenu.AddBits(bitsPerGameModes);
                            SharedData.analytics[AnalyticsData.BitsGainedInGameModes] += bitsPerGameModes;
                        }
                        else
                        {
                            if (SharedData.gameMode == GameMode.PerfectMove)
                            {
                                SharedData.finished_perfect = true;
                                SharedData.tabMenu.AddBits(bitsPerGameModes);
                                SharedData.analytics[AnalyticsData.BitsGainedInGameModes] += bitsPerGameModes;
                            }
                        }
                    }
                }
                var coinsValueAfter = SharedData.analytics[AnalyticsData.BitsRandomlyCollected] + SharedData.analytics[AnalyticsData.BitsGainedInGameModes];
                if (coinsValueBefore == 0 && coinsValueAfter > coinsValueBefore)
                    SharedData.tabMenu.Achievement("ACHIEVEMENT_ID_FIRST_BIT", 100f);
                // Progress is rounded percent of 3000 bits, for example 1500 bits reports 50.
                // Reports stop once the total passes 3000.
                if (coinsValueAfter <= 3000f)
                    SharedData.tabMenu.Achievement("ACHIEVEMENT_ID_BITS", Mathf.Clamp(Mathf.Round(coinsValueAfter / 3000f * 100f), 0f, 100f));
                MasterAudio.PlaySound3DAndForget(strSound, item.gameObject.transform, true, 1f, 1f, 0f, null);
            }
        }
        // A tile action (level change, closed door) stops input and returns before MoveTo, the
        // move counter and the freshStart change. The history entry from Moved above stays
        // recorded.
        if (CheckCurrentBlockAction(newPosition, signMove, dir, false))
        {
            inputs.StopMove();
            return;
        }
        if ((SharedData.gameMode == GameMode.CollectMania))
        {
            var pickedCoin = false;
            // Runs backwards over the coins. Ids already in gameModeCollects are skipped so coins
            // restored from a save are not counted twice.
            for (var i = SharedData.worldManager.level.collects.Count - 1; i >= 0; i--)
            {
                var coin = SharedData.worldManager.level.collects[i];
                if ((!coin.pickedUp && (newPosition == coin.coords)) && (!SharedData.savedCurrentLevel.gameModeCollects.Contains(coin.id)))
                {
                    coin.pickedUp = true;
                    if (collectedCoins == 0f)
                        collectedCoins = 1f;
                    pickedCoin = true;
                    collectedCoins *= 1.05946f;
                    MasterAudio.PlaySound3DAndForget("Coin_Pickup", coin.gameObject.transform, true, 1f, Mathf.Min(collectedCoins, 20f), 0f, null);
                    coin.gameObject.transform.GetChild(0).gameObject.SetActive(true);
                    coin.gameObject.transform.GetChild(1).gameObject.SetActive(false);
                    Destroy(coin.gameObject, 1f);
                    SharedData.savedCurrentLevel.gameModeCollects.Add(coin.id);
                }
            }
            if (!pickedCoin)
                collectedCoins = 0f;
        }
        // Commits the step. Clearing freshStart here means the first move after a fresh start is
        // itself never recorded, since Moved ran before this line.
        SharedData.player.MoveTo(newPosition);
        SharedData.gameplayMenu.UndoButton.Disarm();
        SharedData.savedSharedData.totalMoves++;
        SharedData.savedCurrentLevel.freshStart = false;
        // Only pushes can change receptor coverage or the board hash, so plain steps skip both
        // re-evaluations.
        if (isPushing)
        {
            CheckForReceptors();
            CheckIfLevelUnlocked(newPosition, false);
        }
    }

    /// <summary>
    /// Scans the reward rows in order. Thresholds below winCounter are skipped, an equal threshold
    /// plays the key-win effect and grants its keys, and the first threshold above becomes
    /// winCounterMax and ends the scan. With thresholds 3, 6, 10 and winCounter 6, row 6 rewards
    /// and 10 becomes the next target.
    /// </summary>
    private void CheckForCollectibleRewards()
    {
        var rewarded = false;
        foreach (var row in RewardsData.Instance.Rows)
        {
            var collectibles = row._collectibles;
            if (SharedData.savedSharedData.winCounter == collectibles)
            {
                var list = winItemEffect.GetComponent<GameObjectList>();
                list.GetGameObject("Key").SetActive(true);
                list.GetGameObject("Container").SetActive(false);
                winItemEffect.SetActive(true);
                camHandler.PlayerWinItemSequence(true);
                if (row._rewardKey != 0)
                {
                    SharedData.tabMenu.AddKeys(row._rewardKey);
                    if (SharedData.savedSharedData.firstKeyDate == 0L)
                        SharedData.savedSharedData.firstKeyDate = Tools.GetCurrentUnixTimestampSeconds();
                }
                rewarded = true;
            }
            else
            {
                if (SharedData.savedSharedData.winCounter >= collectibles)
                    continue;
                SharedData.savedSharedData.winCounterMax = collectibles;
                break;
            }
        }
        SharedData.gameplayMenu.RefreshUndoCount();
        // The progress notice appears only between rewards and only after a first key was ever
        // earned. For example, max 10 with counter 7 shows the plural form for 3 stars and a fill
        // ratio of 0.7, while 1 or fewer uses the singular form.
        if ((!rewarded && (SharedData.savedSharedData.firstKeyDate != 0L)))
        {
            var amount = SharedData.savedSharedData.winCounterMax - SharedData.savedSharedData.winCounter;
            string starsText;
            if (amount <= 1)
                starsText = string.Format(LocalizationManager.GetTermTranslation("dynamic/star"), amount);
            else
                starsText = string.Format(LocalizationManager.GetTermTranslation("dynamic/stars"), amount);
            var keyText = string.Format(LocalizationManager.GetTermTranslation("dynamic/key"), 1);
            var message = string.Format(LocalizationManager.GetTermTranslation("dynamic/Get X star for a key"), starsText, keyText);
            SharedData.gameplayMenu.ShowNotifications(NotificationType.Keys, message, SharedData.savedSharedData.winCounter / (float)SharedData.savedSharedData.winCounterMax, string.Empty, string.Empty, 0f);
        }
    }

    /// <summary>
    /// Plays the happy animation one second after the exit opens. The handle is kept so
    /// CheckIfLevelUnlocked can stop it.
    /// </summary>
    private IEnumerator CoroutineHappyDelay()
    {
        yield return new WaitForSeconds(1f);
        SharedData.player.HappyTime();
    }

    /// <summary>
    /// Breadth-first check of a push chain. Group -1 marks a loose block and returns its walkable
    /// flag with both lists cleared. For each dequeued group, every member must stay in bounds and
    /// pass CanMoveBlock. Another group's block on a target cell (receptors are skipped, since
    /// blocks slide over them) joins the queue, and a loose stopsBlocks block fails the push.
    /// Pushing A right into B leaves A and B in groupsClosed.
    /// </summary>
    public bool CanMoveBlocks(BlockData block, Vector2 vec, bool shake = false)
    {
        var canMove = true;
        var group = block.group;
        groupsOpen.Clear();
        groupsClosed.Clear();
        if (group == -1)
            return block.walkable;
        groupsOpen.Enqueue(group);
        while (groupsOpen.Count > 0)
        {
            var item = groupsOpen.Dequeue();
            groupsClosed.Add(item);
            for (var i = 0; i < SharedData.worldManager.level.blocks.Count; i++)
            {
                var currentBlock = SharedData.worldManager.level.blocks[i];
                if (currentBlock.group == item)
                {
                    var newPos = new Vector2(currentBlock.x + vec.x, currentBlock.y - vec.y);
                    if (((((newPos.x >= 0f) && (newPos.x <= (SharedData.worldManager.level.width - 1))) && ((newPos.y >= 0f) && (newPos.y <= (SharedData.worldManager.level.height - 1)))) && CanMoveBlock(currentBlock, vec)))
                    {
                        for (var j = 0; j < SharedData.worldManager.level.blocks.Count; j++)
                        {
                            var b = SharedData.worldManager.level.blocks[j];
                            // Only the first block found on the target cell is considered, because
                            // of the break below.
                            if (((b.group != item) && (b.x == newPos.x)) && ((b.y == newPos.y) && (b.type != (char)BlockType.RECEPTOR)))
                            {
                                if (b.group != -1)
                                {
                                    if (((!groupsClosed.Contains(b.group) && !groupsOpen.Contains(b.group))))
                                        groupsOpen.Enqueue(b.group);
                                }
                                else
                                {
                                    if (b.stopsBlocks)
                                        canMove = false;
                                }
                                break;
                            }
                        }
                    }
                    else
                    {
                        canMove = false;
                        break;
                    }
                }
                if (!canMove)
                    break;
            }
            if (!canMove)
                break;
        }
        return canMove;
    }

    /// <summary>
    /// Per-type direction rules: horizontal types refuse any vertical component, vertical types
    /// refuse any horizontal one, and each ALONE direction type accepts exactly one unit vector.
    /// stopsBlocks makes a block immovable whatever its type. Testing a receptor activator arms
    /// receptorMoving as a side effect.
    /// </summary>
    public bool CanMoveBlock(BlockData b, Vector2 vec)
    {
        var canMove = true;
        if (((b.type == (char)BlockType.HORIZONTAL) || (b.type == (char)BlockType.HORIZONTAL_ALL) || (b.type == (char)BlockType.HORIZONTAL_ALL_2) || (b.type == (char)BlockType.ALONE_HORIZONTAL)))
        {
            if (vec.y != 0f)
                return canMove = false;
        }
        if ((((b.type == (char)BlockType.VERTICAL) || (b.type == (char)BlockType.VERTICAL_ALL) || (b.type == (char)BlockType.VERTICAL_ALL_2)) || (b.type == (char)BlockType.ALONE_VERTICAL)))
        {
            if (vec.x != 0f)
                return canMove = false;
        }
        if ((b.type == (char)BlockType.ALONE_LEFT))
        {
            if (((vec.x != -1f) || (vec.y != 0f)))
                return canMove = false;
        }
        if ((b.type == (char)BlockType.ALONE_RIGHT))
        {
            if (((vec.x != 1f) || (vec.y != 0f)))
                return canMove = false;
        }
        if ((b.type == (char)BlockType.ALONE_UP))
        {
            if (((vec.x != 0f) || (vec.y != 1f)))
                return canMove = false;
        }
        if ((b.type == (char)BlockType.ALONE_DOWN))
        {
            if (((vec.x != 0f) || (vec.y != -1f)))
                return canMove = false;
        }
        if (b.stopsBlocks)
            canMove = false;
        else
        {
            if ((b.type == (char)BlockType.RECEPTOR_ACTIVATOR))
            {
                receptorMoving = true;
                canMove = true;
            }
        }
        return canMove;
    }

    /// <summary>
    /// The "blockShake" tween id keeps repeated bumps from stacking. Player tweens are completed
    /// first so the shake starts from a settled position.
    /// </summary>
    public void ShakeBlocks(BlockData block, Vector2 vec)
    {
        if (!DOTween.IsTweening("blockShake"))
        {
            DOTween.Complete("player", false);
            MasterAudio.PlaySoundAndForget("Bad_move", 1f, null, 0f, null);
            FindContactPoints(block, vec);
            SharedData.player.Shake(vec, shakeEffect);
        }
    }

    /// <summary>
    /// Mirrors the CanMoveBlocks walk but collects contact points instead of stopping. Each point
    /// is the block position minus half the push vector in grid sense, which is the face toward the
    /// pusher: a block at (5,2) pushed right gives (4.5,2). A touched block that cannot move by its
    /// own rule only nudges itself.
    /// </summary>
    public void FindContactPoints(BlockData block, Vector2 vec)
    {
        var group = block.group;
        groupsOpen.Clear();
        groupsClosed.Clear();
        GroupsContact.Clear();
        if (!CanMoveBlock(block, vec))
        {
            GroupsContact.Add(new Vector2(block.x - (vec.x / 2f), block.y + (vec.y / 2f)));
            block.gameObject.transform.DOMove(new Vector3(vec.x * 0.1f, 0f, vec.y * 0.1f), 0.15f, false).SetRelative(true).SetEase(shakeEffect)
                .SetId("blockShake");
        }
        else
        {
            groupsOpen.Enqueue(group);
            while (groupsOpen.Count > 0)
            {
                var item = groupsOpen.Dequeue();
                groupsClosed.Add(item);
                for (var i = 0; i < SharedData.worldManager.level.blocks.Count; i++)
                {
                    var currentBlock = SharedData.worldManager.level.blocks[i];
                    if (currentBlock.group == item)
                    {
                        var newPos = new Vector2(currentBlock.x + vec.x, currentBlock.y - vec.y);
                        if (((((newPos.x < 0f) || (newPos.x > (SharedData.worldManager.level.width - 1))) || (newPos.y < 0f)) || (newPos.y > (SharedData.worldManager.level.height - 1))))
                        {
                            GroupsContact.Add(new Vector2(currentBlock.x - (vec.x / 2f), currentBlock.y + (vec.y / 2f)));
                            // The break leaves this group's block loop at its first out-of-bounds
                            // member, so later members are neither shaken nor explored.
                            break;
                        }
                        if (!CanMoveBlock(currentBlock, vec))
                            GroupsContact.Add(new Vector2(currentBlock.x - (vec.x / 2f), currentBlock.y + (vec.y / 2f)));
                        currentBlock.Shake(vec, shakeEffect);
                        for (var j = 0; j < SharedData.worldManager.level.blocks.Count; j++)
                        {
                            var b = SharedData.worldManager.level.blocks[j];
                            if (((b.group != item) && (b.x == newPos.x)) && ((b.y == newPos.y) && (b.type != (char)BlockType.RECEPTOR)))
                            {
                                if ((b.group != -1))
                                {
                                    if (((!groupsClosed.Contains(b.group) && !groupsOpen.Contains(b.group))))
                                    {
                                        var inputDirFromVector = inputs.GetDirectionFromVector2(vec);
                                        // Neighbour groups that can move in this direction are
                                        // explored further. Those that cannot become contact
                                        // points.
                                        if (b.CanMove(inputDirFromVector))
                                            groupsOpen.Enqueue(b.group);
                                        else
                                            GroupsContact.Add(new Vector2(b.x - (vec.x / 2f), b.y + (vec.y / 2f)));
                                    }
                                }
                                else
                                {
                                    if (b.stopsBlocks)
                                        GroupsContact.Add(new Vector2(b.x - (vec.x / 2f), b.y + (vec.y / 2f)));
                                }
                            }
                        }
                    }
                }
            }
        }
        foreach (var item in GroupsContact)
        {
            var hit = Instantiate(hitBox, Vector3.zero, Quaternion.identity);
            hit.transform.SetParent(SharedData.worldManager.LevelObject.transform, false);
            // Points are nudged a hundredth of a cell along the push and placed at height 1.
            // Pushes with a horizontal component turn the marker 90 degrees.
            hit.transform.localPosition = SharedData.origin.ToLocal(item.x + (vec.x * 0.01f), item.y + (vec.y * 0.01f), 1f);
            hit.transform.Rotate(0f, ((vec.x != 0f) ? 90 : 0), 0f);
        }
    }

    /// <summary>
    /// Shifts every block of every group left in groupsClosed by the previous check, so it must
    /// directly follow a successful CanMoveBlocks. Each new position is written to the parallel
    /// blockIds/blockX/blockY save lists, appending a block the first time it moves, and the block
    /// is tweened linearly there.
    /// </summary>
    public void MoveBlock(BlockData block, Vector2 vec, float speed)
    {
        if ((block.group == -1))
            return;
        for (var i = 0; i < groupsClosed.Count; i++)
        {
            var item = groupsClosed[i];
            for (var j = 0; j < SharedData.worldManager.level.blocks.Count; j++)
            {
                var b = SharedData.worldManager.level.blocks[j];
                if ((b.group == item))
                {
                    b.x = b.x + (int)vec.x;
                    b.y = b.y - (int)vec.y;
                    if (SharedData.savedCurrentLevel != null)
                    {
                        var index = SharedData.savedCurrentLevel.blockIds.IndexOf(b.id);
                        if (index == -1)
                        {
                            index = SharedData.savedCurrentLevel.blockIds.Count;
                            SharedData.savedCurrentLevel.blockIds.Add(b.id);
                            SharedData.savedCurrentLevel.blockX.Add(b.x);
                            SharedData.savedCurrentLevel.blockY.Add(b.y);
                        }
                        else
                        {
                            SharedData.savedCurrentLevel.blockX[index] = b.x;
                            SharedData.savedCurrentLevel.blockY[index] = b.y;
                        }
                    }
                    b.gameObject.transform.DOLocalMove(SharedData.origin.ToLocal(b.x, b.y, 0f), speed, false).SetEase(Ease.Linear);
                }
            }
        }
    }

    /// <summary>
    /// Reverse of MoveBlock for a single recorded group. The caller passes the already negated
    /// direction, and the same save lists are updated.
    /// </summary>
    public void MoveBlockUndo(int blockGroup, Vector2 vec, float speed)
    {
        if ((blockGroup == -1))
            return;
        for (var i = 0; i < SharedData.worldManager.level.blocks.Count; i++)
        {
            var b = SharedData.worldManager.level.blocks[i];
            if ((b.group == blockGroup))
            {
                var targetPos = new Vector2(b.x + (int)vec.x, b.y - (int)vec.y);
                b.gameObject.transform.DOLocalMove(SharedData.origin.ToLocal(targetPos.x, targetPos.y, 0f), speed, false).SetEase(Ease.Linear);
                b.x = (int)targetPos.x;
                b.y = (int)targetPos.y;
                if (SharedData.savedCurrentLevel != null)
                {
                    var index = SharedData.savedCurrentLevel.blockIds.IndexOf(b.id);
                    if (index == -1)
                    {
                        index = SharedData.savedCurrentLevel.blockIds.Count;
                        SharedData.savedCurrentLevel.blockIds.Add(b.id);
                        SharedData.savedCurrentLevel.blockX.Add(b.x);
                        SharedData.savedCurrentLevel.blockY.Add(b.y);
                    }
                    else
                    {
                        SharedData.savedCurrentLevel.blockX[index] = b.x;
                        SharedData.savedCurrentLevel.blockY[index] = b.y;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Counts receptor activators sitting exactly on a receptor cell; each activator counts at most
    /// once. Visuals and sound change only when an activator's state flips. Receptor walls become
    /// walkable only when every receptor is covered: with 3 receptors and 2 covered they stay
    /// closed. Levels without receptors return at once.
    /// </summary>
    public void CheckForReceptors()
    {
        var activated = 0;
        var count = SharedData.worldManager.level.receptors.Count;
        if (count == 0)
            return;
        var index = 0;
        var blockCount = SharedData.worldManager.level.blocks.Count;
        while (index < blockCount)
        {
            var block = SharedData.worldManager.level.blocks[index];
            if ((block.type == (char)BlockType.RECEPTOR_ACTIVATOR))
            {
                var receptorActivated = false;
                var r = 0;
                while (r < count)
                {
                    var receptor = SharedData.worldManager.level.receptors[r];
                    if (((block.x == receptor.x) && (block.y == receptor.y)))
                    {
                        receptorActivated = true;
                        activated++;
                        break;
                    }
                    r++;
                }
                if (block.activated != receptorActivated)
                {
                    block.activated = receptorActivated;
                    if (receptorActivated)
                    {
                        block.gameObject.transform.GetChild(0).gameObject.SetActive(true);
                        block.gameObject.transform.GetChild(1).gameObject.SetActive(false);
                        MasterAudio.PlaySound3DAndForget("Orb_Place", block.gameObject.transform, false, 1f, null, 0f, null);
                        SharedData.inputs.Vibrate(Vibrate.Small, Directions.NONE, 1, 0.5f);
                    }
                    else
                    {
                        block.gameObject.transform.GetChild(0).gameObject.SetActive(false);
                        block.gameObject.transform.GetChild(1).gameObject.SetActive(true);
                    }
                }
            }
            index++;
        }
        // The completion cue needs an activator to have been tested since the last cue, full
        // coverage, and a count not below the last celebrated one. It is silent while loading.
        if ((receptorMoving && (activated == count)) && (activated >= activatedReceptors))
        {
            receptorMoving = false;
            activatedReceptors = activated;
            if (!SharedData.loading)
            {
                if ((!SharedData.isUndoing && !SharedData.inputs.lockControls))
                    SharedData.inputs.AddLock();
                SharedData.inputs.Vibrate(Vibrate.Strong, Directions.NONE, 1, 1.5f);
                MasterAudio.PlaySoundAndForget("Temple_Rise", 1f, null, 0f, null);
                SharedData.inputs.RemoveLock();
            }
        }
        var index2 = 0;
        var blockCount2 = SharedData.worldManager.level.blocks.Count;
        while (index2 < blockCount2)
        {
            var microBlock = SharedData.worldManager.level.blocks[index2];
            if (microBlock.type == (char)BlockType.RECEPTOR_WALL)
            {
                microBlock.walkable = activated == count;
                microBlock.gameObject.GetComponent<MicroBlockAnim>().Toggle(microBlock.walkable);
            }
            index2++;
        }
    }

    /// <summary>
    /// CRC32 of the board text with the player at the given cell. It is cached in currentHash and
    /// compared against the level's known blocked states.
    /// </summary>
    public uint GetLevelHash(Vector2 newPosition)
    {
        currentHash = Crc32.Compute(SharedData.worldManager.GetHashCodeText(newPosition));
        return currentHash;
    }

    /// <summary>
    /// Only Level-type zones are judged. Blocked detection runs when the level lists blocked states
    /// and the mode is not CollectMania. When loading, the saved flag is replayed instead of
    /// hashing. Exit reachability is then checked in every mode.
    /// </summary>
    public void CheckIfLevelUnlocked(Vector2 newPosition, bool loading = false)
    {
        if (SharedData.currentLevelType == LevelType.Level)
        {
            if ((SharedData.worldManager.blockedStates != null && SharedData.gameMode != GameMode.CollectMania))
            {
                if ((loading && SharedData.savedCurrentLevel != null))
                {
                    SharedData.player.SetBlockedState(SharedData.savedCurrentLevel.isBlocked, false);
                    SharedData.gameplayMenu.UndoButton.ToggleUndoPulse(SharedData.savedCurrentLevel.isBlocked);
                }
                else
                {
                    currentHash = GetLevelHash(newPosition);
                    var blocked = Array.IndexOf<uint>(SharedData.worldManager.blockedStates, currentHash) != -1;
                    // Without a hash match, a masked level is also blocked when any masked block
                    // sits on a wall cell of the mask. The index is x + y·width, so (3,2) on an
                    // 8-wide level reads cell 19.
                    if ((!blocked && SharedData.worldManager.level.hasMask))
                    {
                        foreach (var block in SharedData.worldManager.level.blocksWithMask)
                        {
                            var index = block.x + (block.y * SharedData.worldManager.level.width);
                            if ((index >= 0) && (index <= SharedData.worldManager.level.mask.Length) && SharedData.worldManager.level.mask[index] == (char)Elements.wall)
                            {
                                blocked = true;
                                break;
                            }
                        }
                    }
                    if ((blocked))
                    {
                        SharedData.savedCurrentLevel.isBlocked = true;
                        // Storing the history length lets the rewind lift the state once history
                        // drops below it. Blocked after 7 recorded moves gives 7, and one undo
                        // leaving 6 unblocks.
                        SharedData.savedCurrentLevel.blockedHistoryPos = history.Count;
                        SharedData.player.SetBlockedState(true, loading);
                        SharedData.gameplayMenu.UndoButton.ToggleUndoPulse(true);
                        if ((!loading))
                        {
                            if ((SharedData.savedCurrentLevel.blockedCount == 0))
                                SharedData.analytics.LogEvent("Blocked.1st", SharedData.worldManager.level.uid, float.NaN);
                            // Incremented on every live check that finds the board blocked, not
                            // only on entering that state.
                            SharedData.savedCurrentLevel.blockedCount++;
                            SharedData.analytics.LogEvent("Blocked", SharedData.worldManager.level.uid, float.NaN);
                        }
                    }
                }
                // Runs only on the transition into blocked. It advances the achievement (30
                // entries = 100%), plays the fail animation and raises the event. The stuck camera
                // runs for the first five entries outside the listed level IDs, and a
                // first-blocked tip appears for three entries below level 25.
                if ((SharedData.savedCurrentLevel.isBlocked && !prevBlocked))
                {
                    SharedData.analytics[AnalyticsData.PlayerBlockedState]++;
                    if ((SharedData.analytics[AnalyticsData.PlayerBlockedState] <= 30L))
                        SharedData.tabMenu.Achievement("ACHIEVEMENT_ID_BLOCKED", Mathf.Clamp((SharedData.analytics[AnalyticsData.PlayerBlockedState] / 30f) * 100f, 0f, 100f));
                    var levelID = 0;
                    var showSolution = false;
                    if ((!loading))
                    {
                        levelID = SharedData.worldManager.LevelID(SharedData.worldManager.level.uid);
                        if ((SharedData.savedSharedData.undoMax <= 0))
                            SharedData.tabMenu.FreeUndoLimit(false);
                        SharedData.player.Fail();
                        EventBlocked();
                        if ((((SharedData.analytics[AnalyticsData.PlayerBlockedState] <= 5L) && ((levelID != 8) && (levelID != 14))) && (((levelID != 17) && (levelID != 20)) && (levelID != 21))))
                        {
                            SharedData.gameplay.camHandler.PlayerStuckSequence(0.5f);
                            if ((SharedData.analytics[AnalyticsData.PlayerBlockedState] <= 3L && (levelID < 25)))
                                Tools.Delay(1.5f, delegate
                                {
                                    SharedData.tabMenu.ShowFirstBlockedState();
                                });
                        }
                        // The solution offer comes at the 3rd blocked count for levels up to 20,
                        // the 4th for 21–40 and the 5th beyond. Scheduling it resets blockedCount,
                        // so the count starts over.
                        if ((levelID <= 20 && SharedData.savedCurrentLevel.blockedCount == 3))
                            showSolution = true;
                        else
                        {
                            if (((((levelID > 20) && (levelID <= 40))) && (SharedData.savedCurrentLevel.blockedCount == 4)))
                                showSolution = true;
                            else
                            {
                                if ((levelID > 40 && SharedData.savedCurrentLevel.blockedCount == 5))
                                    showSolution = true;
                            }
                        }
                        if ((((showSolution && (!SharedData.solutionsActive)) && (SharedData.gameMode == GameMode.Adventure))))
                        {
                            Tools.Delay(1f, delegate
                            {
                                SharedData.tabMenu.ShowPopup(PopupName.SolutionEnable, string.Empty);
                            });
                            SharedData.savedCurrentLevel.blockedCount = 0;
                        }
                    }
                }
                prevBlocked = SharedData.savedCurrentLevel.isBlocked;
            }
            // The exit counts as reachable only while not blocked and with a valid path to the end
            // point. The first time, this plays the unlock cues, takes a screenshot and opens the
            // door; when loading, the door is just forced open. Later reachable checks cancel the
            // happy animation and raise the event with false.
            if ((!SharedData.savedCurrentLevel.isBlocked && inputs.IsValidPath(newPosition, SharedData.worldManager.level.endPoint)))
            {
                if ((!SharedData.levelUnlocked))
                {
                    if ((!loading))
                    {
                        coroutineHappyDelay = StartCoroutine(CoroutineHappyDelay());
                        EventLevelUnlocked(true);
                        MasterAudio.PlaySoundAndForget("Level_finish", 1f, null, 0f, null);
                        if ((SharedData.worldManager.level.receptors.Count != 0))
                            MasterAudio.PlaySoundAndForget("Level_reward", 1f, null, 0f, null);
                        SharedData.levelUnlocked = true;
                        SharedData.tabMenu.TakeScreenshot(1f);
                        SharedData.exitDoor.Open();
                    }
                    else
                        SharedData.exitDoor.ForceOpen();
                }
                else
                {
                    if ((coroutineHappyDelay != null))
                        StopCoroutine(coroutineHappyDelay);
                    SharedData.player.CancelHappyTime();
                    EventLevelUnlocked(false);
                }
            }
            else
            {
                if ((loading && (coroutineHappyDelay != null)))
                    StopCoroutine(coroutineHappyDelay);
                // Unreachable: the unlock flag is cleared and the door closed, so re-reaching the
                // exit replays the unlock cues.
                SharedData.levelUnlocked = false;
                SharedData.player.CancelHappyTime();
                SharedData.exitDoor.Closed();
            }
        }
    }

    /// <summary>
    /// Child 2 is the highlight glow, child 0 the base look and child 3 the direction arrow.
    /// Receptor activators only have their glow switched off. Destroyed objects are skipped through
    /// Unity's null comparison.
    /// </summary>
    public void UnLightTheSurroundings()
    {
        if ((highlight.Count > 0))
        {
            foreach (var item in highlight)
            {
                if (!(item.gameObject == null))
                {
                    var transform = item.gameObject.transform;
                    transform.GetChild(2).gameObject.Enabled(false);
                    if ((item.type != (char)BlockType.RECEPTOR_ACTIVATOR))
                    {
                        transform.GetChild(0).gameObject.Enabled(true);
                        transform.GetChild(3).gameObject.Enabled(false);
                    }
                }
            }
            highlight.Clear();
        }
    }

    public void HighlightTheSurroundings()
    {
        HighlightTheSurroundings(SharedData.player.position);
    }

    /// <summary>
    /// For each of the four neighbours holding a grouped block, runs the chain check in that
    /// direction and lights every block of every group that would move. The touched block (unless
    /// an activator) swaps its base for an arrow rotated to the push direction. This overwrites
    /// groupsClosed and can arm receptorMoving.
    /// </summary>
    public void HighlightTheSurroundings(Vector2 playerPos)
    {
        UnLightTheSurroundings();
        for (int i = 0; i < Dirs.Length; i++)
        {
            var x = (int)playerPos.x + (int)Dirs[i].x;
            var y = (int)playerPos.y - (int)Dirs[i].y;
            var tileWithPadding = SharedData.worldManager.getTileWithPadding(x, y);
            if ((tileWithPadding != null) && (tileWithPadding.group != -1))
            {
                var canMove = CanMoveBlocks(tileWithPadding, Dirs[i], false);
                if (canMove)
                {
                    var j = 0;
                    while (j < groupsClosed.Count)
                    {
                        var group = groupsClosed[j];
                        var k = 0;
                        while (k < SharedData.worldManager.level.blocks.Count)
                        {
                            var tile = SharedData.worldManager.level.blocks[k];
                            if ((tile.group == group) && (!(tile.gameObject == null)))
                            {
                                var blockData = tile;
                                blockData.gameObject.transform.GetChild(2).gameObject.Enabled(true);
                                if ((tile.x == x) && (tile.y == y) && (tile.type != (char)BlockType.RECEPTOR_ACTIVATOR))
                                {
                                    blockData.gameObject.transform.GetChild(0).gameObject.Enabled(false);
                                    blockData.gameObject.transform.GetChild(3).gameObject.Enabled(true);
                                    blockData.gameObject.transform.GetChild(3).localRotation = Quaternion.Euler(270f, SharedData.inputs.GetRotation(SharedData.inputs.GetDirectionFromVector2(Dirs[i])), 0f);
                                }
                                highlight.Add(blockData);
                            }
                            k++;
                        }
                        j++;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Returns true when the tile should stop further input, such as a level change or a
    /// closed-door popup. With firstLoad set, an action tile answers true without running. UI
    /// shortcut tiles open menus but return false, so play continues, while arrow and info tiles
    /// act and also return false.
    /// </summary>
    public bool CheckCurrentBlockAction(Vector2 pos, Vector2 signMove, Directions dir, bool firstLoad = false)
    {
        var tile = SharedData.worldManager.getTile(pos);
        if (tile != null)
        {
            if ((tile.type == (char)Elements.advanceWall))
                return false;
            // Two door tile codes. A non-zero saved state under uid + "d" + tagId means the door
            // is open and the tile is walked through. Otherwise the door, its id and key cost (by
            // tagId, or 1 when the level lists no costs) are handed to the popup.
            if (((tile.type == 61) || (tile.type == 8776)))
            {
                if (firstLoad)
                    return true;
                var doorId = SharedData.worldManager.level.uid + "d" + tile.tagId;
                long doorState;
                SharedData.savedSharedData.doors.TryGetValue(doorId, out doorState);
                if (doorState != 0L)
                    return false;
                SharedData.tabMenu.data["Door"] = tile;
                SharedData.tabMenu.data["DoorId"] = doorId;
                SharedData.tabMenu.data["DoorKey"] = SharedData.worldManager.level.doorKeyCosts.Count > 0 ? SharedData.worldManager.level.doorKeyCosts[tile.tagId] : 1;
                SharedData.tabMenu.ShowPopup((tile.type == 8776 && !SharedData.gameplay.isPremium()) ? PopupName.PremiumDoorAlert : PopupName.DoorAlert, string.Empty);
                return true;
            }
            if ((tile.type == (char)Elements.UI_Shortcut_extend))
            {
                if (firstLoad)
                    return true;
                if (isPremium())
                    SharedData.tabMenu.ShowMenu(TabName.Customize, false);
                else
                    SharedData.tabMenu.ShowExtendUndo();
            }
            else
            {
                if ((tile.type == (char)Elements.UI_Shortcut_skin))
                {
                    if (firstLoad)
                        return true;
                    SharedData.tabMenu.ShowMenu(TabName.Customize, false);
                }
                else
                {
                    if ((tile.type == (char)Elements.UI_Shortcut_amo))
                    {
                        if (firstLoad)
                            return true;
                        if (isPremium())
                            SharedData.tabMenu.ShowMenu(TabName.Stats, false);
                        else
                            SharedData.tabMenu.ShowMenu(TabName.Shop, false);
                    }
                    else
                    {
                        if ((tile.type == (char)Elements.nextLevel))
                        {
                            if (firstLoad)
                                return true;
                            SharedData.teleport = false;
                            // '¤' is the spawn-marker character that CoroutineLoadLevel falls back
                            // to when no link cell matches.
                            SetLevel(LevelType.NextLevel, '¤', dir, signMove, pos);
                            return true;
                        }
                        if ((tile.type == (char)Elements.exit))
                        {
                            if (firstLoad)
                                return true;
                            SharedData.teleport = false;
                            SetLevel(LevelType.Exit, '¤', dir, signMove, pos);
                            return true;
                        }
                        if ((tile.type == (char)Elements.levelSelector))
                        {
                            if (firstLoad)
                                return true;
                            SharedData.teleport = false;
                            SetLevel(LevelType.LevelSelector, '¤', dir, signMove, pos);
                            return true;
                        }
                        if ((SharedData.worldManager.level.HasLink(tile.type)))
                        {
                            if (firstLoad)
                                return true;
                            SharedData.teleport = false;
                            SetLevel(LevelType.Link, tile.type, dir, signMove, pos);
                            return true;
                        }
                        // Entering a level from a selector forces Adventure. Unfinished levels
                        // load directly, finished ones open their info instead.
                        if ((tile.type == (char)Elements.gotoLevel))
                        {
                            if (firstLoad)
                                return true;
                            SharedData.worldManager.level.nextLevel = SharedData.worldManager.level.GetLevelName(pos);
                            _SavedLevelData value;
                            SharedData.savedLevels.TryGetValue(SharedData.worldManager.level.nextLevel, out value);
                            SharedData.gameMode = GameMode.Adventure;
                            SharedData.teleport = false;
                            if (((value == null) || !value.finished))
                                SetLevel(LevelType.Level, '¤', dir, signMove, pos);
                            else
                                SharedData.tabMenu.ShowLevel(SharedData.worldManager.level.nextLevel);
                            return true;
                        }
                        // Walking onto an arrow in its own direction auto-paths to the grid edge
                        // that way. For UP the target is the player's current column at row 0.
                        if (((tile.type == (char)Elements.ArrowUp) && (dir == Directions.UP)) || ((tile.type == (char)Elements.ArrowDown) && (dir == Directions.DOWN)) || ((tile.type == (char)Elements.ArrowLeft) && (dir == Directions.LEFT)) || ((tile.type == (char)Elements.ArrowRight) && (dir == Directions.RIGHT)))
                        {
                            switch (dir)
                            {
                                case Directions.UP:
                                    inputs.PathFind(new Vector2(SharedData.player.position.x, 0f));
                                    break;
                                case Directions.RIGHT:
                                    inputs.PathFind(new Vector2(SharedData.worldManager.level.width, SharedData.player.position.y));
                                    break;
                                case Directions.DOWN:
                                    inputs.PathFind(new Vector2(SharedData.player.position.x, SharedData.worldManager.level.height));
                                    break;
                                case Directions.LEFT:
                                    inputs.PathFind(new Vector2(0f, SharedData.player.position.y));
                                    break;
                            }
                        }
                        else
                        {
                            // Stores the level name under "SelectedLevel", which
                            // CoroutineLoadLevel reads when loading a LevelType.Level.
                            if ((tile.type == (char)Elements.infoLevel))
                            {
                                var levelInfoName = SharedData.worldManager.level.GetLevelInfoName(pos);
                                SharedData.worldManager.levelDatas.GetRow(levelInfoName);
                                SharedData.tabMenu.data["SelectedLevel"] = levelInfoName;
                                return false;
                            }
                        }
                    }
                }
            }
        }
        return false;
    }

    /// <summary>
    /// Clears the per-attempt counters, the saved block positions and the undo list, and resets the
    /// countdown to the level's timeRequired. Saved block positions must go with the history, or a
    /// reload would restore pushes that no longer exist.
    /// </summary>
    public void ResetHistory()
    {
        if ((SharedData.savedCurrentLevel != null))
        {
            SharedData.savedCurrentLevel.moveCount = 0;
            SharedData.savedCurrentLevel.undoCount = 0;
            SharedData.savedCurrentLevel.blockMoveCount = 0;
            SharedData.savedCurrentLevel.gameModeTimer = SharedData.worldManager.level.timeRequired;
            SharedData.savedCurrentLevel.timer = 0f;
            SharedData.savedCurrentLevel.gameModeCollects.Clear();
            SharedData.savedCurrentLevel.blockIds.Clear();
            SharedData.savedCurrentLevel.blockX.Clear();
            SharedData.savedCurrentLevel.blockY.Clear();
            SharedData.savedCurrentLevel.undos.Clear();
        }
        history.Clear();
    }

    /// <summary>
    /// Stores the door state. Only an open value of 1 is counted, under DLC, else hacking, else
    /// key.
    /// </summary>
    public void OpenDoor(string DoorId, int open = 1, bool isHacking = false, bool isDLC = false)
    {
        SharedData.savedSharedData.doors[DoorId] = open;
        if ((open == 1))
        {
            if (isDLC)
            {
                SharedData.analytics[AnalyticsData.DoorOpenedWithDLC]++;
            }
            else
            {
                if (isHacking)
                {
                    SharedData.analytics[AnalyticsData.DoorOpenedAfterHacking]++;
                }
                else
                {
                    SharedData.analytics[AnalyticsData.DoorOpenedWithAKey]++;
                }
            }
        }
    }

    public void AnimOpenDoor(BlockData b, bool playsequence = true, bool isHacking = false, bool isDLC = false)
    {
        OpenDoor(SharedData.worldManager.level.uid + "d" + b.tagId, 1, isHacking, isDLC);
        // The first-door achievement fires when key and hacking openings sum to exactly 1, so DLC
        // openings do not count toward it.
        if ((SharedData.analytics[AnalyticsData.DoorOpenedWithAKey] + SharedData.analytics[AnalyticsData.DoorOpenedAfterHacking]) == 1L)
            SharedData.tabMenu.Achievement("ACHIEVEMENT_ID_FIRST_DOOR", 100f);
        if ((b != null))
        {
            // The camera sequence path locks input, and both paths schedule a lock removal three
            // seconds later.
            if (playsequence)
            {
                camHandler.PlayerOpenDoorSequence(b.gameObject);
                SharedData.inputs.AddLock();
            }
            else
            {
                b.gameObject.GetComponent<Animator>().SetTrigger("Open");
                MasterAudio.PlaySound3DAndForget("Gate_Open", b.gameObject.transform, false, 1f, null, 0f, null);
            }
            Tools.Delay(3f, delegate
            {
                SharedData.inputs.RemoveLock();
            });
        }
    }

    /// <summary>
    /// Books a step. Pushes raise the block-move counters and, while a solution guide runs, compare
    /// cell and direction with the current step: a match advances the marker, a miss hides it. The
    /// move counter always rises, but history is written only after freshStart is cleared.
    /// </summary>
    public void Moved(Vector2 newpos, Directions dir, List<int> groupsMoved)
    {
        if ((groupsMoved != null) && (groupsMoved.Count != 0))
        {
            SharedData.savedSharedData.totalBlockMoves++;
            SharedData.savedCurrentLevel.blockMoveCount++;
            if ((SharedData.solutionsActive && (SharedData.solutionsCurrentStep != -1)))
            {
                var stepToSolutions = SharedData.worldManager.data.GetSolutions(SharedData.solutionsCurrentStep);
                if ((((newpos.x == stepToSolutions.X) && (newpos.y == stepToSolutions.Y)) && ((byte)dir == stepToSolutions.Dir)))
                {
                    SharedData.solutionsCurrentStep++;
                    SharedData.solutionsLastCorrectStep = SharedData.solutionsCurrentStep;
                    ShowSolutionStep(SharedData.solutionsCurrentStep);
                }
                else
                    ShowSolutionStep(-1);
            }
        }
        SharedData.savedCurrentLevel.moveCount++;
        if (!SharedData.savedCurrentLevel.freshStart)
        {
            // ToArray snapshots groupsClosed, which the next push check reuses.
            var groupsMovedArray = (groupsMoved != null) ? groupsMoved.ToArray() : emptyIntArray;
            var moveHistory = new MoveHistory(newpos, dir, groupsMovedArray);
            history.AddLast(moveHistory);
            if ((SharedData.savedCurrentLevel != null))
                SharedData.savedCurrentLevel.undos.Add(moveHistory);
        }
    }

    /// <summary>
    /// Shows the marker for step i when the guide is on and i is in range. On first appearance it
    /// jumps to the cell and clears its trail so it does not streak from an old spot. It then turns
    /// to the step direction plus 180 and scales up from a flat shape. Any other i plays the wrong
    /// sound, unless i equals the solution length (guide completed), and shrinks the marker away.
    /// </summary>
    public void ShowSolutionStep(int i)
    {
        if ((((SharedData.solutionsActive && (SharedData.solutionsCurrentStep != -1)) && (i >= 0)) && (i < SharedData.worldManager.data.SolutionsLength)))
        {
            var solutions = SharedData.worldManager.data.GetSolutions(i);
            if (!solutionStepObject.activeSelf)
            {
                solutionStepObject.SetActive(true);
                solutionStepObject.transform.position = SharedData.origin.ToWorld(solutions.X, solutions.Y, 0f);
                solutionStepObject.GetComponentInChildren<Trail>().ClearSystem(true);
            }
            solutionStepObject.transform.DOMove(SharedData.origin.ToWorld(solutions.X, solutions.Y, 0f), 0.5f, false).SetEase(Ease.InOutQuad);
            solutionStepObject.transform.DORotate(new Vector3(0f, SharedData.inputs.GetRotation((Directions)solutions.Dir) + 180, 0f), 0.5f, RotateMode.Fast);
            solutionStepObject.transform.localScale = Vector3.up;
            solutionStepObject.transform.DOScale(Vector3.one, 1f).SetEase(Ease.OutBack);
            MasterAudio.PlaySoundAndForget("Soluce_Good", 1f, null, 0f, null);
        }
        else
        {
            if ((((SharedData.worldManager.data != null) && SharedData.solutionsActive) && (i != SharedData.worldManager.data.SolutionsLength)))
                MasterAudio.PlaySoundAndForget("Soluce_Bad", 1f, null, 0f, null);
            solutionStepObject.transform.DOScale(Vector3.up, 0.3f).SetEase(Ease.InBack).OnComplete(delegate
            {
                solutionStepObject.SetActive(false);
            });
        }
    }

    /// <summary>
    /// The rewind coroutine reads stopUndo before each step, so a step already started still
    /// completes.
    /// </summary>
    public void StopUndoMove()
    {
        if (SharedData.isUndoing)
            SharedData.stopUndo = true;
    }

    /// <summary>
    /// Starts a rewind. A reset-mode button restarts the level first. The rewind itself needs input
    /// enabled, a non-fresh level, no rewind or effect tween running, a Level zone, a non-zero
    /// undoMax and a still player. It ramps the rewind screen effect from 0 to 0.5 over 0.2 s.
    /// </summary>
    public void UndoMove()
    {
        if (SharedData.gameplayMenu.UndoButton.isReset)
        {
            SharedData.tabMenu.RestartLevel();
            SharedData.gameplayMenu.UndoButton.isReset = false;
        }
        if ((SharedData.isEnabled && !SharedData.savedCurrentLevel.freshStart) && ((!SharedData.isUndoing && !DOTween.IsTweening("undoFx"))))
        {
            if ((SharedData.currentLevelType != LevelType.Level))
                return;
            if ((SharedData.savedSharedData.undoMax == 0))
                return;
            if ((SharedData.isEnabled && !SharedData.player.isMoving))
            {
                SharedData.gameplayMenu.UndoButton.Arm();
                var seq = DOTween.Sequence().SetId("undoFx");
                seq.Append(DOVirtual.Float(0f, 0.5f, 0.2f, delegate (float x)
                {
                    camHandler.rewind.rampOffset = x;
                    camHandler.rewind.fade = x * 0.5f;
                }).OnStart(delegate
                {
                    camHandler.rewind.enabled = true;
                }));
                // Under these undo or bits conditions, 5 is added to the obscured "Mint" pref
                // after a random 1–5 s delay. Above 20, MintFactory is called.
                if (((((SharedData.savedSharedData.undoCount > 30) || (SharedData.savedSharedData.undoMax > 30)) || ((SharedData.analytics[AnalyticsData.VirtualGoodsBought] == 0L) && (SharedData.savedSharedData.bitsCount > 50000)))))
                    Tools.Delay(UnityEngine.Random.Range(1f, 5f), delegate
                    {
                        var mint = ObscuredPrefs.GetInt("Mint") + 5;
                        ObscuredPrefs.SetInt("Mint", mint);
                    });
                if ((ObscuredPrefs.GetInt("Mint") > 20))
                    SharedData.tabMenu.MintFactory();
                // No undo is possible with no moves, or with a limited balance at zero after a
                // fresh move. The balance is shown as 0, the reload offer opens and the effect
                // fades out. With no new move since the last rewind, the rewind still proceeds and
                // is not charged again.
                if (((SharedData.savedCurrentLevel.moveCount == 0) || (!SharedData.gameplay.isTimeCoinsInfinit() && (SharedData.savedSharedData.undoCount <= 0) && SharedData.lastUndoHasMoved)))
                {
                    SharedData.savedSharedData.undoCount = 0;
                    SharedData.gameplayMenu.RefreshUndoCount();
                    SharedData.tabMenu.ShowReloadUndo();
                    seq.Append(DOVirtual.Float(0.5f, 0f, 0.1f, delegate (float x)
                    {
                        camHandler.rewind.rampOffset = x;
                        camHandler.rewind.fade = x * 0.5f;
                    }).OnComplete(delegate
                    {
                        camHandler.rewind.enabled = false;
                    }));
                    MasterAudio.PlaySoundAndForget("Rewind_Stop", 1f, null, 0f, null);
                }
                else
                {
                    // Disables input and marks the player moving for the whole rewind. Music
                    // pauses under a looping sound until UndoLoopComplete restores it.
                    UnLightTheSurroundings();
                    SharedData.isUndoing = true;
                    SharedData.stopUndo = false;
                    SharedData.isEnabled = false;
                    SharedData.player.undoAnimation = true;
                    SharedData.player.isMoving = true;
                    MasterAudio.PlaySoundAndForget("Rewind_Start", 1f, null, 0f, null);
                    MasterAudio.PausePlaylist();
                    undoLoopSound = MasterAudio.PlaySound("Rewind_Loop", 1f, null, 0f, null, false, false);
                    DOTween.Sequence().SetId("undo");
                    StartCoroutine(CoroutineUndoLoop());
                    EventRewind();
                }
            }
        }
    }

    /// <summary>
    /// Replays history from the newest entry: waits a frame, drops the matching saved undo, moves
    /// the player back and pushes recorded groups back along the negated direction, then waits 0.1
    /// s for a step or 0.3 s for a push. It runs until history is empty or a stop is requested, and
    /// one rewind is charged once however many steps it undoes.
    /// </summary>
    public IEnumerator CoroutineUndoLoop()
    {
        var moveTime = 0.1f;
        var moveTimePush = 0.3f;
        var node = history.Last;
        var undoNum = 0;
        SharedData.undoInternalCounter = 0;
        MoveHistory lastMove;
        var isPushing = false;
        var dirV = new Vector2();
        var stepTime = 0f;
        while (node != null)
        {
            lastMove = node.Value;
            isPushing = (lastMove.blocks.Length != 0);
            // Inverse of the recorded direction. A push recorded with Dirs entry (1,0) moves its
            // groups by (-1,0).
            dirV = -Dirs[(int)lastMove.dir];
            stepTime = isPushing ? moveTimePush : moveTime;
            if (SharedData.stopUndo)
            {
                UndoLoopComplete();
                yield break;
            }
            yield return null;
            SharedData.savedCurrentLevel.undos.RemoveAt(SharedData.savedCurrentLevel.undos.Count - 1);
            SharedData.player.MoveToUndo(lastMove.pos, stepTime, lastMove.dir, isPushing);
            SharedData.savedCurrentLevel.moveCount--;
            if (isPushing)
            {
                var i = 0;
                while (i < lastMove.blocks.Length)
                {
                    MoveBlockUndo(lastMove.blocks[i], dirV, stepTime);
                    i++;
                }
                SharedData.savedSharedData.totalBlockMoves--;
                SharedData.savedCurrentLevel.blockMoveCount--;
                CheckForReceptors();

            }
            // Previous must be read before RemoveLast, since a removed node no longer links to the
            // list.
            node = node.Previous;
            history.RemoveLast();
            SharedData.undoInternalCounter++;
            undoNum++;
            if (SharedData.savedCurrentLevel.isBlocked)
            {
                if (SharedData.savedCurrentLevel.blockedHistoryPos != -1)
                {
                    // Once history is shorter than the recorded blocked position, the move that
                    // caused the block has been undone, so the blocked state and its hints are
                    // lifted.
                    if (history.Count < SharedData.savedCurrentLevel.blockedHistoryPos)
                    {
                        SharedData.savedCurrentLevel.isBlocked = false;
                        SharedData.savedCurrentLevel.blockedHistoryPos = -1;
                        SharedData.player.SetBlockedState(false, false);
                        SharedData.gameplayMenu.UndoButton.ToggleUndoPulse(false);
                        SharedData.tabMenu.UndoHelp.Enabled(false);
                    }
                }
            }
            yield return new WaitForSeconds(stepTime);
        }
        UndoLoopComplete();
        yield return null;
    }

    /// <summary>
    /// Fades the rewind effect out and gives input back only when that fade completes. A rewind
    /// that moved at least one step after a real move costs one undo unless undos are infinite,
    /// with usage achievement progress at one percent per use up to 100. Reaching zero preloads an
    /// ad.
    /// </summary>
    public void UndoLoopComplete()
    {
        decreaseTimeCoins = false;
        DOTween.Kill("undoFx");
        MasterAudio.ResumePlaylist();
        MasterAudio.PlaySoundAndForget("Rewind_Stop", 1f, null, 0f, null);
        DOVirtual.Float(0.5f, 0f, 0.1f, delegate (float x)
        {
            camHandler.rewind.rampOffset = x;
            camHandler.rewind.fade = x * 0.5f;
        }).OnComplete(delegate
        {
            camHandler.rewind.enabled = false;
            inputs.StopMove();
            SharedData.isUndoing = false;
            SharedData.player.isMoving = false;
            SharedData.isEnabled = true;
        }).SetTarget("undoFx");
        if ((((SharedData.undoInternalCounter != 0) && ((SharedData.savedSharedData.undoCount > 0)) && (SharedData.lastUndoHasMoved))))
        {
            if (!SharedData.gameplay.isTimeCoinsInfinit())
            {
                tmpUndoCount = SharedData.savedSharedData.undoCount;
                SharedData.savedSharedData.undoCount--;
                decreaseTimeCoins = true;
            }
            SharedData.savedCurrentLevel.undoCount++;
            SharedData.savedSharedData.totalUndos++;
            SharedData.analytics.LogEvent("Undo", "Use", SharedData.savedCurrentLevel.undoCount);
            SharedData.analytics[AnalyticsData.UseUndo]++;
            if ((SharedData.analytics[AnalyticsData.UseUndo] <= 100L))
                SharedData.tabMenu.Achievement("ACHIEVEMENT_ID_UNDO", Mathf.Clamp(SharedData.analytics[AnalyticsData.UseUndo], 0f, 100f));
            if ((SharedData.savedSharedData.undoCount == 0))
                SharedData.adsHandler.MakeSureAdIsThere();
        }
        SharedData.lastUndoHasMoved = false;
        SharedData.player.undoAnimation = false;
        SharedData.gameplayMenu.RefreshUndoCount();
        // Re-runs the landing tile and unlock checks for the restored cell. Passing
        // Directions.NONE keeps SetLevel from firing a level change here.
        CheckCurrentBlockAction(SharedData.player.position, Vector2.zero, Directions.NONE, false);
        CheckIfLevelUnlocked(SharedData.player.position, false);
        // If the rewind undid pushes past the guide, the marker steps back to match. At step 5
        // with 3 pushes left it returns to step 3.
        if ((SharedData.solutionsActive && (SharedData.solutionsCurrentStep != -1)) && (SharedData.savedCurrentLevel.blockMoveCount <= SharedData.solutionsCurrentStep))
        {
            SharedData.solutionsCurrentStep = SharedData.savedCurrentLevel.blockMoveCount;
            ShowSolutionStep(SharedData.solutionsCurrentStep);
        }
        if (((undoLoopSound != null) && undoLoopSound.ActingVariation.IsPlaying))
            undoLoopSound.ActingVariation.Stop(false);
    }

    /// <summary>
    /// Ignores calls without a direction, so checks made with Directions.NONE never load a level.
    /// </summary>
    public void SetLevel(LevelType type, char link, Directions dir, Vector2 signMove, Vector2 newPosition)
    {
        if (dir == Directions.NONE)
            return;
        StartCoroutine(CoroutineLoadLevel(type, link, dir, signMove, newPosition));
    }

    /// <summary>
    /// Changes zone over several frames. It locks input and clears the board UI, resolves the
    /// target level and type, records completion when leaving through an Exit, rebuilds the saved
    /// current level, optionally routes through a corner level, and tweens the player in. Input
    /// returns only in the final tween callback.
    /// </summary>
    private IEnumerator CoroutineLoadLevel(LevelType type, char link, Directions dir, Vector2 signMove, Vector2 newPosition)
    {
        var displayPopup = false;
        SharedData.gameplayMenu.HideShareButton();
        SharedData.loading = true;
        SharedData.isEnabled = false;
        DOTween.Complete("player", true);
        UnLightTheSurroundings();
        inputs.StopMove();
        SharedData.gameplayMenu.UndoButton.Hide();
        gameMenu.Hide();
        activatedReceptors = 0;
        SharedData.solutionsActive = false;
        ShowSolutionStep(-1);
        SharedData.savedCurrentLevel.isBlocked = false;
        SharedData.savedCurrentLevel.blockedHistoryPos = -1;
        SharedData.gameplayMenu.UndoButton.ToggleUndoPulse(false);
        SharedData.player.Reset(dir);
        if ((SharedData.worldManager.level.type == LevelType.Level) && (type == LevelType.Exit))
        {
            SharedData.gameplayMenu.RefreshEndLevelStats();
            SharedData.levelUnlocked = false;
        }
        // A teleport into a Level unloads the current zone and always enters moving right.
        if ((SharedData.teleport && (type == LevelType.Level)))
        {
            dir = Directions.RIGHT;
            signMove = Vector2.right;
            SharedData.worldManager.UnloadLevel();
        }
        var absolutePosition = SharedData.origin.FromRelativeToAbsolute(newPosition);
        var linkTo = SharedData.worldManager.level.nextLevel;
        Level newLevel = null;
        var lockCorner = false;
        var hasFinished = type == LevelType.Exit;
        if ((SharedData.worldManager.level.type == LevelType.Level))
            SharedData.savedCurrentLevel.lastLevel = SharedData.worldManager.level.uid;
        if ((SharedData.worldManager.level.type != LevelType.Corner))
            SharedData.lastZoneLoaded = SharedData.worldManager.level.uid;
        // When we exit a zone, we set the type...
        if (type == LevelType.Exit)
        {
            // Exits from the first five levels continue straight to the next level. LID5's exit
            // returns to the level selector and records LID0 as the last level.
            if ((((SharedData.worldManager.level.uid == "LID0") || (SharedData.worldManager.level.uid == "LID1")) || ((SharedData.worldManager.level.uid == "LID2") || (SharedData.worldManager.level.uid == "LID3"))) || (SharedData.worldManager.level.uid == "LID4"))
            {
                type = LevelType.NextLevel;
                SharedData.savedCurrentLevel.lastLevel = "LID0";
            }
            else
            {
                if ((SharedData.worldManager.level.uid == "LID5"))
                {
                    SharedData.savedCurrentLevel.lastLevel = "LID0";
                    SharedData.lastZoneLoaded = "LID0";
                    type = LevelType.LevelSelector;
                }
            }
        }
        // Now type check
        if ((type == LevelType.Level))
            linkTo = SharedData.tabMenu.data["SelectedLevel"] as string;
        else
        {
            if (type == LevelType.LevelSelector)
            {
                linkTo = SharedData.worldManager.GetLevelSelectorName();
                SharedData.gameMode = GameMode.Adventure;
            }
            else
            {
                if (type == LevelType.NextLevel)
                    type = SharedData.worldManager.GetLevelType(linkTo);
                else
                {
                    if (((type == LevelType.Link) && (SharedData.worldManager.level.GetLink(link) != null)))
                    {
                        linkTo = SharedData.worldManager.level.GetLink(link).linkTo;
                        type = SharedData.worldManager.GetLevelType(linkTo);
                    }
                    else
                    {
                        if (type == LevelType.Corner)
                        {
                            linkTo = SharedData.worldManager.level.nextLevel;
                            type = SharedData.worldManager.GetLevelType(linkTo);
                            lockCorner = true;
                        }
                    }
                }
            }
        }
        yield return null;
        if ((type == LevelType.Level))
            newLevel = SharedData.worldManager.LoadLevel(linkTo, false, string.Empty);
        else
        {
            if (type == LevelType.Exit)
                newLevel = SharedData.worldManager.LoadExit();
            else
            {
                if (type == LevelType.LevelSelector)
                    newLevel = SharedData.worldManager.LoadLevelSelector(linkTo);
            }
        }
        // Now lets get the new cooordinates
        var coords = new Vector2(-1f, -1f);
        // Entering the selector from another zone, or from a corner, places the player at the link
        // of the level just left (the next or last level after an Exit or corner). It then falls
        // back to the link character, the previous zone's link and finally the '¤' marker. (-1,-1)
        // means not found.
        if (((((type == LevelType.LevelSelector) && (SharedData.worldManager.level.type != LevelType.LevelSelector)) || ((newLevel.type == LevelType.LevelSelector) && (SharedData.worldManager.level.type == LevelType.Corner)))))
        {
            var levelType = SharedData.worldManager.GetLevelType(SharedData.lastZoneLoaded);
            if (((levelType == LevelType.Exit) || (levelType == LevelType.Corner)))
                coords = newLevel.GetLevelLinkPos((SharedData.savedCurrentLevel.nextLevel != string.Empty) ? SharedData.savedCurrentLevel.nextLevel : SharedData.savedCurrentLevel.lastLevel);
            else
                coords = newLevel.GetLevelLinkPos(SharedData.lastZoneLoaded);
            if ((coords == new Vector2(-1f, -1f)))
                coords = newLevel.GetCharCoords(link);
            if ((coords == new Vector2(-1f, -1f)))
                coords = newLevel.GetCharCoords(SharedData.worldManager.level.link);
            if ((coords == new Vector2(-1f, -1f)))
                coords = newLevel.GetCharCoords('¤');
        }
        else
        {
            coords = newLevel.GetCharCoords(link);
            if ((coords == new Vector2(-1f, -1f)))
                coords = newLevel.GetCharCoords('¤');
        }
        // Completion bookkeeping and save records are skipped when either side of the move is a
        // corner level.
        if (type != LevelType.Corner && SharedData.worldManager.level.type != LevelType.Corner)
        {
            yield return null;
            SharedData.savedLevelData.lastPlayedDate = Tools.GetCurrentUnixTimestampSeconds();
            var levelState = 0u;
            if ((hasFinished))
            {
                if ((SharedData.savedLevelData.finishDate == 0L))
                    SharedData.savedLevelData.finishDate = SharedData.savedLevelData.lastPlayedDate;
                SharedData.savedLevelData.finished = true;
                levelState = 0u;
                SharedData.savedSharedData.levels_states.TryGetValue(SharedData.savedLevelData.uid, out levelState);
                // First completion only: level achievements, Adventure counter milestones (15, 35,
                // 80, 130, 250) and the first-time flag. Each game mode has its own first-time
                // block guarded by its LevelState bit.
                if ((levelState & (uint)LevelState.Finished) != (uint)LevelState.Finished)
                {
                    if ((SharedData.savedLevelData.uid == "LID1"))
                        SharedData.tabMenu.Achievement("ACHIEVEMENT_ID_LEVEL_1", 100f);
                    if ((SharedData.savedLevelData.uid == "LID5"))
                        SharedData.tabMenu.Achievement("ACHIEVEMENT_ID_LEVEL_5", 100f);
                    if ((SharedData.savedLevelData.uid == "LID30"))
                        SharedData.tabMenu.Achievement("ACHIEVEMENT_ID_LEVEL_30", 100f);
                    SharedData.analytics[AnalyticsData.LevelsAdventurePlayed]++;
                    var levelsAdventurePlayed = SharedData.analytics[AnalyticsData.LevelsAdventurePlayed];
                    if (levelsAdventurePlayed <= 15f)
                        SharedData.tabMenu.Achievement("ACHIEVEMENT_ID_ADVENTURE_15", Mathf.Clamp((levelsAdventurePlayed / 15f) * 100f, 0f, 100f));
                    else
                    {
                        if (levelsAdventurePlayed <= 35f)
                            SharedData.tabMenu.Achievement("ACHIEVEMENT_ID_ADVENTURE_35", Mathf.Clamp((levelsAdventurePlayed / 35f) * 100f, 0f, 100f));
                        else if (levelsAdventurePlayed <= 80f)
                            SharedData.tabMenu.Achievement("ACHIEVEMENT_ID_ADVENTURE_80", Mathf.Clamp((levelsAdventurePlayed / 80f) * 100f, 0f, 100f));
                        else
                        {
                            if (levelsAdventurePlayed <= 130f)
                                SharedData.tabMenu.Achievement("ACHIEVEMENT_ID_ADVENTURE_130", Mathf.Clamp((levelsAdventurePlayed / 130f) * 100f, 0f, 100f));
                            else
                            {
                                if (levelsAdventurePlayed <= 250f)
                                    SharedData.tabMenu.Achievement("ACHIEVEMENT_ID_ADVENTURE_250", Mathf.Clamp((levelsAdventurePlayed / 250f) * 100f, 0f, 100f));
                            }
                        }
                    }
                    SharedData.finishedLastLevelFirstTime = true;
                }
                if ((SharedData.finished_perfect && ((levelState & (uint)LevelState.FinishedPerfect) != (uint)LevelState.FinishedPerfect)))
                {
                    SharedData.analytics[AnalyticsData.LevelsPerfectPlayed]++;
                    var levelsPerfectPlayed = SharedData.analytics[AnalyticsData.LevelsPerfectPlayed];
                    if (levelsPerfectPlayed <= 80f)
                        SharedData.tabMenu.Achievement("ACHIEVEMENT_ID_PERFECT_80", Mathf.Clamp((levelsPerfectPlayed / 80f) * 100f, 0f, 100f));
                    else
                    {
                        if (levelsPerfectPlayed <= 160f)
                            SharedData.tabMenu.Achievement("ACHIEVEMENT_ID_PERFECT_160", Mathf.Clamp((levelsPerfectPlayed / 160f) * 100f, 0f, 100f));
                    }
                    SharedData.analytics[AnalyticsData.GameModesCompleted]++;
                    SharedData.finishedLastLevelFirstTime = true;
                }
                if ((SharedData.finished_collect && ((levelState & (uint)LevelState.FinishedCollect) != (uint)LevelState.FinishedCollect)))
                {
                    SharedData.analytics[AnalyticsData.LevelsCollectPlayed]++;
                    var levelsCollectPlayed = SharedData.analytics[AnalyticsData.LevelsCollectPlayed];
                    if (levelsCollectPlayed <= 20f)
                        SharedData.tabMenu.Achievement("ACHIEVEMENT_ID_COLLECT_20", Mathf.Clamp((levelsCollectPlayed / 20f) * 100f, 0f, 100f));
                    else
                    {
                        if (levelsCollectPlayed <= 40f)
                            SharedData.tabMenu.Achievement("ACHIEVEMENT_ID_COLLECT_40", Mathf.Clamp((levelsCollectPlayed / 40f) * 100f, 0f, 100f));
                    }
                    SharedData.analytics[AnalyticsData.GameModesCompleted]++;
                    SharedData.finishedLastLevelFirstTime = true;
                }
                if ((SharedData.finished_time && ((levelState & (uint)LevelState.FinishedTime) != (uint)LevelState.FinishedTime)))
                {
                    SharedData.analytics[AnalyticsData.LevelsTimePlayed]++;
                    var levelsTimePlayed = SharedData.analytics[AnalyticsData.LevelsTimePlayed];
                    if (levelsTimePlayed <= 30f)
                        SharedData.tabMenu.Achievement("ACHIEVEMENT_ID_TIME_30", Mathf.Clamp((levelsTimePlayed / 30f) * 100f, 0f, 100f));
                    else
                    {
                        if (levelsTimePlayed <= 80f)
                            SharedData.tabMenu.Achievement("ACHIEVEMENT_ID_TIME_80", Mathf.Clamp((levelsTimePlayed / 80f) * 100f, 0f, 100f));
                    }
                    SharedData.analytics[AnalyticsData.GameModesCompleted]++;
                    SharedData.finishedLastLevelFirstTime = true;
                }
                // Reports totalMoves/1000 as a percent, so 25,000 moves gives 25 and 100,000
                // completes it.
                if ((SharedData.savedSharedData.totalMoves <= 100000))
                    SharedData.tabMenu.Achievement("ACHIEVEMENT_ID_MOVES", Mathf.Clamp(SharedData.savedSharedData.totalMoves / 1000f, 0f, 100f));
                levelState |= (uint)LevelState.Finished;
                if ((SharedData.finished_perfect))
                    levelState |= (uint)LevelState.FinishedPerfect;
                if ((SharedData.finished_collect))
                    levelState |= (uint)LevelState.FinishedCollect;
                if ((SharedData.finished_time))
                    levelState |= (uint)LevelState.FinishedTime;
                SharedData.savedSharedData.levels_states[SharedData.savedLevelData.uid] = levelState;
                // fastestTime is kept as the minimum over runs.
                if ((SharedData.savedLevelData.fastestTime > SharedData.savedCurrentLevel.timer))
                    SharedData.savedLevelData.fastestTime = SharedData.savedCurrentLevel.timer;
                SharedData.savedLevelData.moveCount = SharedData.savedCurrentLevel.moveCount;
                SharedData.savedLevelData.blockMoveCount = SharedData.savedCurrentLevel.blockMoveCount;
                SharedData.savedLevelData.blockedCount = SharedData.savedCurrentLevel.blockedCount;
                SharedData.savedLevelData.resetCount = SharedData.savedCurrentLevel.resetCount;
                SharedData.savedLevelData.undoCount = SharedData.savedCurrentLevel.undoCount;
                MasterAudio.PlaySoundAndForget("Level_win", 1f, null, 0f, null);
                var levelID = SharedData.worldManager.LevelID(SharedData.savedLevelData.uid);
                // At most one reward popup is scheduled five seconds after the win, chosen by
                // level ID. displayPopup then keeps the Exit prompts below from stacking on it.
                if (((levelID == 10) && (SharedData.savedSharedData.undoMax <= 3)))
                {
                    Tools.Delay(5f, delegate
                    {
                        SharedData.tabMenu.FreeUndoLimit(true);
                    });
                    displayPopup = true;
                }
                else
                {
                    if (((((levelID > 15) && (levelID < 20)) && (SharedData.savedSharedData.undoMax <= 3)) && ((SharedData.analytics[AnalyticsData.UndoReloadByBits] + SharedData.analytics[AnalyticsData.UndoReloadByAds]) >= 0L)))
                    {
                        Tools.Delay(5f, delegate
                        {
                            SharedData.tabMenu.FreeUndoLimit(true);
                        });
                        displayPopup = true;
                    }
                    else
                    {
                        if (((levelID == 20) && (SharedData.analytics[AnalyticsData.FreeSkinGained] == 0L)))
                        {
                            Tools.Delay(5f, delegate
                            {
                                SharedData.tabMenu.GetFreeSkin();
                            });
                            displayPopup = true;
                        }
                        else
                        {
                            if (((((levelID > 23) && ((SharedData.analytics[AnalyticsData.UndoReloadByBits] + SharedData.analytics[AnalyticsData.UndoReloadByAds]) >= 2L)) && (SharedData.savedSharedData.undoMax <= 5))))
                            {
                                displayPopup = true;
                                Tools.Delay(5f, delegate
                                {
                                    SharedData.tabMenu.FreeUndoLimit(true);
                                });
                            }
                        }
                    }
                }
                SharedData.analytics.ProgressEvent(GAProgressionStatus.Complete, SharedData.gameMode, SharedData.savedCurrentLevel.uid, (int)(SharedData.savedCurrentLevel.timer * 100));

                // Leaderboard score sums, over every saved level, (600 − fastest time, clamped
                // 0–600) × (finished mode bits + stars/3). For example, 120 s with Finished and
                // Perfect bits and 3 stars gives 480 × 3 = 1440.
                var totalScore = 0f;
                var maxTimePerLevel = 600f;
                var itemLevelState = 0u;
                foreach (var item in SharedData.savedLevels)
                {
                    var gameModesFinished = 0;
                    var _stars = SharedData.tabMenu.GetStars(item.Key);
                    SharedData.savedSharedData.levels_states.TryGetValue(item.Key, out itemLevelState);
                    if ((itemLevelState & (uint)LevelState.Finished) == (uint)LevelState.Finished)
                        gameModesFinished++;
                    if ((itemLevelState & (uint)LevelState.FinishedCollect) == (uint)LevelState.FinishedCollect)
                        gameModesFinished++;
                    if ((itemLevelState & (uint)LevelState.FinishedTime) == (uint)LevelState.FinishedTime)
                        gameModesFinished++;
                    if ((itemLevelState & (uint)LevelState.FinishedPerfect) == (uint)LevelState.FinishedPerfect)
                        gameModesFinished++;
                    var time = Mathf.Clamp(maxTimePerLevel - item.Value.fastestTime, 0f, maxTimePerLevel);
                    totalScore += time * (gameModesFinished + (_stars / 3));
                }
                if (totalScore > 0f)
                    SharedData.tabMenu.LeaderBoardScore((long)totalScore);
            }
            yield return null;
            // Rebuilt for the destination, keeping lastLevel and the current game mode.
            SharedData.savedCurrentLevel = new _SavedCurrentLevel
            {
                uid = newLevel.uid,
                playerPositionX = (int)coords.x,
                playerPositionY = (int)coords.y,
                levelSeletor = SharedData.worldManager.level.levelSel,
                lastLevel = SharedData.savedCurrentLevel.lastLevel,
                nextLevel = newLevel.nextLevel,
                gameMode = SharedData.gameMode,
                gameModeTimer = newLevel.timeRequired,
                hashCode = newLevel.hashCode
            };
            _SavedLevelData leveldata;
            SharedData.savedLevels.TryGetValue(newLevel.uid, out leveldata);
            yield return null;
            if ((leveldata == null))
            {
                SharedData.savedLevelData = new _SavedLevelData
                {
                    uid = newLevel.uid,
                    startedDate = Tools.GetCurrentUnixTimestampSeconds(),
                    lastPlayedDate = Tools.GetCurrentUnixTimestampSeconds()
                };
                SharedData.savedLevels.Add(newLevel.uid, SharedData.savedLevelData);
            }
            else
            {
                SharedData.savedLevelData = leveldata;
                leveldata.lastPlayedDate = Tools.GetCurrentUnixTimestampSeconds();
            }
            levelState = 0u;
            SharedData.savedSharedData.levels_states.TryGetValue(SharedData.savedLevelData.uid, out levelState);
            // Marks the destination as seen, keeping any other state bits.
            SharedData.savedSharedData.levels_states[SharedData.savedLevelData.uid] = levelState | (uint)LevelState.Seen;
            if ((type == LevelType.LevelSelector))
                SharedData.savedSharedData.firstTimePlaying = false;
            if ((hasFinished))
            {
                SharedData.savedSharedData.Save();
            }
        }
        // CornerLevel returns a two-letter entry/exit code. The straight codes RL, LR, UD and DU
        // load directly, and any other code first loads an intermediate corner level with its
        // spawn at '¤'.
        var corner = string.Empty;
        if (!lockCorner)
        {
            corner = SharedData.worldManager.CornerLevel(SharedData.worldManager.level, newLevel, coords, newPosition, signMove);
            if (((((corner != "RL") && (corner != "LR")) && (corner != "UD")) && (corner != "DU")))
            {
                newLevel = SharedData.worldManager.LoadCornerLevel(corner, type, linkTo, link);
                coords = newLevel.GetCharCoords('¤');
            }
        }
        if ((SharedData.worldManager.level.type == LevelType.Corner))
            newLevel.link = SharedData.worldManager.level.link;
        else
            newLevel.link = link;
        yield return null;
        // The finished flags were consumed above, so they are cleared before the new level can set
        // them.
        SharedData.finished_collect = false;
        SharedData.finished_perfect = false;
        SharedData.finished_time = false;
        coords = SharedData.worldManager.LoadNewLevel(newLevel, coords, absolutePosition, link, dir, signMove);
        if ((SharedData.worldManager.level.type != LevelType.Corner))
            SharedData.analytics.ProgressEvent(GAProgressionStatus.Start, SharedData.gameMode, newLevel.uid, 0);
        yield return null;
        yield return StartCoroutine(SharedData.worldManager.CoroutineLoadData());
        ResetHistory();
        SharedData.gameplay.camHandler.Follow(SharedData.worldManager.level.follow);
        // Corner levels are crossed automatically: tween to the spawn, then to the stored end
        // point if any. Then a new SetLevel fires in the direction of the code's second letter,
        // starting one step back from that edge. For 'R' the end x is width and the start is width
        // − 1.
        if ((SharedData.worldManager.level.type == LevelType.Corner))
        {
            var seq = DOTween.Sequence();
            seq.Append((SharedData.player.TransitionTo(coords, true, 1.5f, Ease.InOutQuad)));
            seq.InsertCallback(0f, delegate
            {
                camHandler.AdjustScreen(1.5f, default(Vector3));
            });
            if ((((SharedData.endX != -1) && (SharedData.endY != -1))))
                seq.Append((SharedData.player.TransitionTo(new Vector2(SharedData.endX, SharedData.endY), true, 1.5f, Ease.InOutQuad)));
            else
            {
                SharedData.endX = SharedData.startX;
                SharedData.endY = SharedData.startY;
            }
            seq.AppendCallback(delegate
            {
                var newdir = dir;
                var newSignMove = signMove;
                if ((corner[1] == 'L'))
                {
                    newdir = Directions.LEFT;
                    newSignMove = new Vector2(-1f, 0f);
                    SharedData.endX = 0;
                }
                else
                {
                    if ((corner[1] == 'D'))
                    {
                        newdir = Directions.DOWN;
                        newSignMove = new Vector2(0f, -1f);
                        SharedData.endY = SharedData.height;
                    }
                    else
                    {
                        if ((corner[1] == 'R'))
                        {
                            newdir = Directions.RIGHT;
                            newSignMove = new Vector2(1f, 0f);
                            SharedData.endX = SharedData.width;
                        }
                        else
                        {
                            if ((corner[1] == 'U'))
                            {
                                newdir = Directions.UP;
                                newSignMove = new Vector2(0f, 1f);
                                SharedData.endY = 0;
                            }
                        }
                    }
                }
                var levelSelPos = new Vector2(SharedData.endX, SharedData.endY) - newSignMove;
                SetLevel(LevelType.Corner, '¤', newdir, newSignMove, levelSelPos);
            });
        }
        else
        {
            // signMove is flipped to grid rows. Non-Level zones spawn one cell inward along the
            // move. Unless teleporting, the player first walks three cells onward, then the camera
            // adjusts and the player walks to the spawn.
            var signMoveCoords = signMove;
            signMoveCoords.y = -signMoveCoords.y;
            if (SharedData.worldManager.level.type != LevelType.Level)
                coords = coords + signMoveCoords;
            SharedData.savedCurrentLevel.playerPositionX = (int)coords.x;
            SharedData.savedCurrentLevel.playerPositionY = (int)coords.y;
            SharedData.savedCurrentLevel.gameModeTimer = newLevel.timeRequired;
            var transitionSpeed = GetTransitionSpeed();
            var seq = DOTween.Sequence();
            if ((!SharedData.teleport))
                seq.Append((SharedData.player.TransitionTo(SharedData.origin.ToCoordinate(SharedData.player.transform.localPosition) + (signMoveCoords * 3f), true, 1f, Ease.Linear)));
            seq.InsertCallback(seq.Duration(true), delegate
            {
                if (SharedData.gameplay.camHandler.follow)
                    camHandler.AdjustScreen(transitionSpeed, SharedData.origin.ToWorld(coords));
                else
                    camHandler.AdjustScreen(transitionSpeed, default(Vector3));
                AdjustMusic();
            });
            seq.Append((SharedData.player.TransitionTo(coords, true, transitionSpeed, Ease.InOutQuad)));
            seq.AppendCallback(delegate
            {
                SharedData.isEnabled = true;
                CheckCurrentBlockAction(SharedData.player.position, signMove, dir, false);
                HighlightTheSurroundings();
                if ((SharedData.worldManager.level.uid != SharedData.worldManager.startLevel))
                {
                    if ((SharedData.worldManager.level.type == LevelType.Level))
                        gameMenu.Show();
                    else
                    {
                        if (((SharedData.worldManager.level.type == LevelType.Exit) && SharedData.hasTouch))
                        {
                            // Prompt spacing is capped: past 3 minutes it starts over at 0.
                            if ((waitNext > 3.0))
                                waitNext = 0.0;
                            SharedData.gameplayMenu.ShowShareButton();
                            // A share prompt needs Adventure, a network connection, more than two
                            // play days, fewer than one share prompt so far, the spacing time
                            // passed and a 30% roll.
                            if ((!displayPopup && ((Application.internetReachability != NetworkReachability.NotReachable) && (SharedData.gameMode == GameMode.Adventure) && ((SharedData.analytics[AnalyticsData.DayPlayed] > 2L) && (SharedData.analytics[AnalyticsData.CountOpenPopupShare] < 1L) && ((DateTime.Now > popupPerSessions.AddMinutes(SharedData.analytics[AnalyticsData.CountOpenPopupShare])) && (UnityEngine.Random.value > 0.7f))))))
                            {
                                Tools.Delay(2f, delegate
                                {
                                    SharedData.tabMenu.ShowPopup(PopupName.Share, string.Empty);
                                    SharedData.analytics[AnalyticsData.CountOpenPopupShare]++;
                                    waitNext++;
                                    popupPerSessions = DateTime.Now.AddMinutes(waitNext);
                                });
                                displayPopup = true;
                            }
                            if ((!displayPopup && ((Application.internetReachability != NetworkReachability.NotReachable) && ObscuredPrefs.GetBool("social_rewards") && (SharedData.gameMode == GameMode.Adventure) && ((SharedData.analytics[AnalyticsData.DayPlayed] > 0L) && (SharedData.analytics[AnalyticsData.InviteFriends] <= 0L) && (SharedData.analytics[AnalyticsData.CountOpenInviteShare] < 4L) && ((DateTime.Now > popupPerSessions.AddMinutes(SharedData.analytics[AnalyticsData.CountOpenInviteShare])) && (UnityEngine.Random.value > 0.7f))))))
                            {
                                Tools.Delay(2f, delegate
                                {
                                    SharedData.analytics[AnalyticsData.CountOpenInviteShare]++;
                                    SharedData.tabMenu.PromptInviteFirendsFacebook();
                                    waitNext++;
                                    popupPerSessions = DateTime.Now.AddMinutes(waitNext);
                                });
                                displayPopup = true;
                            }
                            // Past level 10, a 50% roll preloads and shows an interstitial after
                            // 0.2–1 s once the spacing time has passed. It does not set
                            // displayPopup.
                            if ((((!displayPopup && (SharedData.analytics[AnalyticsData.DayPlayed] > 0L)) && ((UnityEngine.Random.value > 0.5f) && (SharedData.worldManager.LevelID(SharedData.worldManager.level.uid) > 10))) && (DateTime.Now > popupPerSessions)))
                            {
                                waitNext++;
                                popupPerSessions = DateTime.Now.AddMinutes(waitNext);
                                SharedData.adsHandler.MakeSureAdIsThere();
                                Tools.Delay(0.2f + (UnityEngine.Random.value * 0.8f), delegate
                                {
                                    SharedData.adsHandler.ShowInterstitial();
                                });
                            }
                            if ((!displayPopup))
                                waitNext--;
                            if ((waitNext < 0.0))
                                waitNext = 0.0;
                        }
                    }
                }
                if ((SharedData.gameplayMenu))
                    SharedData.gameplayMenu.ToggleUndoButtonUi();
            });
        }
        // Loading ends once the tweens are scheduled, not when they finish. isEnabled only returns
        // in the last sequence callback.
        SharedData.loading = false;
        yield return null;
        yield break;
    }

    /// <summary>
    /// Plays the stored solution: paths to each step's cell, waits for the move to finish, pauses
    /// 0.1–0.4 s around direction changes, pushes in the step's direction, then paths to the
    /// auto-exit cell.
    /// </summary>
    public IEnumerator AutoFinishLevel()
    {
        Directions lastmove = Directions.NONE;
        for (var i = 0; i < SharedData.worldManager.data.SolutionsLength; i++)
        {
            var sstep = SharedData.worldManager.data.GetSolutions(i);
            var path = new Vector2(sstep.X, sstep.Y);
            if ((SharedData.player.position != path))
            {
                SharedData.inputs.PathFind(path);
                lastmove = Directions.NONE;
                yield return null;
            }
            while (SharedData.player.isMoving)
            {
                yield return null;
            }
            if ((((byte)lastmove) != sstep.Dir))
            {
                float delay = UnityEngine.Random.Range(0.1f, 0.4f);
                yield return new WaitForSeconds(delay);
            }
            SharedData.inputs.Move((Directions)sstep.Dir);
            yield return null;
            while (SharedData.player.isMoving)
            {
                yield return null;
            }
            if ((((byte)lastmove) != sstep.Dir))
            {
                float delay = UnityEngine.Random.Range(0.1f, 0.4f);
                yield return new WaitForSeconds(delay);
            }
            lastmove = (Directions)sstep.Dir;
        }
        SharedData.inputs.PathFind(new Vector2(SharedData.autoExitX, SharedData.autoExitY));
        while (SharedData.player.isMoving)
        {
            yield return null;
        }
        yield return null;
        yield break;
    }

    /// <summary>
    /// Teleports into each level from row 80 onward, lets it load for 2 s, plays its solution and
    /// waits 5 s before the next.
    /// </summary>
    public IEnumerator AutoFinishLevelsLoop()
    {
        var levelDatas = Google2u.LevelDatas.Instance;
        for (var i = (80); i < levelDatas.Rows.Count; i++)
        {
            SharedData.teleport = true;
            SharedData.tabMenu.data["SelectedLevel"] = levelDatas.rowNames[i];
            SharedData.gameMode = GameMode.Adventure;
            SharedData.gameplay.SetLevel(LevelType.Level, '¤', Directions.DOWN, Vector2.down, SharedData.player.position);
            yield return new WaitForSeconds(2f);
            yield return AutoFinishLevel();
            while (SharedData.player.isMoving)
            {
                yield return null;
            }
            yield return new WaitForSeconds(5f);
        }
        yield return null;
        yield break;
    }

    /// <summary>
    /// Captures each level only on a 1.7–1.8 aspect screen with the default skin. The super-size
    /// factor is 6 below 500 px wide, 3 below 1000, 2 below 2000 and otherwise 1, so an 800 px
    /// screen yields 2400 px. The UI camera is off for the captured frame.
    /// </summary>
    public IEnumerator AutoTakeLevelScreenshot()
    {
        var levelDatas = Google2u.LevelDatas.Instance;
        for (var i = (0); i < levelDatas.Rows.Count; i++)
        {
            SharedData.teleport = true;
            SharedData.tabMenu.data["SelectedLevel"] = levelDatas.rowNames[i];
            SharedData.gameMode = GameMode.Adventure;
            SharedData.gameplay.SetLevel(LevelType.Level, '¤', Directions.DOWN, Vector2.down, SharedData.player.position);
            yield return new WaitForSeconds(3f);
            var path = Application.dataPath + "/_ixmeFen/Resources/LevelsImages/" + SharedData.worldManager.level.uid + ".png";
            yield return new WaitForSeconds(1f);
            if (((Camera.main.aspect >= 1.7f) && (Camera.main.aspect <= 1.8f) && (SharedData.savedSharedData.currentSkin == "skin_default")))
            {
                var superSize = (1);
                if ((Screen.width < 500))
                    superSize = (6);
                else
                {
                    if ((Screen.width < 1000))
                        superSize = (3);
                    else
                    {
                        if ((Screen.width < 2000))
                            superSize = (2);
                    }
                }
                cameraUI.enabled = false;
                yield return new WaitForEndOfFrame();
                Application.CaptureScreenshot(path, superSize);
                yield return new WaitForEndOfFrame();
                cameraUI.enabled = true;
            }
        }
        yield return null;
        yield break;
    }

    /// <summary>
    /// Duration for the camera and the final walk-in: 4 when arriving at an Exit straight from a
    /// Level, otherwise 2.
    /// </summary>
    public float GetTransitionSpeed()
    {
        return ((((SharedData.worldManager.level.type == LevelType.Exit) && (SharedData.worldManager.GetLevelType(SharedData.savedCurrentLevel.lastLevel) == LevelType.Level))) ? 4f : 2f);
    }

    // Nested Types
    public delegate void OnEventBlocked();

    public delegate void OnEventInput(InputEvent inputEvent, object val);

    public delegate void OnEventLevelUnlocked(bool open);

    public delegate void OnEventMove(Vector2 position);

    public delegate void OnEventRestartLevel();

    public delegate void OnEventRewind();
}
