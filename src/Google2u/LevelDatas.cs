/*
 * Holds the puzzle-level rows in one shared instance, built by the private constructor from
 * literal cell text and returned by Instance. A row's position in Rows equals its rowIds value
 * and its position in rowNames; its uid is the number in its name ("LID<uid>"), and numbers may
 * be skipped (the level rewards in Gameplay are keyed to LID10, LID16, LID20 and LID24).
 * Maps use '█' walls, '.' floor, '¤' the entry on the left edge (the cell right of it is floor,
 * since the first automatic move is to the right) and '>' the exit on the right edge. blockMoves
 * is the fewest pushes that solve the level (the PerfectMove limit), movesMin the fewest moves,
 * time the TimeAttack seconds; the collectibe cells hold the stars (Adventure) and the coins
 * (CollectMania). Each level's solution and dead-end hashes are in
 * StreamingAssets/LevelStates/<uid>.bytes, made from these maps: a changed map no longer matches
 * its file's hash, and the file is ignored until it is made again.
 * The enum, the name array and the order of the Rows.Add calls must stay in step.
 */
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
			LID1,
			LID2,
			LID3,
			LID4,
			LID5,
			LID6,
			LID7,
			LID8,
			LID10,
			LID16,
			LID20,
			LID24
		}

		public string[] rowNames = {"LID0"
,"LID1"
,"LID2"
,"LID3"
,"LID4"
,"LID5"
,"LID6"
,"LID7"
,"LID8"
,"LID10"
,"LID16"
,"LID20"
,"LID24"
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
			Rows.Add(new LevelDatasRow("LID0", "0", "██████████\n█████....>\n¤..#.....█\n██████████", "0", "10", "60", "FALSE", "3", string.Empty, "2:2|6:1|8:1", string.Empty, "Tutorial", "Wake Up", "TID0", string.Empty, "LID1", "TRUE", "0", "0", "FALSE", "TRUE", string.Empty, string.Empty, string.Empty));

			Rows.Add(new LevelDatasRow("LID1", "1", "███████████\n████..█.█.█\n¤.##...$..>\n████....█.█\n███████████", "1", "12", "60", "TRUE", "4", string.Empty, string.Empty, string.Empty, "Tutorial", "Side Step", "TID0", string.Empty, "LID2", "TRUE", "0", "0", "FALSE", "TRUE", string.Empty, string.Empty, string.Empty));

			Rows.Add(new LevelDatasRow("LID2", "2", "████████████\n█±.███.....█\n¤.§§¥.....+>\n█Ŧ%%██.....█\n████████████", "1", "13", "60", "TRUE", "6", string.Empty, string.Empty, string.Empty, "Tutorial", "Chain", "TID0", string.Empty, "LID3", "TRUE", "0", "0", "FALSE", "TRUE", string.Empty, string.Empty, string.Empty));

			Rows.Add(new LevelDatasRow("LID3", "3", "███████████\n█¢....█↓..█\n¤...←↕..↔↑>\n█.→.█.█...█\n███████████", "1", "14", "60", "TRUE", "2", string.Empty, string.Empty, string.Empty, "Tutorial", "One Way", "TID0", string.Empty, "LID4", "TRUE", "0", "0", "FALSE", "TRUE", string.Empty, string.Empty, string.Empty));

			Rows.Add(new LevelDatasRow("LID4", "4", "█████████\n█....©█.█\n¤..◊..●.>\n█.....●.█\n█████████", "1", "10", "60", "TRUE", "3", string.Empty, string.Empty, string.Empty, "Tutorial", "Temple", "TID0", string.Empty, "LID5", "TRUE", "0", "0", "FALSE", "TRUE", string.Empty, string.Empty, string.Empty));

			Rows.Add(new LevelDatasRow("LID5", "5", "███████████\n█.@.█↟█.█.█\n¤...ƒ..$↠.>\n█...█↞↡.█.█\n███████████", "1", "15", "60", "FALSE", "1", string.Empty, string.Empty, string.Empty, "Tutorial", "Hot Path", "TID0", string.Empty, "LID6", "TRUE", "0", "0", "FALSE", "TRUE", string.Empty, string.Empty, string.Empty));

			Rows.Add(new LevelDatasRow("LID6", "6", "██████████\n█...█.█..█\n¤.%...±..>\n█...█..█.█\n██████████", "2", "13", "60", "TRUE", "3", "Garden", "1:3|5:1|7:1", string.Empty, "Garden", "Blind Alley", "TID0", string.Empty, "LID7", "TRUE", "0", "0", "FALSE", "TRUE", string.Empty, string.Empty, string.Empty));

			Rows.Add(new LevelDatasRow("LID7", "7", "██████████\n█..█..█.██\n¤..#...£.>\n█..█....██\n██████████", "2", "11", "20", "TRUE", "3", string.Empty, "1:1|4:1|5:3", string.Empty, "Garden", "Counted", "TID0", string.Empty, string.Empty, "TRUE", "0", "0", "FALSE", "TRUE", string.Empty, string.Empty, string.Empty));

			Rows.Add(new LevelDatasRow("LID8", "8", "████████\n█...█..█\n¤.+.%..>\n█...█..█\n████████", "2", "11", "60", "TRUE", "3", string.Empty, "1:1|1:3|6:1", string.Empty, "Garden", "Bonus", "TID0", string.Empty, string.Empty, "TRUE", "0", "0", "FALSE", "TRUE", string.Empty, string.Empty, string.Empty));

			Rows.Add(new LevelDatasRow("LID10", "10", "█████\n██..>\n¤.#.█\n█████", "2", "5", "60", "FALSE", "1", string.Empty, string.Empty, string.Empty, "Garden", "One Push", "TID0", string.Empty, "LID16", "TRUE", "0", "0", "FALSE", "TRUE", string.Empty, string.Empty, string.Empty));

			Rows.Add(new LevelDatasRow("LID16", "16", "█████\n¤.#.█\n██..>\n█████", "2", "5", "60", "FALSE", "1", string.Empty, string.Empty, string.Empty, "Garden", "Step Down", "TID0", string.Empty, "LID20", "TRUE", "0", "0", "FALSE", "TRUE", string.Empty, string.Empty, string.Empty));

			Rows.Add(new LevelDatasRow("LID20", "20", "█████\n██..>\n¤.#.█\n█████", "2", "5", "60", "FALSE", "1", string.Empty, string.Empty, string.Empty, "Garden", "Gift", "TID0", string.Empty, "LID24", "TRUE", "0", "0", "FALSE", "TRUE", string.Empty, string.Empty, string.Empty));

			Rows.Add(new LevelDatasRow("LID24", "24", "█████\n¤.#.█\n██..>\n█████", "2", "5", "60", "FALSE", "1", string.Empty, string.Empty, string.Empty, "China", "Far Gate", "TID0", string.Empty, string.Empty, "TRUE", "0", "0", "FALSE", "TRUE", string.Empty, string.Empty, string.Empty));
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
