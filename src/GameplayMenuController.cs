/*
 * Runs the in-level overlay: the menu button, seven circle notification widgets, the undo button
 * and a share button. Awake caches each notification's CircleButtonUI and hides them, so
 * KillNotifications and ShowNotifications depend on it having run. Start publishes this instance
 * in SharedData.gameplayMenu, through which the end-of-level coroutine posts its summary.
 * RefreshEndLevelStats snapshots the finished level and waits 0.3 s. It then builds localized time
 * and move text, shows it as a Moves notification, and stores share text and the level id on the
 * tab menu. All share button tweens share the "shareButton" id.
 */
using UnityEngine;
using UnityEngine.UI;
using Ixmefen.Notifications;
using Ixmefen.Utils;
using I2.Loc;
using System.Collections;
using DG.Tweening;
using DarkTonic.MasterAudio;
 
public class GameplayMenuController : MonoBehaviour
{
    public GameObject leftMenu;
    public GameObject MenuButton;

    public GameObject debugMenu;

    public GameObject notificationStars;
    public GameObject notificationBits;
    public GameObject notificationShare;
    public GameObject notificationKeys;
    public GameObject notificationNewKeys;
    public GameObject notificationTimer;
    public GameObject notificationMoves;

    private CircleButtonUI cNotificationStars;
    private CircleButtonUI cNotificationBits;
    private CircleButtonUI cNotificationShare;
    private CircleButtonUI cNotificationKeys;
    private CircleButtonUI cNotificationNewKeys;
    private CircleButtonUI cNotificationTimer;
    private CircleButtonUI cNotificationMoves;

    public RawImage shareImage;
    public UndoButtonUI UndoButton;
    public GameObject shareButton;

	// Collectibles
	public DisplayCollectibles displayCollectibles;

    public string currentMenu = string.Empty;
    
    private string tmpLevelName;
    private string tmpLevelUID;
    private int tmpBlockMoveCount;
    private System.DateTime tmpTimePlayed;

    private Coroutine coroutineEndLevelStats;

    /// <sumary>
    /// Awake is called when the script instance is being loaded.
    /// </sumary>
    void Awake()
    {
        // Each lookup must find a component, because the notification methods use these fields
        // directly.
        cNotificationStars = notificationStars.GetComponent<CircleButtonUI>();
        cNotificationBits = notificationBits.GetComponent<CircleButtonUI>();
        cNotificationShare = notificationShare.GetComponent<CircleButtonUI>();
        cNotificationKeys = notificationKeys.GetComponent<CircleButtonUI>();
        cNotificationNewKeys = notificationNewKeys.GetComponent<CircleButtonUI>();
        cNotificationTimer = notificationTimer.GetComponent<CircleButtonUI>();
        cNotificationMoves = notificationMoves.GetComponent<CircleButtonUI>();

        // Disable Notifications on start
        Tools.Enabled(notificationStars, false);
        Tools.Enabled(notificationBits, false);
        Tools.Enabled(notificationShare, false);
        Tools.Enabled(notificationKeys, false);
        Tools.Enabled(notificationNewKeys, false);
        Tools.Enabled(notificationTimer, false);
        Tools.Enabled(notificationMoves, false);

        // Disable MenuButton
        Tools.Enabled(MenuButton, false);

        // Initialize hidden UI
        Tools.Enabled (leftMenu, true);
        
    }
    /// <sumary>
    /// Start is called on the frame when a script is enabled just before
    /// any of the Update methods is called the first time.
    /// </sumary>
    void Start()
    {
        SharedData.gameplayMenu = this;
    }

    public void OnEnable()
    {
        // Pad, remote and TV players get no on-screen menu button.
        if (SharedData.usePad || SharedData.useRemote || Tools.IsTVDevice)
        {
            Tools.Enabled(MenuButton, false);
        }
        else
        {
            Tools.Enabled(MenuButton, true);
        }
    }

