/*
 * Holds the star-reward rows in one shared instance, built by the private constructor and
 * returned by Instance. Rows are in ascending order of stars, which Gameplay relies on: the
 * first row above the player's star count sets the next goal. The enum, the name array and the
 * order of the Rows.Add calls must stay in step.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Google2u
{
	public sealed class RewardsData : IGoogle2uDB
	{
		private class NestedRewardsData
		{
			internal static readonly RewardsData instance = new RewardsData();
		}

		public enum rowIds
		{
			RID0,
			RID1,
			RID2,
			RID3
		}

		public string[] rowNames = {"RID0"
,"RID1"
,"RID2"
,"RID3"
};

		public List<RewardsDataRow> Rows = new List<RewardsDataRow>();

		public static RewardsData Instance
		{
			get
			{
				return NestedRewardsData.instance;
			}
		}

		private RewardsData()
		{
			// Arguments follow the row constructor: id, collectibles, rewardKey.
			Rows.Add(new RewardsDataRow("RID0", "3", "1"));

			Rows.Add(new RewardsDataRow("RID1", "6", "1"));

			Rows.Add(new RewardsDataRow("RID2", "9", "1"));

			Rows.Add(new RewardsDataRow("RID3", "12", "2"));
		}

		// An unknown name is logged and returns null.
		public RewardsDataRow GetRow(string in_RowString)
		{
			RewardsDataRow row = null;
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
