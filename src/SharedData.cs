using UnityEngine;
using System.Collections.Generic;
using Ixmefen.Utils;
using Ixmefen.Inputs;

/// <summary>
/// This class is used to share common parameters in all the project.
/// The idea is to have a fast way for communication between scripts
/// without dealing with references or need of singletons to share data
/// </summary>

public class SharedData 
{
    #region Fields
    public static bool isNewVersionAvailable;
    public static bool showCrossPromotionPopup;
    public static bool isVersionLocked;
    public static string popupImage;
    public static string popupLink;

    // Temporal variables used to check origin positions
    public static int width, height, startX, startY, endX, endY;
    public static int autoExitX, autoExitY;

    public static bool isEnabled = false;

    public static IxmefenAnalytics analytics;
    public static InitializeGame initGame;
    public static Gameplay gameplay;
    public static AdsHandler adsHandler;
    public static MainPlayer player;
    public static InputsController inputs;
    public static TabUIController tabMenu;
    public static GameplayMenuController gameplayMenu;
    public static WorldManager worldManager;

    public static bool loading = true;
    public static bool firstLoad = true;
    public static bool teleport = true;
    public static bool isAdRequested = false;

    public static bool finished_time, finished_perfect, finished_collect, finishedLastLevelFirstTime;

    public static int AdShownFinished = 0;
    public static Origin origin = new Origin(0, 0);

    public static _SavedSharedData savedSharedData;
    public static _SavedCurrentLevel savedCurrentLevel;
    public static Dictionary<string, _SavedLevelData> savedLevels;
    public static _SavedLevelData savedLevelData;

    public static bool levelUnlocked = false;
    public static string CurrentInfoLevel;
    public static ExitDoor exitDoor;
    public static BlockData currentLevelPremiumDoorObject;

    // Allowing player to undo multiple times
    public static bool undoInfinite = true;
    public static bool isUndoing = false;
    public static bool stopUndo = false;
    public static int undoInternalCounter = 0;
    public static bool lastUndoHasMoved = true;

    // Sharign the way when the game has exited
    public static string lastZoneLoaded = "LID0";
    public static GameMode gameMode = GameMode.Adventure;
    public static LevelType currentLevelType = LevelType.Level;
    public static bool googlePlayConnected = false;
    public static bool isOnInfoLevel = false;
    public static bool solutionsActive = false;
    public static int solutionsCurrentStep = -1;
    public static int solutionsLastCorrectStep = -1;

    // Allowing world manager manage social achievements
    public static bool isSocialConnected = false;

    // Consts for configuration
    /// <summary>
    /// Activate to use iCloud or google play save synchronization
    /// </summary>
    public static bool useCloud = false;
    /// <summary>
    /// Determines quality settings
    /// 0 - Low | 1 - Medium | 2 - High
    /// </summary>
    public static int quality = 0;
    /// <summary>
    /// Shows pad button in screen
    /// </summary>
	public static bool usePad = false;
    /// <summary>
    /// Use the same device as the second player thought bluetooth or wifi
    /// </summary>
    public static bool useRemote = false;
    public static bool focus;

    /// <summary>
    /// Determine if device has access to a multitouch screen
    /// </summary>
    public static bool hasTouch = false;

    // Decide to disable ads if there's an active connection with one player
    public static bool AdsActivated = false;

    #endregion


    #region Unity Lifecycle
    #endregion


    #region Public Methods

    public static void Reset()
    {
        isEnabled = false;        
        origin = new Origin(0, 0);
        lastZoneLoaded = "LID0";
        gameMode = GameMode.Adventure;
        currentLevelType = LevelType.Level;
        googlePlayConnected = false;
        savedSharedData = null;
        savedCurrentLevel = null;
        savedLevels = null;
        savedLevelData = null;
    }

    #endregion


    #region Private Methods
    #endregion
}
