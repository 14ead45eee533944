/*
 * Holds the sixteen corner-level rows in one shared instance, which the private constructor builds
 * from literal cell text and Instance returns. A row's position in Rows equals the numeric value
 * of its rowIds member and its position in rowNames. Lookups therefore cast an id, or parse a name
 * into one, and index the list directly. A name that is not a rowIds member is logged and yields
 * null. The enum, the name array and the order of the Rows.Add calls must stay in step, so adding
 * a row means extending all three.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Google2u
{
	public sealed class CornerLevelsDatas : IGoogle2uDB
	{
		/// <summary>
		/// Holder class whose static readonly field the runtime initialises exactly once, giving a
		/// single table without explicit locking.
		/// </summary>
		private class NestedCornerLevelsDatas
		{
			internal static readonly CornerLevelsDatas instance = new CornerLevelsDatas();
		}
	
		/// <summary>
		/// Members take the values 0 to 15 in declaration order, and those values are used directly
		/// as indexes into Rows.
		/// </summary>
		public enum rowIds
		{
	
		CID0,
		CID1,
		CID2,
		CID3,
		CID4,
		CID5,
		CID6,
		CID7,
		CID8,
		CID9,
		CID10,
		CID11,
		CID12,
		CID13,
		CID14,
		CID15
	
		}
		
		/// <summary>
		/// Same names in the same order as rowIds, so rowNames[i] names the row stored at Rows[i].
		/// </summary>
		public string[] rowNames = {"CID0"
,"CID1"
,"CID2"
,"CID3"
,"CID4"
,"CID5"
,"CID6"
,"CID7"
,"CID8"
,"CID9"
,"CID10"
,"CID11"
,"CID12"
,"CID13"
,"CID14"
,"CID15"
};
		
		/// <summary>
		/// Filled by the constructor in rowIds order; reordering the Add calls would make every id
		/// return the wrong row.
		/// </summary>
		public List<CornerLevelsDatasRow> Rows = new List<CornerLevelsDatasRow>();
    public static CornerLevelsDatas Instance
    {
        get
        {
            return NestedCornerLevelsDatas.instance;
        }
    }	
	
		/// <summary>
		/// Private, so Instance is the only way to obtain the table.
		/// </summary>
		private CornerLevelsDatas()
		{
	
		// Arguments follow the row constructor: id, uid, pack, the level grid with its lines
		// joined by '\n', prefab, theme, autoClose, padding, messages, follow. Blank cells pass
		// string.Empty, so prefab and padding become empty lists and messages an empty string.
		Rows.Add(new CornerLevelsDatasRow("CID0", "0", "UU", "█.████████████████.█\n█.████████████████.█\n█.████████████████.█\n█.████████████████.█\n█.████████████████.█\n█¤................>█\n████████████████████", string.Empty, string.Empty, "FALSE", string.Empty, string.Empty, "FALSE"));
	
		Rows.Add(new CornerLevelsDatasRow("CID1", "1", "DD", "█████████████████████\n█¤.................>█\n█.█████████████████.█\n█.█████████████████.█\n█.█████████████████.█\n█.█████████████████.█\n█.█████████████████.█", string.Empty, string.Empty, "FALSE", string.Empty, string.Empty, "FALSE"));
	
		Rows.Add(new CornerLevelsDatasRow("CID2", "2", "LL", "███████████████\n.............>█\n█████████████.█\n█████████████.█\n█████████████.█\n█████████████.█\n█████████████.█\n█████████████.█\n█████████████.█\n█████████████.█\n.............¤█\n███████████████", string.Empty, string.Empty, "FALSE", string.Empty, string.Empty, "FALSE"));
	
		Rows.Add(new CornerLevelsDatasRow("CID3", "3", "RR", "█████████████████\n█¤...............\n█.███████████████\n█.███████████████\n█.███████████████\n█.███████████████\n█.███████████████\n█.███████████████\n█.███████████████\n█>...............\n█████████████████", string.Empty, string.Empty, "FALSE", string.Empty, string.Empty, "FALSE"));
	
		Rows.Add(new CornerLevelsDatasRow("CID4", "4", "UD", "█████████.█\n█████████.█\n█████████.█\n█>.......¤█\n█.█████████\n█.█████████\n█.█████████", string.Empty, string.Empty, "FALSE", string.Empty, string.Empty, "FALSE"));
	
		Rows.Add(new CornerLevelsDatasRow("CID5", "5", "DU", "█.████████\n█.████████\n█.████████\n█.████████\n█>......¤█\n████████.█\n████████.█\n████████.█\n████████.█", string.Empty, string.Empty, "FALSE", string.Empty, string.Empty, "FALSE"));
	
		Rows.Add(new CornerLevelsDatasRow("CID6", "6", "LR", "███████████\n.....¤█████\n█████.█████\n█████.█████\n█████>.....\n███████████", string.Empty, string.Empty, "FALSE", string.Empty, string.Empty, "FALSE"));
	
		Rows.Add(new CornerLevelsDatasRow("CID7", "7", "RL", "███████████\n████¤......\n████.██████\n████.██████\n....>██████\n███████████", string.Empty, string.Empty, "FALSE", string.Empty, string.Empty, "FALSE"));
	
		Rows.Add(new CornerLevelsDatasRow("CID8", "8", "UL", "████████.█\n████████.█\n████████.█\n████████.█\n████████.█\n........¤█\n██████████", string.Empty, string.Empty, "FALSE", string.Empty, string.Empty, "FALSE"));
	
		Rows.Add(new CornerLevelsDatasRow("CID9", "9", "UR", "█.███████\n█.███████\n█.███████\n█.███████\n█.███████\n█¤.......\n█████████", string.Empty, string.Empty, "FALSE", string.Empty, string.Empty, "FALSE"));
	
		Rows.Add(new CornerLevelsDatasRow("CID10", "10", "DL", "█████████\n.......¤█\n███████.█\n███████.█\n███████.█\n███████.█", string.Empty, string.Empty, "FALSE", string.Empty, string.Empty, "FALSE"));
	
		Rows.Add(new CornerLevelsDatasRow("CID11", "11", "DR", "█████████\n█¤.......\n█.███████\n█.███████\n█.███████\n█.███████\n█.███████", string.Empty, string.Empty, "FALSE", string.Empty, string.Empty, "FALSE"));
	
		Rows.Add(new CornerLevelsDatasRow("CID12", "12", "LU", "███████.█\n███████.█\n███████.█\n███████.█\n███████.█\n.......¤█\n█████████", string.Empty, string.Empty, "FALSE", string.Empty, string.Empty, "FALSE"));
	
		Rows.Add(new CornerLevelsDatasRow("CID13", "13", "LD", "█████████\n.......¤█\n███████.█\n███████.█\n███████.█\n███████.█\n███████.█", string.Empty, string.Empty, "FALSE", string.Empty, string.Empty, "FALSE"));
	
		Rows.Add(new CornerLevelsDatasRow("CID14", "14", "RU", "█.███████\n█.███████\n█.███████\n█.███████\n█.███████\n█¤.......\n█████████", string.Empty, string.Empty, "FALSE", string.Empty, string.Empty, "FALSE"));
	
		Rows.Add(new CornerLevelsDatasRow("CID15", "15", "RD", "█████████\n█¤.......\n█.███████\n█.███████\n█.███████\n█.███████\n█.███████", string.Empty, string.Empty, "FALSE", string.Empty, string.Empty, "FALSE"));
	
		}
		
		/// <summary>
		/// Enum.Parse turns the name into its rowIds value: "CID3" gives 3 and so Rows[3], the row
		/// with uid 3 and pack "RR". A name outside the enum throws ArgumentException, which is
		/// caught and logged, leaving null as the result.
		/// </summary>
		public IGoogle2uRow GetGenRow(string in_RowString)
		{
			IGoogle2uRow row = null;
			try
			{
				row = Rows[(int)System.Enum.Parse(typeof(rowIds), in_RowString)];
			}
			catch(System.ArgumentException)
			{
				Debug.LogError(in_RowString + " is not a member of the rowIds enumeration.");
			}
			return row;
		}
		
		/// <summary>
		/// The cast id is the list index, so CID0 through CID15 map to Rows[0] through Rows[15].
		/// </summary>
		public IGoogle2uRow GetGenRow(rowIds in_RowID)
		{
			IGoogle2uRow row = null;
			try
			{
				row = Rows[(int)in_RowID];
			}
			catch (KeyNotFoundException ex)
			{
				Debug.LogError(in_RowID + " not found: " + ex.Message);
			}
			return row;
		}
		
		/// <summary>
		/// Same lookup as the rowIds overload of GetGenRow, but typed as CornerLevelsDatasRow so
		/// callers can read fields without casting.
		/// </summary>
		public CornerLevelsDatasRow GetRow(rowIds in_RowID)
		{
			CornerLevelsDatasRow row = null;
			try
			{
				row = Rows[(int)in_RowID];
			}
			catch (KeyNotFoundException ex)
			{
				Debug.LogError(in_RowID + " not found: " + ex.Message);
			}
			return row;
		}
		
		/// <summary>
		/// String counterpart of GetRow; an unknown name is logged and returns null, so callers
		/// need a null check.
		/// </summary>
		public CornerLevelsDatasRow GetRow(string in_RowString)
		{
			CornerLevelsDatasRow row = null;
			try
			{
				row = Rows[(int)System.Enum.Parse(typeof(rowIds), in_RowString)];
			}
			catch(System.ArgumentException)
			{
				Debug.LogError(in_RowString + " is not a member of the rowIds enumeration.");
			}
			return row;
		}
		
	}
}
