/*
 * Turns one spreadsheet row of theme text into typed fields. Colour cells hold "r, g, b, a" on a
 * 0-255 scale (alpha may be left out and then means 255), the format ThemeColorsHelper prints
 * for the scene lighting: ambient sky, equator and ground, main light, floor, plus the colour of
 * the level thumbnails. A value that will not convert is logged through Debug.LogError and the
 * field keeps its default, so one bad cell never stops the table from loading.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Google2u
{
	[Serializable]
	public class ThemeDataRow : IGoogle2uRow
	{
		public int _uid;
		public string _name;
		public Color _ambiantSky;
		public Color _ambiantEquator;
		public Color _ambiantGround;
		public Color _lightColor;
		public Color _floorColor;
		public Color _thumbsColor;

		public ThemeDataRow(string __ID, string __uid, string __name, string __ambiantSky, string __ambiantEquator, string __ambiantGround, string __lightColor, string __floorColor, string __thumbsColor)
		{
			int tmp_uid;
			if (Int32.TryParse(__uid, out tmp_uid))
			{
				this._uid = tmp_uid;
			}
			else
			{
				Debug.LogError("Failed To Convert _uid string: " + __uid + " to int");
			}
			this._name = __name.Trim();
			ParseColor("_ambiantSky", __ambiantSky, ref this._ambiantSky);
			ParseColor("_ambiantEquator", __ambiantEquator, ref this._ambiantEquator);
			ParseColor("_ambiantGround", __ambiantGround, ref this._ambiantGround);
			ParseColor("_lightColor", __lightColor, ref this._lightColor);
			ParseColor("_floorColor", __floorColor, ref this._floorColor);
			ParseColor("_thumbsColor", __thumbsColor, ref this._thumbsColor);
		}

		// "127, 63, 255, 255" gives (0.498, 0.247, 1, 1); three or four numbers are accepted.
		private static void ParseColor(string column, string text, ref Color color)
		{
			string[] parts = text.Split(",".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
			if (parts.Length != 3 && parts.Length != 4)
			{
				Debug.LogError("Failed To Convert " + column + " string: " + text + " to Color");
				return;
			}
			float[] values = { 0f, 0f, 0f, 255f };
			for (int i = 0; i < parts.Length; i++)
			{
				if (!float.TryParse(parts[i].Trim(), out values[i]))
				{
					Debug.LogError("Failed To Convert " + column + " string: " + text + " to Color");
					return;
				}
			}
			color = new Color(values[0] / 255f, values[1] / 255f, values[2] / 255f, values[3] / 255f);
		}
	}
}
