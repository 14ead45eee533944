/*
 * Serializable record of one move for undo: position, direction and block data.
 */
using UnityEngine;
using System;
using System.Runtime.Serialization.Formatters.Binary;

[Serializable]
public class MoveHistory //this is a new test class for undo
{
	public Vector2 pos;
	public Directions dir;
	public int[] blocks;
	public MoveHistory()
	{
	}
	public MoveHistory(Vector2 pos, Directions dir, int[] blocks)
	{
		// Stores any direction above UP as DOWN.
		if (dir > Directions.UP)
		{
			dir = Directions.DOWN;
		}
		this.pos = pos;
		this.dir = dir;
		this.blocks = blocks;
	}
}
