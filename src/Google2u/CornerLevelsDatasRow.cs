/*
 * Turns one spreadsheet row of corner-level text into typed fields and reads those fields back as
 * strings. The constructor parses every column once. When a value will not convert, it logs
 * through Debug.LogError and keeps the field's default, so one bad cell never stops a table from
 * loading. The indexer, GetStringDataByIndex and GetStringData then expose the same nine columns
 * by position or by column name, which lets generic code walk any row through IGoogle2uRow.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Google2u
{	
	[Serializable]
	public class CornerLevelsDatasRow : IGoogle2uRow
	{
		public int _uid;
		public string _pack;
		public string _level;
		public List<string> _prefab = new List<string>();
		public string _theme;
		public bool _autoClose;
		public List<float> _padding = new List<float>();
		public string _messages;
		public bool _follow;
	
		/// <summary>
		/// Every string argument must be non-null, because each one is trimmed or split directly;
		/// the shown table passes string.Empty for blank cells.
		/// </summary>
		public CornerLevelsDatasRow(string __ID, string __uid, string __pack, string __level, string __prefab, string __theme, string __autoClose, string __padding, string __messages, string __follow)
		{
			int tmp_uid;
			// A uid that fails to parse only logs and leaves _uid at 0, so two bad rows would both
			// report uid 0.
			if (Int32.TryParse(__uid, out tmp_uid))
			{
				this._uid = tmp_uid;
			}
			else
			{
				Debug.LogError("Failed To Convert _uid string: " + __uid + " to int");
			}
		
        	this._pack = __pack.Trim();
        	this._level = __level.Trim();
        	// Prefab names are split on '|' with empty pieces dropped, then trimmed, so "a| b||c"
        	// gives ["a","b","c"] and an empty cell gives an empty list.
        	string[] prefabArray = __prefab.Split("|".ToCharArray(), System.StringSplitOptions.RemoveEmptyEntries);
			for (int i = 0; i < prefabArray.Length; i++)
			{
				this._prefab.Add(prefabArray[i].Trim());
			}
        	this._theme = __theme.Trim();
			bool tmp_autoClose;
			// Boolean.TryParse ignores case, so the table's "FALSE" parses to false; any text it
			// cannot parse also leaves false, plus a log line.
			if (Boolean.TryParse(__autoClose, out tmp_autoClose))
			{
				this._autoClose = tmp_autoClose;
			}
			else
			{
				Debug.LogError("Failed To Convert _autoClose string: " + __autoClose + " to bool");
			}
			float tmp_padding;
			// Padding is comma-separated, and each piece goes through float.TryParse, which reads
			// numbers in the current culture.
			string[] paddingArray =__padding.Split(",".ToCharArray(), System.StringSplitOptions.RemoveEmptyEntries);
			for (int i = 0; i < paddingArray.Length; i++)
			{
				if (float.TryParse(paddingArray[i],  out tmp_padding))
				{
					_padding.Add(tmp_padding);
				}
				else
				{
					// NaN keeps the failed entry's slot, so list positions still match the text:
					// "1,x,3" becomes [1, NaN, 3].
					_padding.Add(float.NaN);
					Debug.LogError("Failed To Convert _padding string: " + paddingArray[i] + " to float");
				}
			}
        	this._messages = __messages.Trim();
			bool tmp_follow;
			if (Boolean.TryParse(__follow, out tmp_follow))
			{
				this._follow = tmp_follow;
			}
			else
			{
				Debug.LogError("Failed To Convert _follow string: " + __follow + " to bool");
			}
		}
	
		/// <summary>
		/// Nine data columns, matching cases 0 to 8 below; the row id is not one of them.
		/// </summary>
		public int Length
		{
			get { return 9; }
		}
	
		public string this[int i]
		{
			get { return GetStringDataByIndex(i); }
		}
		
		/// <summary>
		/// Index order is uid, pack, level, prefab, theme, autoClose, padding, messages, follow;
		/// any other index returns an empty string.
		/// </summary>
		public string GetStringDataByIndex(int index)
		{
			string returnVal = string.Empty;
			switch(index)
			{
				case 0:
					returnVal = this._uid.ToString();
					break;
				case 1:
					returnVal = this._pack.ToString();
					break;
				case 2:
					returnVal = this._level.ToString();
					break;
				case 3:
					returnVal = string.Join("|", this._prefab);
					break;
				case 4:
					returnVal = this._theme.ToString();
					break;
				case 5:
					returnVal = this._autoClose.ToString();
					break;
				case 6:
					returnVal = string.Join(",", this._padding);
					break;
				case 7:
					returnVal = this._messages.ToString();
					break;
				case 8:
					returnVal = this._follow.ToString();
					break;
			}
			return returnVal;
		}
		
		/// <summary>
		/// Column names match exactly and case-sensitively; an unknown name returns an empty string
		/// rather than throwing.
		/// </summary>
		public string GetStringData(string colID)
		{
		string returnVal = string.Empty;
			switch(colID)
			{
				case "uid":
					returnVal = this._uid.ToString();
					break;
				case "pack":
					returnVal = this._pack.ToString();
					break;
				case "level":
					returnVal = this._level.ToString();
					break;
				case "prefab":
					returnVal = string.Join("|", this._prefab);
					break;
				case "theme":
					returnVal = this._theme.ToString();
					break;
				case "autoClose":
					returnVal = this._autoClose.ToString();
					break;
				case "padding":
					returnVal = string.Join(",", this._padding);
					break;
				case "messages":
					returnVal = this._messages.ToString();
					break;
				case "follow":
					returnVal = this._follow.ToString();
					break;
			}
			return returnVal;
		}
		
		/// <summary>
		/// Each column is written as "{name : value} " in index order, so the result ends with a
		/// space.
		/// </summary>
		public override string ToString()
		{
			string returnVal = string.Empty;
			returnVal += "{uid : " + this._uid.ToString() + "} ";
			returnVal += "{pack : " + this._pack.ToString() + "} ";
			returnVal += "{level : " + this._level.ToString() + "} ";
			returnVal += "{prefab : " + string.Join("|", this._prefab) + "} ";
			returnVal += "{theme : " + this._theme.ToString() + "} ";
			returnVal += "{autoClose : " + this._autoClose.ToString() + "} ";
			returnVal += "{padding : " + string.Join(",", this._padding) + "} ";
			returnVal += "{messages : " + this._messages.ToString() + "} ";
			returnVal += "{follow : " + this._follow.ToString() + "} ";
			return returnVal;
		}
	}
}