    public void KillNotifications(NotificationType type)
    {
        // Kill is called on the widget matching the type; a type without a case here is ignored.
        switch (type)
        {
            case NotificationType.Stars:
                cNotificationStars.Kill();
                break;

            case NotificationType.Bits:
                cNotificationBits.Kill();
                break;

            case NotificationType.Share:
                cNotificationShare.Kill();
                break;

            case NotificationType.Keys:
                cNotificationKeys.Kill();
                break;
            case NotificationType.NewKey:
                cNotificationNewKeys.Kill();
                break;

            case NotificationType.Timer:
                cNotificationTimer.Kill();
                break;

            case NotificationType.Moves:
                cNotificationMoves.Kill();
                break;
        }
    }

    public void ShowNotifications(NotificationType type, string notification, float fill, string addedValue = "", string oldValue = "", float extraDelay = 0f)
    {
        // The sound plays on every call, even for a type with no widget case.
        MasterAudio.PlaySoundAndForget("Notification");

        switch (type)
        {
            case NotificationType.Stars:
                cNotificationStars.AddNewValue(true, notification, 0, fill, addedValue, oldValue, extraDelay);
                break;

            case NotificationType.Bits:
                cNotificationBits.AddNewValue(true, notification, 0, fill, addedValue, oldValue, extraDelay);
                break;

            case NotificationType.Share:
                cNotificationShare.AddNewValue(true, notification, 0, fill, addedValue, oldValue, extraDelay);
                break;

            case NotificationType.Keys:
                cNotificationKeys.AddNewValue(true, notification, 0, fill, addedValue, oldValue, extraDelay);
                break;
            case NotificationType.NewKey:
                cNotificationNewKeys.AddNewValue(true, notification, 0, fill, addedValue, oldValue, extraDelay);
                break;

            case NotificationType.Timer:
                cNotificationTimer.AddNewValue(true, notification, 0, fill, addedValue, oldValue, extraDelay);
                break;

            case NotificationType.Moves:
                cNotificationMoves.AddNewValue(true, notification, 0, fill, addedValue, oldValue, extraDelay);
                break;
        }
    }

    /// <summary>
    /// Updates elements values.
    /// </summary>
    public void UpdateStats()
    {
        RefreshUndoCount();
    }

    /// <summary>
    /// Updates the undo count.
    /// </summary>
    public void RefreshUndoCount()
    {
        UndoButton.UpdateAmount();
    }
    /// <summary>
    /// Toggles the undo UI button.
    /// </summary>
    public void ToggleUndoButtonUi()
    {
        UndoButton.Refresh();
    }

    /// <summary>
    /// Shows the Facebook share button
    /// </summary>
    public void ShowShareButton()
    {
        // TV devices never show, shrink or hide the share button.
        if (Tools.IsTVDevice)
        {
            return;
        }

        if (!SharedData.tabMenu.shareScreenshotAvailable)
        {
            return;
        }

        // Completing a running share tween first runs any pending hide callback, which deactivates
        // the button, before the button is reactivated below. Without this, an unfinished hide
        // could switch the button off after it grows.
        DOTween.Complete("shareButton", true);
        shareButton.SetActive(true);
        // Starts at 10 by 10 and eases out with overshoot to 512 by 512 over 1.3 s.
        shareButton.GetComponent<RectTransform>().sizeDelta = new Vector2(10, 10);
        shareButton.GetComponent<RectTransform>().DOSizeDelta(new Vector2(512f, 512f), 1.3f, false).SetEase(Ease.OutBack).SetId("shareButton");

        MasterAudio.PlaySoundAndForget("Share_Popup");
    }
    public void SmallerShareButton()
    {
        if (Tools.IsTVDevice)
        {
            return;
        }
        // Halves the shown size to 256 by 256; no earlier tween is completed first.
        shareButton.GetComponent<RectTransform>().DOSizeDelta(new Vector2(256f, 256f), 1f, false).SetEase(Ease.OutBack).SetId("shareButton");
    }
    /// <summary>
    /// Hides the Facebook share button
    /// </summary>
    public void HideShareButton()
    {
        if (Tools.IsTVDevice)
        {
            return;
        }
        // The button is deactivated only when the shrink to 1 by 1 completes, and the shared id
        // lets ShowShareButton finish it early.
        shareButton.GetComponent<RectTransform>().DOSizeDelta(new Vector2(1f, 1f), 1f, false).SetEase(Ease.OutBack).OnComplete(delegate
        {
            shareButton.SetActive(false);
        }).SetId("shareButton");
    }

