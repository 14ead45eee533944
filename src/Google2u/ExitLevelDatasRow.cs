/*
 * Turns one spreadsheet row of exit-level text into typed fields and reads those fields back as
 * strings. The constructor parses all twelve columns once. A value that will not convert is logged
 * through Debug.LogError and the field keeps its default, so loading carries on. Three columns are
 * '|'-separated lists and padding is a comma-separated list of floats. The indexer,
 * GetStringDataByIndex and GetStringData expose the same columns by position or by name through
 * IGoogle2uRow. Column order differs from the corner rows: theme comes before prefab.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Google2u
{	
	[Serializable]
	public class ExitLevelDatasRow : IGoogle2uRow
	{
		public int _uid;
		public string _pack;
		public string _level;
		public string _theme;
		public List<string> _prefab = new List<string>();
		public List<string> _links = new List<string>();
		public List<string> _bonus = new List<string>();
		public bool _autoClose;
		public bool _follow;
		public int _difficulty;
		public List<float> _padding = new List<float>();
		public string _messages;
	
		/// <summary>
		/// Parameters follow the column order used by the index switch below, and every string must
		/// be non-null because each one is trimmed or split directly.
		/// </summary>
		public ExitLevelDatasRow(string __ID, string __uid, string __pack, string __level, string __theme, string __prefab, string __links, string __bonus, string __autoClose, string __follow, string __difficulty, string __padding, string __messages)
		{
			int tmp_uid;
			// A uid that fails to parse only logs and leaves _uid at 0.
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
        	this._theme = __theme.Trim();
        	// Prefab, links and bonus share one rule: split on '|', drop empty pieces, trim the
        	// rest, so " x || y " gives ["x","y"] and an empty cell gives an empty list.
        	string[] prefabArray = __prefab.Split("|".ToCharArray(), System.StringSplitOptions.RemoveEmptyEntries);
			for (int i = 0; i < prefabArray.Length; i++)
			{
				this._prefab.Add(prefabArray[i].Trim());
			}
        	string[] linksArray = __links.Split("|".ToCharArray(), System.StringSplitOptions.RemoveEmptyEntries);
			for (int i = 0; i < linksArray.Length; i++)
			{
				this._links.Add(linksArray[i].Trim());
			}
        	string[] bonusArray = __bonus.Split("|".ToCharArray(), System.StringSplitOptions.RemoveEmptyEntries);
			for (int i = 0; i < bonusArray.Length; i++)
			{
				this._bonus.Add(bonusArray[i].Trim());
			}
			bool tmp_autoClose;
			// Boolean.TryParse ignores case, so "TRUE", "true" and "True" all parse; anything else
			// logs and leaves false.
			if (Boolean.TryParse(__autoClose, out tmp_autoClose))
			{
				this._autoClose = tmp_autoClose;
			}
			else
			{
				Debug.LogError("Failed To Convert _autoClose string: " + __autoClose + " to bool");
			}
			bool tmp_follow;
			// Same rule as autoClose: unparseable text logs and leaves _follow false.
			if (Boolean.TryParse(__follow, out tmp_follow))
			{
				this._follow = tmp_follow;
			}
			else
			{
				Debug.LogError("Failed To Convert _follow string: " + __follow + " to bool");
			}
			int tmp_difficulty;
			// A failed difficulty parse leaves 0, which reads the same as a real difficulty of 0.
			if (Int32.TryParse(__difficulty, out tmp_difficulty))
			{
				this._difficulty = tmp_difficulty;
			}
			else
			{
				Debug.LogError("Failed To Convert _difficulty string: " + __difficulty + " to int");
			}
			float tmp_padding;
			// Each comma-separated piece is parsed with float.TryParse in the current culture.
			string[] paddingArray =__padding.Split(",".ToCharArray(), System.StringSplitOptions.RemoveEmptyEntries);
			for (int i = 0; i < paddingArray.Length; i++)
			{
				if (float.TryParse(paddingArray[i],  out tmp_padding))
				{
					_padding.Add(tmp_padding);
				}
				else
				{
					// NaN holds the failed entry's slot, so "2,?,4" gives [2, NaN, 4] and the
					// indexes still line up with the text.
					_padding.Add(float.NaN);
					Debug.LogError("Failed To Convert _padding string: " + paddingArray[i] + " to float");
				}
			}
        	this._messages = __messages.Trim();
		}
	
		/// <summary>
		/// Twelve data columns, matching cases 0 to 11 below; the row id is not counted.
		/// </summary>
		public int Length
		{
			get { return 12; }
		}
	
		public string this[int i]
		{
			get { return GetStringDataByIndex(i); }
		}
		
		/// <summary>
		/// Index order is uid, pack, level, theme, prefab, links, bonus, autoClose, follow,
		/// difficulty, padding, messages; any other index returns an empty string.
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
					returnVal = this._theme.ToString();
					break;
				case 4:
					returnVal = string.Join("|", this._prefab);
					break;
				case 5:
					returnVal = string.Join("|", this._links);
					break;
				case 6:
					returnVal = string.Join("|", this._bonus);
					break;
				case 7:
					returnVal = this._autoClose.ToString();
					break;
				case 8:
					returnVal = this._follow.ToString();
					break;
				case 9:
					returnVal = this._difficulty.ToString();
					break;
				case 10:
					returnVal = string.Join(",", this._padding);
					break;
				case 11:
					returnVal = this._messages.ToString();
					break;
			}
			return returnVal;
		}
		
		/// <summary>
		/// Names match exactly and case-sensitively, so "Difficulty" does not find difficulty and
		/// returns an empty string.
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
				case "theme":
					returnVal = this._theme.ToString();
					break;
				case "prefab":
					returnVal = string.Join("|", this._prefab);
					break;
				case "links":
					returnVal = string.Join("|", this._links);
					break;
				case "bonus":
					returnVal = string.Join("|", this._bonus);
					break;
				case "autoClose":
					returnVal = this._autoClose.ToString();
					break;
				case "follow":
					returnVal = this._follow.ToString();
					break;
				case "difficulty":
					returnVal = this._difficulty.ToString();
					break;
				case "padding":
					returnVal = string.Join(",", this._padding);
					break;
				case "messages":
					returnVal = this._messages.ToString();
					break;
			}
			return returnVal;
		}
		
		/// <summary>
		/// Writes each column as "{name : value} " in index order, leaving a trailing space.
		/// </summary>
		public override string ToString()
		{
			string returnVal = string.Empty;
			returnVal += "{uid : " + this._uid.ToString() + "} ";
			returnVal += "{pack : " + this._pack.ToString() + "} ";
			returnVal += "{level : " + this._level.ToString() + "} ";
			returnVal += "{theme : " + this._theme.ToString() + "} ";
			returnVal += "{prefab : " + string.Join("|", this._prefab) + "} ";
			returnVal += "{links : " + string.Join("|", this._links) + "} ";
			returnVal += "{bonus : " + string.Join("|", this._bonus) + "} ";
			returnVal += "{autoClose : " + this._autoClose.ToString() + "} ";
			returnVal += "{follow : " + this._follow.ToString() + "} ";
			returnVal += "{difficulty : " + this._difficulty.ToString() + "} ";
			returnVal += "{padding : " + string.Join(",", this._padding) + "} ";
			returnVal += "{messages : " + this._messages.ToString() + "} ";
			return returnVal;
		}
	}
}
