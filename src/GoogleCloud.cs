/*
 * Wraps a shared cloud data controller for Google Play Games. Turning cloud use off or on records
 * "no" or "ask" under the CloudConnexion preference, and Save writes a byte array to the current
 * saved-game slot.
 */
using GooglePlayGames;
using GooglePlayGames.BasicApi;
using GooglePlayGames.BasicApi.SavedGame;
using UnityEngine;
using UnityEngine.SocialPlatforms;
using UnityEngine.UI;

/// <sumary>
/// Google Cloud class.
/// </sumary>
public static class GoogleCloud 
{
    public static GooglePlayCouldDataController Data = new GooglePlayCouldDataController();

    public static void DisableGooglePlay()
    {
        if (Data.connected)
        {
            Data.DisconnectFromGoogle();
        }

        // The preference is written even when no connection was open.
        PlayerPrefs.SetString("CloudConnexion", "no");
    }

    public static void EnableGoogePlay()
    {
        PlayerPrefs.SetString("CloudConnexion", "ask");
        GooglePlaySignup();
    }

    public static void GooglePlaySignup(Text text = null, System.Action callback = null, bool useSaveGames = false)
    {
        Data.GooglePlaySignup(text, callback, useSaveGames);
    }

    public static void Save(byte[] data) {
        // Saves are dropped silently unless the controller is connected, saved games are on and a
        // slot exists.
        if(!Data.connected) return;
        if(!Data.saveGames) return;
        if(Data.gameSlot == null) return;

        if (!Data.gameSlot.IsOpen)
        {
            // Open the file to get the metadata.
            ISavedGameClient savedGameClient = PlayGamesPlatform.Instance.SavedGame;

            // A closed slot is opened first, resolving conflicts toward the longest playtime, and
            // the save then uses the metadata handed back.
            savedGameClient.OpenWithAutomaticConflictResolution(Data.gameSlot.Filename, DataSource.ReadCacheOrNetwork,
                ConflictResolutionStrategy.UseLongestPlaytime, (SavedGameRequestStatus status, ISavedGameMetadata slot) => {
                    Data.SaveGame(slot, data);
                });
        }
        else
        {
            Data.SaveGame(Data.gameSlot, data);
        }
    }
}
