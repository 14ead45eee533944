/*
 * Holds the puzzle-level rows in one shared instance, built by the private constructor from
 * literal cell text and returned by Instance. A row's position in Rows equals its rowIds value,
 * its position in rowNames and its uid, so rowNames[row._uid] gives the row's name ("LID<uid>").
 * Maps use '█' walls, '.' floor, '¤' the entry on the left edge and '>' the exit on the right
 * edge. The enum, the name array and the order of the Rows.Add calls must stay in step.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Google2u
{
	public sealed class LevelDatas : IGoogle2uDB
	{
		private class NestedLevelDatas
		{
			internal static readonly LevelDatas instance = new LevelDatas();
		}

		public enum rowIds
		{
			LID0,
			LID1
		}

		public string[] rowNames = {"LID0"
,"LID1"
};

		public List<LevelDatasRow> Rows = new List<LevelDatasRow>();

		public static LevelDatas Instance
		{
			get
			{
				return NestedLevelDatas.instance;
			}
		}

		private LevelDatas()
		{
			// Arguments follow the row constructor: id, uid, level, difficulty, movesMin, time,
			// stuckable, blockMoves, prefab, collectibe, mask, pack, name, theme, links, nextLevel,
			// levelSel, movesMax, movesAvg, follow, autoClose, padding, savebot, dlc.
			Rows.Add(new LevelDatasRow("LID0", "0", "█████████\n█.......█\n¤.......>\n█.......█\n█████████", "0", "0", "30", "FALSE", "0", string.Empty, string.Empty, string.Empty, "Tutorial", "Wake Up", "TID0", string.Empty, "LID1", "TRUE", "0", "0", "FALSE", "TRUE", string.Empty, string.Empty, string.Empty));

			Rows.Add(new LevelDatasRow("LID1", "1", "███████████\n█....█....█\n¤....█....>\n█.........█\n███████████", "1", "0", "30", "FALSE", "0", string.Empty, string.Empty, string.Empty, "Tutorial", "Around The Wall", "TID0", string.Empty, string.Empty, "TRUE", "0", "0", "FALSE", "TRUE", string.Empty, string.Empty, string.Empty));
		}

		public LevelDatasRow GetRow(rowIds in_RowID)
		{
			LevelDatasRow row = null;
			try
			{
				row = Rows[(int)in_RowID];
			}
			catch (ArgumentException ex)
			{
				Debug.LogError(in_RowID + " not found: " + ex.Message);
			}
			return row;
		}

		// An unknown name is logged and returns null.
		public LevelDatasRow GetRow(string in_RowString)
		{
			LevelDatasRow row = null;
			try
			{
				row = Rows[(int)System.Enum.Parse(typeof(rowIds), in_RowString)];
			}
			catch (System.ArgumentException)
			{
				Debug.LogError(in_RowString + " is not a member of the rowIds enumeration.");
			}
			return row;
		}
	}
}
