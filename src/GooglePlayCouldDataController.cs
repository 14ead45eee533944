/*
 * Connection to Google Play Games and its saved-game slot, shared through GoogleCloud.Data: signs
 * in (optionally with saved games), disconnects, and writes save bytes to a slot.
 * Declared with the members its callers use; the bodies come later.
 */
using System;
using GooglePlayGames.BasicApi.SavedGame;
using UnityEngine.UI;

public class GooglePlayCouldDataController
{
	public bool connected;

	public bool saveGames;

	public ISavedGameMetadata gameSlot;

	public void GooglePlaySignup(Text text, Action callback, bool useSaveGames)
	{
		throw new NotImplementedException();
	}

	public void DisconnectFromGoogle()
	{
		throw new NotImplementedException();
	}

	public void SaveGame(ISavedGameMetadata game, byte[] data)
	{
		throw new NotImplementedException();
	}
}
