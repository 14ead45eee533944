/*
 * Boots the game scene: Awake publishes the scene's components through the static SharedData hub,
 * loads or creates the persistent save, and restores the saved level. If the save no longer
 * matches the level data, it regenerates the level instead. Start runs after every Awake, applies
 * theme, camera and music, and clears the loading flag. That lets the static quality monitor begin
 * measuring frame rate. Timer callbacks registered in Awake are later fired by TimerManager and
 * mirrored as local notifications, while Update polls a shared flag to finish a rewarded ad on the
 * main thread.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using I2.Loc;
using Ixmefen.Utils;
using Ixmefen.Inputs;
using Google2u;
using CodeStage.AntiCheat.ObscuredTypes;
using AppodealAds.Unity.Api;
using AppodealAds.Unity.Common;
using UnityEngine.SceneManagement;


public class InitializeGame : MonoBehaviour
{
    
    public TabUIController tabUi;
    public Gameplay gameplay;
    public WorldManager worldManager;
    public InputsController inputs;
    public GameplayMenuController gameplayMenu;
    public LocalNotif notif;
    public IxmefenAnalytics analytics;
    public AdsHandler adsHandler;
    
    /// <summary>
    /// When ticked in the Inspector, the persistent save is deleted at startup, so the game starts
    /// as a first launch.
    /// </summary>
    public bool delete;
    /// <summary>
    /// Indexed 0 to 2 by AddNotification, so the array needs at least three entries.
    /// </summary>
    public Color[] notifColor;
    
    void Awake()
	{
        // Kept true until the end of Start so AutoQualityAdjust does not sample frame rate while
        // the scene is still loading.
        SharedData.loading = true;

        Application.targetFrameRate = 30;
        
        SharedData.initGame = this;
        SharedData.tabMenu = tabUi;
        SharedData.gameplay = gameplay;
        SharedData.worldManager = worldManager;
        SharedData.inputs = inputs;
        SharedData.gameplayMenu = gameplayMenu;
        SharedData.analytics = analytics;
        SharedData.adsHandler = adsHandler;
        // The player object is created here rather than placed in the scene, and it carries the
        // only AudioListener; ChangeQuality later runs its coroutine on this component, so it must
        // exist before that call.
        GameObject o = new GameObject("MainPlayer");
        o.AddComponent<AudioListener>();
        SharedData.player = o.AddComponent<MainPlayer>();

        // Starts empty on every launch; the per-level lookup near the end of Awake reads from it.
        SharedData.savedLevels = new Dictionary<string, _SavedLevelData>();

        if (delete)
        {
            _SavedSharedData.Delete();
        }

        bool loaded = _SavedSharedData.Exists();
        if (loaded)
        {
            // An unreadable save file counts as none: the game starts fresh on the default level.
            try {
                _SavedSharedData.Load();
            } catch (Exception e) {
                Debug.LogException(e);
                analytics.LogErrorCritical("SaveCorrupted");
                SharedData.savedCurrentLevel = null;
                loaded = false;
            }
        }
        if (!loaded)
        {
            // First launch: undos start full, and the default skin is both selected and unlocked
            // so SetSkin finds it owned.
            SharedData.savedSharedData = new _SavedSharedData();
            SharedData.savedSharedData.undoCount = SharedData.savedSharedData.undoMax;
            SharedData.savedSharedData.currentTheme = "TID0";
            SharedData.savedSharedData.currentSkin = "skin_default";
            SharedData.savedSharedData.unlocked_skins.Add("skin_default");
        }
        SharedData.player.SetSkin(SharedData.savedSharedData.currentSkin);
        
        // Capacity is raised to 1000 tweeners and 1000 sequences up front.
        DOTween.Init(false, true, null).SetCapacity(1000, 1000);
        if (PlayerPrefs.HasKey("LanguageCode")) LocalizationManager.CurrentLanguageCode = PlayerPrefs.GetString("LanguageCode");

        if (PlayerPrefs.HasKey("Quality")) SharedData.quality = PlayerPrefs.GetInt("Quality");
        // Must come after the SharedData assignments above, because ChangeQuality reads
        // worldManager, tabMenu and player through SharedData.
        InitializeGame.ChangeQuality();
        SharedData.tabMenu.SettingMusic.isOn = SharedData.savedSharedData.settingMusic;
        SharedData.tabMenu.SettingSoundFX.isOn = SharedData.savedSharedData.settingSoundFX;
        SharedData.tabMenu.SettingCloudSave.isOn = ObscuredPrefs.GetBool("ActivateCloudSave");
        worldManager.Init();
        gameplay.ShowSolutionStep(-1);

        // Any exception while restoring is treated as a corrupted save: the catch block drops the
        // saved level, loads the default one and logs a critical error.
        try {
            bool generate = false;
            if (SharedData.savedCurrentLevel == null)
            {
                worldManager.LoadLevel();
            } else {
                SharedData.gameMode = SharedData.savedCurrentLevel.gameMode;
                worldManager.level = worldManager.LoadLevel(SharedData.savedCurrentLevel.uid, SharedData.savedCurrentLevel.levelSeletor, SharedData.savedCurrentLevel.nextLevel);
                SharedData.width = worldManager.level.width;
                SharedData.height = worldManager.level.height;
                // A nonzero hash that matches the reloaded level means the layout is unchanged, so
                // the saved block state can be restored; otherwise the level is rebuilt fresh and
                // the player is reset to the start coordinates.
                if (SharedData.savedCurrentLevel.hashCode != 0 && worldManager.level.hashCode == SharedData.savedCurrentLevel.hashCode)
                {
                    worldManager.RestoreSave();
                }
                else
                {
                    generate = true; 
                }
            }

            // A null level after loading discards the saved record, so a new one is built below.
            if (worldManager.level != null)
            {
                worldManager.GenerateLevel();
                if (generate)
                {
                    // The saved moves and undo entries belong to the old layout: the level starts afresh, as after a
                    // restart, and the record takes the new map's hash.
                    gameplay.ResetHistory();
                    SharedData.savedCurrentLevel.freshStart = true;
                    SharedData.savedCurrentLevel.hashCode = worldManager.level.hashCode;
                    SharedData.savedCurrentLevel.playerPositionX = SharedData.startX;
                    SharedData.savedCurrentLevel.playerPositionY = SharedData.startY;
                    SharedData.player.WarpTo(new Vector2(SharedData.savedCurrentLevel.playerPositionX, SharedData.savedCurrentLevel.playerPositionY));
                }
            } else {
                SharedData.savedCurrentLevel = null;
            }
        } catch {
            SharedData.savedCurrentLevel = null;
            worldManager.UnloadLevel();
            worldManager.LoadLevel();
            worldManager.GenerateLevel();
            analytics.LogErrorCritical("SaveCorrupted");
        }

        if (SharedData.savedCurrentLevel == null)
        {
            // Fresh record built from whichever level ended up loaded, with the player placed at
            // the origin's start point.
            SharedData.savedCurrentLevel = new _SavedCurrentLevel();
            SharedData.savedCurrentLevel.uid = worldManager.level.uid;
            SharedData.savedCurrentLevel.levelSeletor = worldManager.level.levelSel;
            SharedData.savedCurrentLevel.lastLevel = worldManager.level.uid;
            SharedData.savedCurrentLevel.nextLevel = worldManager.level.nextLevel;
            SharedData.savedCurrentLevel.gameMode = SharedData.gameMode;
            SharedData.savedCurrentLevel.gameModeTimer = worldManager.level.timeRequired;
            SharedData.savedCurrentLevel.hashCode = worldManager.level.hashCode;
            SharedData.player.WarpTo(SharedData.origin.StartPointCoords());
        } else
        {
            SharedData.player.WarpTo(new Vector2(SharedData.savedCurrentLevel.playerPositionX, SharedData.savedCurrentLevel.playerPositionY));
            // Highlights, block action and receptors are recomputed for the restored position,
            // because only the position and undo list come from the save.
            gameplay.HighlightTheSurroundings();
            gameplay.CheckCurrentBlockAction(SharedData.player.position, Vector2.zero, Directions.NONE, true);
            gameplay.CheckForReceptors();
            
            // Undo entries are appended in saved order, so the oldest stays first in the history
            // list.
            for (int i = 0; i < SharedData.savedCurrentLevel.undos.Count; i++)
            {
                MoveHistory h = SharedData.savedCurrentLevel.undos[i];
                gameplay.history.AddLast(h);
            }
            
            //Fixing place made impossible to reach after update bug 
            BlockData tileObstacle = worldManager.getNonWalkableTile(new Vector2(SharedData.savedCurrentLevel.playerPositionX, SharedData.savedCurrentLevel.playerPositionY));
            // When a tile that cannot be walked on stands at the saved position, the player is sent
            // back to the level start coordinates.
            if (tileObstacle != null && !tileObstacle.walkable)
            {
                SharedData.savedCurrentLevel.playerPositionX = SharedData.startX;
                SharedData.savedCurrentLevel.playerPositionY = SharedData.startY;
                SharedData.player.WarpTo(new Vector2(SharedData.savedCurrentLevel.playerPositionX, SharedData.savedCurrentLevel.playerPositionY));  
            }
        }

        StartCoroutine(worldManager.CoroutineLoadData());
        
        // Puzzle levels other than the start level show the game menu and become the last level and
        // zone; Corner levels never update lastZoneLoaded.
        if (worldManager.level.uid != worldManager.startLevel && worldManager.level.type == LevelType.Level)
        {
            gameplay.gameMenu.Show();
            SharedData.savedCurrentLevel.lastLevel = worldManager.level.uid;
            SharedData.lastZoneLoaded = worldManager.level.uid;
        }
        else
        {
            gameplay.gameMenu.Hide();
            if (worldManager.level.type != LevelType.Corner)
            {
                SharedData.lastZoneLoaded = worldManager.level.uid;
            }
        }
        

        // TryGetValue writes straight into the static field, leaving it null when the uid has no
        // entry, which the next check relies on.
        SharedData.savedLevels.TryGetValue(worldManager.level.uid, out SharedData.savedLevelData);
        if (SharedData.savedLevelData == null)
        {
            SharedData.savedLevelData = new _SavedLevelData();
            SharedData.savedLevelData.uid = worldManager.level.uid;
            SharedData.savedLevelData.startedDate = Tools.GetCurrentUnixTimestampSeconds();
            SharedData.savedLevelData.lastPlayedDate = Tools.GetCurrentUnixTimestampSeconds();
            SharedData.savedLevels.Add(SharedData.savedLevelData.uid, SharedData.savedLevelData);
        } else
        {
            SharedData.savedLevelData.lastPlayedDate = Tools.GetCurrentUnixTimestampSeconds();
        }

        gameplay.winItemEffect.transform.SetParent(SharedData.player.transform, false);
        gameplay.winItemEffect.transform.localPosition = Vector3.zero;

        SharedData.savedSharedData.lastPlayedDate = Tools.GetCurrentUnixTimestampSeconds();
        // A zero start date means this save has never been stamped, so the first played time also
        // becomes the start time.
        if (SharedData.savedSharedData.startedDate == 0)
        {
            SharedData.savedSharedData.startedDate = SharedData.savedSharedData.lastPlayedDate;
        }

        // Persists the defaults, theme, skin and timestamps set above before any gameplay happens.
        SharedData.savedSharedData.Save();
        
        // Issues one rightward move command 0.2 seconds after startup.
        Tools.Delay(0.2f, () => { SharedData.player.MoveCommand(Directions.RIGHT); });

        TimerManager timers = Singleton<TimerManager>.Instance;
        // Callbacks are registered on the TimerManager singleton; probablyClicked only selects
        // which analytics event name is logged.
        timers.SetAction(TimerManager.TimerActions.GET_GIFT, ((TimerManager.TimerData data) =>
        {
            SharedData.analytics.LogEvent(data.probablyClicked ? "NotificationClick" : "NotificationCall", "MisteryBox");
            // The gift timer is rescheduled five days ahead, and a notification is queued for the
            // first GET_GIFT timer returned. The wheel is skipped while the cross-promotion popup
            // is still pending or on TV devices.
            Singleton<TimerManager>.Instance.Set(data.action, data.value, DateTime.Now.AddDays(5));
            SharedData.initGame.AddNotification(true, Singleton<TimerManager>.Instance.Get(TimerManager.TimerActions.GET_GIFT)[0]);
            if (!SharedData.showCrossPromotionPopup && !Tools.IsTVDevice)
            {
                SharedData.tabMenu.ShowWeelOfFortune();
            }
        }));
        timers.SetAction(TimerManager.TimerActions.GET_UNDOS, ((TimerManager.TimerData data) =>
        {
            SharedData.analytics.LogEvent(data.probablyClicked ? "NotificationClick" : "NotificationCall", "GetUndo");
            SharedData.tabMenu.RefillUndo();
        }));
        timers.SetAction(TimerManager.TimerActions.GET_HELPCALLBACK, ((TimerManager.TimerData data) =>
        {
            SharedData.analytics.LogEvent(data.probablyClicked ? "NotificationClick" : "NotificationCall", "GetHelp");
            SharedData.gameplay.GetHelpCallBack(data.value);
        }));
        timers.SetAction(TimerManager.TimerActions.DOOR_HACK, ((TimerManager.TimerData data) =>
        {
            SharedData.analytics.LogEvent(data.probablyClicked ? "NotificationClick" : "NotificationCall", data.action.ToString());
            // The door is marked as hacked in the save before any check of the current level, so
            // it stays open even when the player is elsewhere.
            SharedData.savedSharedData.doors[data.value] = 1;
            // data.value is split around "d" into a level id and a tag id; int.Parse throws if the
            // second part is not numeric.
            string levelId = Tools.Before(data.value, "d");
            int tagId = int.Parse(Tools.After(data.value, "d"));
            SharedData.analytics.LogEvent("Door", "Hack.Succesful");
       
            if (SharedData.worldManager.level.uid == levelId)
            {
                foreach (BlockData b in SharedData.worldManager.level.blocks)
                {
                    // Only blocks of the two door types with the matching tag are animated open,
                    // and only when the hacked door belongs to the level being played.
                    if ((b.type == '=' || b.type == '≈') && b.tagId == tagId)
                    {
                        SharedData.gameplay.AnimOpenDoor(b, false, true, false);
                    }
                }
            } else
            {
                SharedData.tabMenu.ShowAlert(AlertType.Info, LocalizationManager.GetTermTranslation("dynamic/HackingOver"));
            }
            SharedData.tabMenu.HideHackDoorTimer();
        }));

        // A door hack still pending from an earlier session makes the countdown UI visible again.
        if (Singleton<TimerManager>.Instance.Get(TimerManager.TimerActions.DOOR_HACK).Count > 0)
        {
            SharedData.tabMenu.ShowHackDoorTimer();
        }

        analytics.LogGameEvent("GameStart");
        // Encodes the calendar day as year times 1000 plus day of year; DayOfYear never exceeds
        // 366, so each day gets a distinct value, for example day 45 gives year*1000+45.
        int today = (DateTime.Now.Year * 1000) + DateTime.Now.DayOfYear;
        // On the first launch of a new day the stored day is updated and the counter is
        // incremented. A stored value of zero or less is only initialised, and a launch on the
        // same day changes nothing.
        if (SharedData.analytics[AnalyticsData.LastDayUpdate] > 0 && SharedData.analytics[AnalyticsData.LastDayUpdate] != today)
        {
            SharedData.analytics[AnalyticsData.LastDayUpdate] = today;
            //Trigger update on day change 
            SharedData.analytics[AnalyticsData.DayPlayed]++;
        } else if (SharedData.analytics[AnalyticsData.LastDayUpdate] <= 0)
        {
            SharedData.analytics[AnalyticsData.LastDayUpdate] = today;
        }
    }

    internal void RefreshNotificationsList()
    {
        StartCoroutine(CoroutineHandleNotifications());
    }

    void Start ()
    {
        // Start runs after every Awake, so all SharedData references and the loaded save are
        // available here.
        tabUi.SetupIAPs();
        SharedData.player.SetSkin(SharedData.savedSharedData.currentSkin);
        worldManager.ApplyTheme(ThemeData.Instance.GetRow(SharedData.savedSharedData.currentTheme));
        SharedData.gameplay.camHandler.Follow(SharedData.worldManager.level.follow);
        SharedData.isEnabled = true;
        // Clearing loading and setting isEnabled releases the wait loop in AutoQualityAdjust.
        SharedData.loading = false;
        gameplay.camHandler.AdjustScreen(2f);
        gameplay.AdjustMusic();
        RefreshNotificationsList();

        // Ads are only initialised when time coins are not infinite.
        if (!SharedData.gameplay.isTimeCoinsInfinit() ) SetupAds();
        
        if (SharedData.showCrossPromotionPopup)
        {
            StartCoroutine(ShowCrossPromotionPopup());
        }
    }

    IEnumerator ShowCrossPromotionPopup()
    {
        // Waits three seconds after Start before fetching the image.
        yield return new WaitForSeconds(3f);
        string justFilename = System.IO.Path.GetFileName(SharedData.popupImage);
        // The image is cached in persistentDataPath under the file name of its URL, so later
        // launches read the local copy instead of downloading it.
        string localName = Application.persistentDataPath + "/" + justFilename;

        Sprite sprite = new Sprite();
        bool localLoaded = false;
        if (System.IO.File.Exists(localName))
        {
            WWW localfile = new WWW("file:///" + localName);
            yield return localfile;
            if (localfile.texture != null)
            {
                localLoaded = true;
                sprite = Sprite.Create(localfile.texture, new Rect(0, 0, localfile.texture.width, localfile.texture.height), Vector2.zero);
            }
        }
        
        //From URL
        if (!localLoaded)
        {
            WWW www = new WWW(SharedData.popupImage);
            yield return www;

            // When nothing was loaded locally, the downloaded bytes are turned into a sprite and,
            // when the download succeeded, written to the cache path, replacing any unreadable local file.
            sprite = Sprite.Create(www.texture, new Rect(0, 0, www.texture.width, www.texture.height), Vector2.zero);
        
            if (string.IsNullOrEmpty(www.error))
                System.IO.File.WriteAllBytes(localName, www.bytes);
        }
        
        
        if (sprite.texture != null)
        {
            SharedData.tabMenu.crossPromotion.img.sprite = sprite;

            Tools.Delay(2f, () =>
            {
                // The flag is cleared only when the popup is actually shown, and the gift callback
                // checks the same flag before showing the wheel.
                SharedData.tabMenu.ShowPopup(PopupName.CrossPromotion, string.Empty);
                SharedData.showCrossPromotionPopup = false;
            });
        }
        yield return null;
    }

    private void SetupAds()
    {
        string appId = "APPODEAL_APP_KEY";
        Appodeal.disableLocationPermissionCheck();

        // Android TV skips ad initialisation entirely, leaving AdsActivated unchanged.
        if (!Tools.IsAndroidTV)
        {
            Appodeal.initialize(appId, 129);
            Appodeal.setRewardedVideoCallbacks(new RewardedAdsHandler());
            SharedData.AdsActivated = true;
        }
    }

    public void Update()
    {
        // The ad code outside this class reports its result by setting AdShownFinished. This poll
        // restores input, audio and screen dim on the main thread: 1 reports a completed video,
        // and any other nonzero value reports failure. The flag is then reset to 0 so the result
        // is handled once.
        if (SharedData.isAdRequested && SharedData.AdShownFinished != 0)
        {
            SharedData.isEnabled = true;
            SharedData.isAdRequested = false;
            AudioListener.pause = false;
            AudioListener.volume = 1f;
            SharedData.tabMenu.screenDim.Enabled(false);
            SharedData.inputs.inputModule.ActivateModule();
            if (SharedData.AdShownFinished == 1)
            {
                SharedData.adsHandler.VideoAdResult(true);
            } else
            {
                SharedData.adsHandler.VideoAdResult(false);
            }
            SharedData.AdShownFinished = 0;
        }
    }

    /// <summary>
    /// After one frame, pending local notifications are cleared on non-TV devices. After five
    /// seconds, a gift timer is ensured through SetOnce, and then one notification is scheduled per
    /// timer, one second apart.
    /// </summary>
    IEnumerator CoroutineHandleNotifications()
    {
        yield return null;
        
        if (!Tools.IsTVDevice)
        {
            notif.DeleteLocalNotifications();
        }
        //Create defaults 
        yield return new WaitForSeconds(5f);
        Singleton<TimerManager>.Instance.SetOnce(TimerManager.TimerActions.GET_GIFT, "2sdfsdfm", DateTime.Now.AddDays(5));

        if (!Tools.IsTVDevice)
        {
            for (int i = 0; i < Singleton<TimerManager>.Instance.timers.Count; i++)
            {
                TimerManager.TimerData timer = Singleton<TimerManager>.Instance.timers[i];
                AddNotification(true, timer);
                yield return new WaitForSeconds(1f);
            }
        }

    }

    /// <summary>
    /// Each timer action maps to a fixed notification id (100, 200, 300, 400), a localized title
    /// and message, an icon name and a colour. Any other action leaves notifUid at 0, and nothing
    /// is scheduled.
    /// </summary>
    public void AddNotification(bool newTimer, TimerManager.TimerData timer)
    {
        int notifUid = 0;
        string title = null, message = null, icon = null;
        Color notifC = Color.black;
        switch (timer.action)
        {
            case TimerManager.TimerActions.DOOR_HACK:
                notifUid = 100;
                title = LocalizationManager.GetTermTranslation("dynamic/Door Open Title");
                message = LocalizationManager.GetTermTranslation("dynamic/Door Open Message");
                icon = "pr8win1";
                notifC= notifColor[0];
            break;
            case TimerManager.TimerActions.GET_UNDOS:
                notifUid = 200;
                title = LocalizationManager.GetTermTranslation("dynamic/More Time Coins Title");
                message = LocalizationManager.GetTermTranslation("dynamic/More Time Coins Message");
                icon = "pr8bored3";
                notifC = notifColor[1];
            break;
            case TimerManager.TimerActions.GET_GIFT:
                notifUid = 300;
                title = LocalizationManager.GetTermTranslation("dynamic/Gift Title");
                message = LocalizationManager.GetTermTranslation("dynamic/Gift Message");
                icon = "pr8win1";
                notifC = notifColor[2];
            break;
            case TimerManager.TimerActions.GET_HELPCALLBACK:
                notifUid = 400;
                title = LocalizationManager.GetTermTranslation("dynamic/Help Title");
                message = LocalizationManager.GetTermTranslation("dynamic/Help Message");
                icon = "pr8win3";
                notifC = notifColor[1];
            break;
        }

        if (notifUid != 0)
        {
            // The notification fires at the timer's end time, converted from Unix seconds.
            notif.createCustomLocalNotification(title, message, Tools.DateTimeFromUnixTimestampSeconds(timer.endTime), notifUid, notifC, icon);
        }

    }

    public static void ChangeQuality()
    {
        // Zero means no stored or chosen quality, so it is derived from device memory.
        if (SharedData.quality == 0)
        {
            SharedData.quality = AutoDetectQuality();
        }

        // Quality 4 uses Unity quality level 0 with hard shadows, quality 3 uses level 1 with hard
        // shadows, and 1 or 2 use level 1 without shadows.
        QualitySettings.SetQualityLevel(SharedData.quality > 3 ? 0 : 1);
        SharedData.worldManager.mainLight.shadows = SharedData.quality >= 3 ? LightShadows.Hard : LightShadows.None;
        SharedData.tabMenu.UpdateUiQualityText();
        // Only one monitor runs at a time: the previous coroutine is stopped before a new one
        // starts on the player object.
        if (autoQualityAdjustCoroutine != null) SharedData.player.StopCoroutine(autoQualityAdjustCoroutine);
        autoQualityAdjustCoroutine = SharedData.player.StartCoroutine(AutoQualityAdjust());
    }

    /// <summary>
    /// SystemInfo.systemMemorySize is in megabytes, so for example 2000 MB falls into the 1500 band
    /// and returns 3. The 1500 and 800 bands both return 3.
    /// </summary>
    public static int AutoDetectQuality()
    {
        int mem = SystemInfo.systemMemorySize;
        if (mem >= 2500)
        {
            return 4;
        }
        else if (mem >= 1500)
        {
            return 3;
        }
        else if (mem >= 800)
        {
            return 3;
        }
        else if (mem >= 600)
        {
            return 2;
        }
        return 1;
    }

    private static Coroutine autoQualityAdjustCoroutine = null;
    private static IEnumerator AutoQualityAdjust()
    {
        // Quality 2 or lower is never lowered further, so the monitor exits at once.
        if (SharedData.quality <= 2) yield break;
        float deltaTime = 0.0f;
        float[] fpsCount = new float[20];
        int fpsContador = 0;
        int framesCount = 0;
        WaitForSeconds waitOneSecond = new WaitForSeconds(1f);
        while (!SharedData.isEnabled || SharedData.loading || !SharedData.focus) yield return waitOneSecond;
        float TimeToTestFPS = Time.realtimeSinceStartup + 20;
        while (Time.realtimeSinceStartup < TimeToTestFPS)
        {
            // Exponential smoothing keeps 10% of each new frame time, so single spikes barely move
            // the estimate.
            deltaTime += (Time.deltaTime - deltaTime) * 0.1f;
            float fps = 1.0f / deltaTime;
            if (!SharedData.loading && SharedData.focus)
            {
                // Samples go into a 20-slot ring buffer, so after the 20-second window it holds
                // the last 20 smoothed readings, taken only while not loading and focused.
                fpsCount[fpsContador++ % fpsCount.Length] = fps;
                framesCount++;
            }
            yield return null;
        }
        framesCount = Math.Min(framesCount, fpsCount.Length);
        float fpsAvgTotal = 0;
        for (int fi = 0; fi < framesCount; fi++) fpsAvgTotal += fpsCount[fi];
        // With no samples the division gives NaN, the comparison below is false, and quality is
        // left unchanged.
        float fpsAvg = fpsAvgTotal / framesCount;
        if (fpsAvg < 20)
        {
            // Below 20 fps the level drops one step and is saved. ChangeQuality then restarts the
            // monitor, so 4 can fall to 3 and then 2, where monitoring stops.
            SharedData.quality--;
            PlayerPrefs.SetInt("Quality", SharedData.quality);
            yield return new WaitForEndOfFrame();
            ChangeQuality();
        }
    }
}