    public void RefreshEndLevelStats()
    {
        // Values are read now, not in the coroutine, so the summary reflects this call even if
        // shared level data changes during the 0.3 s wait.
        tmpLevelName = SharedData.worldManager.level.name;
        tmpLevelUID = SharedData.worldManager.level.uid;
        tmpBlockMoveCount = SharedData.savedCurrentLevel.blockMoveCount;
        // The seconds elapsed since the level's last-played stamp become a DateTime, so its hour,
        // minute and second fields read as a duration; e.g. 125 s gives 0:02:05.
        tmpTimePlayed = Ixmefen.Utils.Tools.DateTimeFromUnixTimestampSeconds(Ixmefen.Utils.Tools.GetCurrentUnixTimestampSeconds() - SharedData.savedLevelData.lastPlayedDate);

        // Stopping an earlier run keeps a quick second call from posting two summaries.
        if (coroutineEndLevelStats != null)
        {
            StopCoroutine(coroutineEndLevelStats);
        }
        coroutineEndLevelStats = StartCoroutine(CoroutineEndLevelStats());
    }

    private IEnumerator CoroutineEndLevelStats()
    {
        yield return new WaitForSeconds(0.3f);
        // Only hours, minutes and seconds are counted; e.g. 1 h 3 min gives 63.
        int timePlayedMin = tmpTimePlayed.Hour * 60 + tmpTimePlayed.Minute;
        string timeText = string.Empty;
        // Under a minute only seconds are shown; otherwise the text shows minutes and seconds.
        if (timePlayedMin > 0)
        {
            timeText = string.Format(LocalizationManager.GetTermTranslation("dynamic/Share X Min"), timePlayedMin, tmpTimePlayed.Second);
        }
        else
        {
            timeText = string.Format(LocalizationManager.GetTermTranslation("dynamic/Share X Sec"), tmpTimePlayed.Second);
        }

        string bMoves;
        // The singular term is used for both 0 and 1 moves.
        if (tmpBlockMoveCount <= 1)
        {
            bMoves = string.Format(LocalizationManager.GetTermTranslation("dynamic/move"), tmpBlockMoveCount);
        }
        else
        {
            bMoves = string.Format(LocalizationManager.GetTermTranslation("dynamic/moves"), tmpBlockMoveCount);
        }

        string timed = string.Format(LocalizationManager.GetTermTranslation("dynamic/Finished in T"), timeText)
                       + "\n"
                       + string.Format(LocalizationManager.GetTermTranslation("dynamic/With X moves"), bMoves);

        // Posted as a Moves notification with fill 0 and one extra second of delay.
        SharedData.gameplayMenu.ShowNotifications(NotificationType.Moves, timed, 0, string.Empty, string.Empty, 1);

        SharedData.tabMenu.shareUid = tmpLevelUID;
        // Level names lose their spaces in the share text, e.g. "Level 12" becomes "Level12".
        SharedData.tabMenu.shareText = string.Format(LocalizationManager.GetTermTranslation("dynamic/Share Finished level X in X"), tmpLevelName.Replace(" ", string.Empty), timeText, tmpBlockMoveCount);
        SharedData.tabMenu.shareTextFB = string.Format(LocalizationManager.GetTermTranslation("dynamic/Share FB Finished level X in X"), tmpLevelName.Replace(" ", string.Empty), timeText, tmpBlockMoveCount);
    }
}
