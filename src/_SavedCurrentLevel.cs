/*
 * Plain data holder for a level in progress. _SavedSharedData.Load fills it from the FlatBuffers
 * save, and Save writes it back.
 */
using System.Collections.Generic;
using UnityEngine;

public class _SavedCurrentLevel
{
	public _SavedCurrentLevel()
	{
	}

	public string uid = string.Empty;

	public bool freshStart = true;

	public int playerPositionX;

	public int playerPositionY;

	/// <summary>
	/// blockIds, blockX and blockY are parallel lists: index i of each describes one block, and
	/// Save reads all three at the same index.
	/// </summary>
	public List<int> blockIds = new List<int>();

	public List<int> blockX = new List<int>();

	public List<int> blockY = new List<int>();

	public bool levelSeletor;

	public string lastLevel;

	public string nextLevel;

	public float timer;

	public int moveCount;

	public int blockMoveCount;

	public int undoCount;

	public int resetCount;

	public int blockedCount;

	public GameMode gameMode;

	public float gameModeTimer;

	public List<int> gameModeCollects = new List<int>();

	public List<MoveHistory> undos = new List<MoveHistory>();

	public bool isBlocked;

	public int blockedHistoryPos = -1;

	public uint hashCode;
}
