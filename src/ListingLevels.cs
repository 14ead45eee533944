/*
 * Level grid of the level-selection page: holds the per-level entries shown in lines of eight,
 * the cell size and spacing of a line, and the scroll container moved by the pad.
 */
using System.Collections.Generic;
using UnityEngine;

public class ListingLevels : MonoBehaviour
{
	public List<LevelInfos> levelInfos = new List<LevelInfos>();

	public int levelNum;

	public int numCell;

	public float cellWidth;

	public float cellHeight;

	public float space;

	public VerticalScrollContenerWithPad ScollPad;
}
