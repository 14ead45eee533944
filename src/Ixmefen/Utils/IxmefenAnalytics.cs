/*
 * Reports level progress, purchases, errors and design events to GameAnalytics and, while the
 * Facebook SDK is initialized, mirrors progress and design events as Facebook app events tagged
 * with a level label. An indexer reads and writes usage counters kept in
 * SharedData.savedSharedData.analytics. LevelNameGroup builds the level label for every Facebook
 * event and for LogGameEvent. With no level passed, it reads SharedData.worldManager.level, so
 * that level must be set before those events are logged.
 */
using System;
using System.Collections.Generic;
using Facebook.Unity;
using FlatBuffers;
using UnityEngine;

namespace Ixmefen.Utils
{
    public class IxmefenAnalytics : MonoBehaviour {

    /// <summary>
    /// Casts the enum to uint to pick the slot, so each AnalyticsData value maps to exactly one
    /// counter.
    /// </summary>
    public long this[AnalyticsData key]
    {
        set
        {
            SharedData.savedSharedData.analytics[(uint)key] = value;
        }

        get
        {
            return SharedData.savedSharedData.analytics[(uint)key];
        }
    }

    /// <summary>
    /// Main levels are labelled by pack and uid, and every other type by pack and type, so all
    /// non-main levels of one type in a pack share one label; if the fallback level is also null,
    /// reading level.type throws.
    /// </summary>
    public string LevelNameGroup(Level level = null)
    {
        if (level == null)
            level = SharedData.worldManager.level;

        if (level.type == LevelType.Level)
            return level.pack + " " + level.uid;
        else
            return level.pack + " " + level.type;
    }

    #region Events
    public void StartSession()
    {
    }

    public void StopSession()
    {
    }

    public void SetGender(bool male)
    {
        GameAnalyticsSDK.GameAnalytics.SetGender(male ? GameAnalyticsSDK.GAGender.male : GameAnalyticsSDK.GAGender.female);
    }
    public void SetBirthYear(int year)
    {
        GameAnalyticsSDK.GameAnalytics.SetBirthYear(year);
    }
    public void ProgressEvent(GameAnalyticsSDK.GAProgressionStatus type, GameMode gameMode, string levelId, int time)
    {
        // "level" is the first progression tier, levelId the second and the game mode the third,
        // with time sent as the score.
        GameAnalyticsSDK.GameAnalytics.NewProgressionEvent(type, "level", levelId, gameMode.ToString(), time);

        if (FB.IsInitialized)
        {
            // Gives "Level_Start", "Level_Complete" or "Level_Fail"; any other status is sent as
            // plain "Level".
            string evName = "Level";
            if (type == GameAnalyticsSDK.GAProgressionStatus.Start)
                evName += "_Start";
            else if (type == GameAnalyticsSDK.GAProgressionStatus.Complete)
                evName += "_Complete";
            else if (type == GameAnalyticsSDK.GAProgressionStatus.Fail)
                evName += "_Fail";

            FB.LogAppEvent(evName, time, new Dictionary<string, object>() {
                { "level", LevelNameGroup() },
                { "mode", gameMode.ToString() }
            });
        }
    }

    public void BusinessEvent(StoreProduct product, string receipt)
    {
        // Price is sent in hundredths by a truncating cast, so 1.99 becomes 199 and any fraction
        // below a hundredth is dropped.
        GameAnalyticsSDK.GameAnalytics.NewBusinessEvent(product.GetProductIsoCurrencyCode(), (int)(product.GetPrice() * 100), product.Type.ToString(), product.ItemId, "shop");
    }

    public void LogGameEvent(string eventName)
    {
        // The level label becomes the action, so GameAnalytics receives "eventName:pack uid" or
        // "eventName:pack type".
        string levelGroup = LevelNameGroup();

        LogEvent(eventName, levelGroup);
    }

    public void LogError(string message)
    {
        GameAnalyticsSDK.GameAnalytics.NewErrorEvent(GameAnalyticsSDK.GAErrorSeverity.Error, message);
    }

    public void LogErrorCritical(string message)
    {
        GameAnalyticsSDK.GameAnalytics.NewErrorEvent(GameAnalyticsSDK.GAErrorSeverity.Critical, message);
    }

    /// <summary>
    /// NaN marks "no value" because 0 is a real value to report; GameAnalytics joins the parts with
    /// ':' and Facebook joins them with '_'.
    /// </summary>
    public void LogEvent(string eventName, string actionName = null, float value = float.NaN)
    {
        if (actionName == null)
        {
            GameAnalyticsSDK.GameAnalytics.NewDesignEvent(eventName);

            if (FB.IsInitialized)
                FB.LogAppEvent(eventName, null, new Dictionary<string, object>() { { "level", LevelNameGroup() } });
        }
        else if (float.IsNaN(value))
        {
            GameAnalyticsSDK.GameAnalytics.NewDesignEvent(eventName + ":" + actionName);

            if (FB.IsInitialized)
                FB.LogAppEvent(eventName + "_" + actionName, null, new Dictionary<string, object>() { { "level", LevelNameGroup() } });
        }
        else
        {
            GameAnalyticsSDK.GameAnalytics.NewDesignEvent(eventName + ":" + actionName, value);
            if (FB.IsInitialized)
                FB.LogAppEvent(eventName + "_" + actionName, value, new Dictionary<string, object>() { { "level", LevelNameGroup() } });
        }
    }

    #endregion
}
}
