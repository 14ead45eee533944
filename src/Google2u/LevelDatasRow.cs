/*
 * Turns one row of 24 strings into typed fields for a level: integers, booleans, a float, trimmed
 * text, '|'-separated string lists and a ','-separated float list. The constructor parses every
 * value once. A scalar value that fails to parse is reported with Debug.LogError and its field
 * keeps its default, so construction carries on past bad data. Afterwards the row is read back as
 * text by column position (GetStringDataByIndex and the indexer), by column name (GetStringData)
 * or all at once (ToString). Each of these renders the 23 stored columns in the same order.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

namespace Google2u {
    /// <summary>
    /// [Serializable] lets Unity serialize the public fields. The lists are created at declaration
    /// so the constructor can append to them directly.
    /// </summary>
    [Serializable]
    public class LevelDatasRow : IGoogle2uRow {

        public int _uid;
        public string _level;
        public int _difficulty;
        public int _movesMin;
        public int _time;
        public bool _stuckable;
        public int _blockMoves;
        /// <summary>
        /// The three List&lt;string&gt; fields are filled from '|'-separated input and written back
        /// joined with '|'.
        /// </summary>
        public List<string> _prefab = new List<string>();
        public List<string> _collectibe = new List<string>();
        public string _mask;
        public string _pack;
        public string _name;
        public string _theme;
        public List<string> _links = new List<string>();
        public string _nextLevel;
        public bool _levelSel;
        public int _movesMax;
        public float _movesAvg;
        public bool _follow;
        public bool _autoClose;
        /// <summary>
        /// Holds one entry per comma-separated item, with float.NaN for items that do not parse, so
        /// positions in the list match positions in the source text.
        /// </summary>
        public List<float> _padding = new List<float>();
        public string _savebot;
        public string _dlc;
		
		static Dictionary<string, int> un;
        /// <summary>
        /// Takes an ID plus 23 column strings in the order used by GetStringDataByIndex; __ID
        /// itself is not stored. Strings that are trimmed or split must not be null, because Trim
        /// and Split are called on them directly. The strings handled by TryParse only log when
        /// null.
        /// </summary>
        public LevelDatasRow(string __ID, string __uid, string __level, string __difficulty, string __movesMin, string __time, string __stuckable, string __blockMoves, string __prefab, string __collectibe, string __mask, string __pack, string __name, string __theme, string __links, string __nextLevel, string __levelSel, string __movesMax, string __movesAvg, string __follow, string __autoClose, string __padding, string __savebot, string __dlc) {

			int n;
			// On failure the field is left at 0 and an error is logged. For example, a blank or
			// "1.5" uid yields _uid == 0, the same as a real uid of 0.
			if(int.TryParse(__uid, out n)) {
			 	_uid = n;
			  } else { 
				Debug.LogError("Failed To Convert _uid string: " + __uid + " to int");
             }

			_level = __level.Trim();

			int n1;
			if(int.TryParse(__difficulty, out n1)) {
			 	_difficulty = n1;
			  } else { 
				Debug.LogError("Failed To Convert _difficulty string: " + __difficulty + " to int");
             }

			int n2;
			if(int.TryParse(__movesMin, out n2)) {
			 	_movesMin = n2;
			  } else { 
				Debug.LogError("Failed To Convert _movesMin string: " + __movesMin + " to int");
             }

			int n3;
			if(int.TryParse(__time, out n3)) {
			 	_time = n3;
			  } else { 
				Debug.LogError("Failed To Convert _time string: " + __time + " to int");
             }

			bool b;
			// bool.TryParse accepts "true" or "false" in any letter case, with surrounding spaces
			// allowed. Anything else, including "1", "0" or "", logs an error and leaves the field
			// false.
			if(bool.TryParse(__stuckable, out b)) {
			 	_stuckable = b;
			  } else { 
				Debug.LogError("Failed To Convert _stuckable string: " + __stuckable + " to bool");
             }

			int n4;
			if(int.TryParse(__blockMoves, out n4)) {
			 	_blockMoves = n4;
			  } else { 
				Debug.LogError("Failed To Convert _blockMoves string: " + __blockMoves + " to int");
             }

            // Empty pieces are dropped before trimming, so "a||b" gives [a, b]. A piece of only
            // spaces survives as an empty string, so "a| |b" gives [a, "", b]. An empty input
            // gives an empty list.
            string[] stringSplit1 = __prefab.Split("|".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
			for(int i=0; i<stringSplit1.Length;++i) {
                _prefab.Add(stringSplit1[i].Trim());
            }

            string[] stringSplit2 = __collectibe.Split("|".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
			for(int i=0; i<stringSplit2.Length;++i) {
                _collectibe.Add(stringSplit2[i].Trim());
            }

			// Text columns are stored with outer white space removed; inner spaces are kept.
			_mask = __mask.Trim();

			_pack = __pack.Trim();

			_name = __name.Trim();

			_theme = __theme.Trim();

            string[] stringSplit4 = __links.Split("|".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
			for(int i=0; i<stringSplit4.Length;++i) {
                _links.Add(stringSplit4[i].Trim());
            }

			_nextLevel = __nextLevel.Trim();

			bool b1;
			if(bool.TryParse(__levelSel, out b1)) {
			 	_levelSel = b1;
			  } else { 
				Debug.LogError("Failed To Convert _levelSel string: " + __levelSel + " to bool");
             }

			int n5;
			if(int.TryParse(__movesMax, out n5)) {
			 	_movesMax = n5;
			  } else { 
				Debug.LogError("Failed To Convert _movesMax string: " + __movesMax + " to int");
             }

			float f;
			// Uses the TryParse overload without a culture argument, so the current culture's
			// number format decides what parses. The same holds for the _padding items below.
			if(float.TryParse(__movesAvg, out f)) {
			 	_movesAvg = f;
			  } else { 
				Debug.LogError("Failed To Convert _movesAvg string: " + __movesAvg + " to float");
             }

			bool b2;
			if(bool.TryParse(__follow, out b2)) {
			 	_follow = b2;
			  } else { 
				Debug.LogError("Failed To Convert _follow string: " + __follow + " to bool");
             }

			bool b3;
			if(bool.TryParse(__autoClose, out b3)) {
			 	_autoClose = b3;
			  } else { 
				Debug.LogError("Failed To Convert _autoClose string: " + __autoClose + " to bool");
             }

			float f2;
            // Items are not trimmed, but float.TryParse's default style allows leading and
            // trailing white space. For example, "1, 2.5,x" becomes [1, 2.5, NaN], while ",,1"
            // becomes [1] because empty items are removed.
            string[] stringSplit15 = __padding.Split(",".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
			for(int i=0; i<stringSplit15.Length;++i) {
				if(float.TryParse(stringSplit15[i], out f2)) {
			        	_padding.Add(f2);
			 	} else { 
				 	// NaN is added before logging so a bad item still takes its slot.
				 	_padding.Add(float.NaN);
				Debug.LogError("Failed To Convert _padding string: " + stringSplit15[i] + " to float");
                }
            }

			_savebot = __savebot.Trim();

			_dlc = __dlc.Trim();

        }

        /// <summary>
        /// Reports 23, matching the stored columns and the cases in GetStringDataByIndex; __ID is
        /// not counted.
        /// </summary>
        public int Length {
            get {
                return 23;
            }
        }

        /// <summary>
        /// Read-only; row[i] gives the same text as GetStringDataByIndex(i).
        /// </summary>
        public string this[int i] {
            get {
                return GetStringDataByIndex(i);
            }
        }

        /// <summary>
        /// Indexes 0 to 22 follow the constructor's column order after __ID. Any other index,
        /// negative ones included, returns string.Empty rather than throwing. Lists are joined with
        /// the separator they were split on, so a row built from "a| b" gives "a|b" at index 7,
        /// which splits back to the same list.
        /// </summary>
        public string GetStringDataByIndex(int index) {
            string ret = string.Empty;
            switch(index) {
			case 0:
                    ret = _uid.ToString();
                    break;
			case 1:
                    ret = _level.ToString();
                    break;
			case 2:
                    ret = _difficulty.ToString();
                    break;
			case 3:
                    ret = _movesMin.ToString();
                    break;
			case 4:
                    ret = _time.ToString();
                    break;
			case 5:
                    ret = _stuckable.ToString();
                    break;
			case 6:
                    ret = _blockMoves.ToString();
                    break;
			case 7:
                    ret = string.Join("|", _prefab);
                    break;
			case 8:
                    ret = string.Join("|", _collectibe);
                    break;
			case 9:
                    ret = _mask.ToString();
                    break;
			case 10:
                    ret = _pack.ToString();
                    break;
			case 11:
                    ret = _name.ToString();
                    break;
			case 12:
                    ret = _theme.ToString();
                    break;
			case 13:
                    ret = string.Join("|", _links);
                    break;
			case 14:
                    ret = _nextLevel.ToString();
                    break;
			case 15:
                    ret = _levelSel.ToString();
                    break;
			case 16:
                    ret = _movesMax.ToString();
                    break;
			case 17:
                    ret = _movesAvg.ToString();
                    break;
			case 18:
                    ret = _follow.ToString();
                    break;
			case 19:
                    ret = _autoClose.ToString();
                    break;
			case 20:
                    // Padding is joined with ',' and each float uses its default ToString, so a
                    // NaN entry shows as the culture's NaN symbol.
                    ret = string.Join(",", _padding);
                    break;
			case 21:
                    ret = _savebot.ToString();
                    break;
			case 22:
                    ret = _dlc.ToString();
                    break;
            }

            return ret;
        }

        /// <summary>
        /// Matches the column name exactly and case-sensitively: "Level" or an unknown name returns
        /// string.Empty. Names are the field names without the leading underscore, and values are
        /// rendered as in GetStringDataByIndex.
        /// </summary>
        public string GetStringData(string colID) {

            string ret = string.Empty;
            switch(colID) {
        	case "uid":
                    ret = _uid.ToString();
                    break;
        	case "level":
                    ret = _level.ToString();
                    break;
        	case "difficulty":
                    ret = _difficulty.ToString();
                    break;
        	case "movesMin":
                    ret = _movesMin.ToString();
                    break;
        	case "time":
                    ret = _time.ToString();
                    break;
        	case "stuckable":
                    ret = _stuckable.ToString();
                    break;
        	case "blockMoves":
                    ret = _blockMoves.ToString();
                    break;
        	case "prefab":
                    ret = string.Join("|", _prefab);
                    break;
        	case "collectibe":
                    ret = string.Join("|", _collectibe);
                    break;
        	case "mask":
                    ret = _mask.ToString();
                    break;
        	case "pack":
                    ret = _pack.ToString();
                    break;
        	case "name":
                    ret = _name.ToString();
                    break;
        	case "theme":
                    ret = _theme.ToString();
                    break;
        	case "links":
                    ret = string.Join("|", _links);
                    break;
        	case "nextLevel":
                    ret = _nextLevel.ToString();
                    break;
        	case "levelSel":
                    ret = _levelSel.ToString();
                    break;
        	case "movesMax":
                    ret = _movesMax.ToString();
                    break;
        	case "movesAvg":
                    ret = _movesAvg.ToString();
                    break;
        	case "follow":
                    ret = _follow.ToString();
                    break;
        	case "autoClose":
                    ret = _autoClose.ToString();
                    break;
        	case "padding":
                    ret = string.Join(",", _padding);
                    break;
        	case "savebot":
                    ret = _savebot.ToString();
                    break;
        	case "dlc":
                    ret = _dlc.ToString();
                    break;
           }

           return ret;
        }

        /// <summary>
        /// Builds "{column : value} " for all 23 columns in index order by repeated concatenation,
        /// so the result ends with a trailing space. List columns use the same joins as
        /// GetStringData.
        /// </summary>
        public override string ToString() {
            string returnString = string.Empty;
        	returnString += "{uid : " + _uid.ToString() + "} ";
        	returnString += "{level : " + _level.ToString() + "} ";
        	returnString += "{difficulty : " + _difficulty.ToString() + "} ";
        	returnString += "{movesMin : " + _movesMin.ToString() + "} ";
        	returnString += "{time : " + _time.ToString() + "} ";
        	returnString += "{stuckable : " + _stuckable.ToString() + "} ";
        	returnString += "{blockMoves : " + _blockMoves.ToString() + "} ";
        	returnString += "{prefab : " + string.Join("|", _prefab) + "} ";
        	returnString += "{collectibe : " + string.Join("|", _collectibe) + "} ";
        	returnString += "{mask : " + _mask.ToString() + "} ";
        	returnString += "{pack : " + _pack.ToString() + "} ";
        	returnString += "{name : " + _name.ToString() + "} ";
        	returnString += "{theme : " + _theme.ToString() + "} ";
        	returnString += "{links : " + string.Join("|", _links) + "} ";
        	returnString += "{nextLevel : " + _nextLevel.ToString() + "} ";
        	returnString += "{levelSel : " + _levelSel.ToString() + "} ";
        	returnString += "{movesMax : " + _movesMax.ToString() + "} ";
        	returnString += "{movesAvg : " + _movesAvg.ToString() + "} ";
        	returnString += "{follow : " + _follow.ToString() + "} ";
        	returnString += "{autoClose : " + _autoClose.ToString() + "} ";
        	returnString += "{padding : " + string.Join(",", _padding) + "} ";
        	returnString += "{savebot : " + _savebot.ToString() + "} ";
        	returnString += "{dlc : " + _dlc.ToString() + "} ";
        return returnString;
        }
    }
}
