/*
 * Holds the level-selector rows in one shared instance, built by the private constructor from
 * literal cell text and returned by Instance. A row's position in Rows equals its rowIds value
 * and its position in rowNames. In a selector map the n-th '♦' (from the top row, left to right)
 * walks into the n-th level of levelList and the n-th '♠' shows that level's information. Each
 * '♠' stands right above its '♦', a notch in the bottom wall, so a '♦' is only entered from its
 * '♠' (stepping down), and a player coming back from a level lands on that '♠'. doors holds the
 * key cost of each door ('=' key door, '≈' premium door) in map reading order, the order of
 * their tag ids ("SID0d0" is the first door). links pairs a map char with the selector it leads
 * to ("A:SID9"); both selectors carry that char on the edges they meet at, so the player steps
 * straight across. The store's premium door is "SID9d0". The enum, the name array and the order of the Rows.Add calls must stay in step.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Google2u
{
	public sealed class LevelSelectorDatas : IGoogle2uDB
	{
		private class NestedLevelSelectorDatas
		{
			internal static readonly LevelSelectorDatas instance = new LevelSelectorDatas();
		}

		public enum rowIds
		{
			SID0,
			SID1,
			SID9
		}

		public string[] rowNames = {"SID0"
,"SID1"
,"SID9"
};

		public List<LevelSelectorDatasRow> Rows = new List<LevelSelectorDatasRow>();

		public static LevelSelectorDatas Instance
		{
			get
			{
				return NestedLevelSelectorDatas.instance;
			}
		}

		private LevelSelectorDatas()
		{
			// Arguments follow the row constructor: id, uid, pack, Comment, level, key, theme,
			// prefab, links, levelList, savebot, progress, doors, Temple, Door, follow, persistent,
			// padding.
			Rows.Add(new LevelSelectorDatasRow("SID0", "0", "Tutorial", "First levels", "█B█████████████\n█......█...█..█\n¤.♠.♠..=.♠....A\n██♦█♦████♦█████", "0", "TID0", string.Empty, "A:SID9|B:SID1", "LID0|LID6|LID7", string.Empty, string.Empty, "1", "FALSE", "0", "FALSE", "FALSE", string.Empty));

			Rows.Add(new LevelSelectorDatasRow("SID1", "1", "Garden", "Puzzle levels", "██████████\n¤.♠.♠.♠.♠█\n█B♦█♦█♦█♦█", "0", "TID0", string.Empty, "B:SID0", "LID10|LID16|LID20|LID24", string.Empty, string.Empty, string.Empty, "FALSE", "0", "FALSE", "FALSE", string.Empty));

			Rows.Add(new LevelSelectorDatasRow("SID9", "9", "Tutorial", "Extra levels", "███████\n¤..█..█\nA..≈.♠█\n█████♦█", "0", "TID0", string.Empty, "A:SID0", "LID8", string.Empty, string.Empty, "1", "FALSE", "0", "FALSE", "FALSE", string.Empty));
		}

		// An unknown name is logged and returns null.
		public LevelSelectorDatasRow GetRow(string in_RowString)
		{
			LevelSelectorDatasRow row = null;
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
