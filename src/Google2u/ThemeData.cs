/*
 * Holds the colour-theme rows in one shared instance, built by the private constructor from
 * literal cell text and returned by Instance. A row's position in Rows equals its rowIds value
 * and its position in rowNames. The enum, the name array and the order of the Rows.Add calls
 * must stay in step.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Google2u
{
	public sealed class ThemeData : IGoogle2uDB
	{
		private class NestedThemeData
		{
			internal static readonly ThemeData instance = new ThemeData();
		}

		public enum rowIds
		{
			TID0
		}

		public string[] rowNames = {"TID0"
};

		public List<ThemeDataRow> Rows = new List<ThemeDataRow>();

		public static ThemeData Instance
		{
			get
			{
				return NestedThemeData.instance;
			}
		}

		private ThemeData()
		{
			// Arguments follow the row constructor: id, uid, name, ambiantSky, ambiantEquator,
			// ambiantGround, lightColor, floorColor, thumbsColor.
			Rows.Add(new ThemeDataRow("TID0", "0", "Default", "180, 200, 230, 255", "120, 140, 170, 255", "60, 70, 90, 255", "255, 244, 214, 255", "200, 190, 170, 255", "80, 120, 160, 255"));
		}

		// An unknown name is logged and returns null.
		public ThemeDataRow GetRow(string in_RowString)
		{
			ThemeDataRow row = null;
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
