/*
 * Per-level record kept in SharedData.savedLevels under its uid. _SavedSharedData reads and writes
 * each of its fields.
 */
using ixmeFen.AfterLoop.Saves;
using Ixmefen.Utils;
using FlatBuffers;

public class _SavedLevelData
{
	public _SavedLevelData()
	{
	}

	public string uid = string.Empty;

	public bool finished;

	public int playCount;

	public int moveCount;

	public int blockMoveCount;

	public int undoCount;

	public int resetCount;

	public int blockedCount;

	public long startedDate;

	public long lastPlayedDate;

	public long finishDate;

	public int gameModeMoveCount;

	public float gameModeCollected;

	public float gameModeTimer;

	/// <summary>
	/// Starts at float.MaxValue, the largest float, until Load stores a time.
	/// </summary>
	internal float fastestTime = float.MaxValue;
}
