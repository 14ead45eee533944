// Stand-in for I2 Localization: keeps the current language; a term translates to its English text from the game's language
// source (I2Languages.txt beside the build), or to itself where the source lacks it.
using System;
using System.Collections.Generic;
using System.IO;

namespace I2.Loc
{
	public static class LocalizationManager
	{
		private static readonly Dictionary<string, string> names = new Dictionary<string, string>
		{
			{ "en", "English" }, { "fr", "French" }, { "de", "German" }, { "es", "Spanish" }, { "it", "Italian" },
			{ "pt", "Portuguese" }, { "ru", "Russian" }, { "ja", "Japanese" }, { "ko", "Korean" }, { "zh", "Chinese" }
		};
		private static string code = "en";
		private static string language = "English";

		public static string CurrentLanguage
		{
			get { return language; }
			set
			{
				language = value ?? "English";
				foreach (KeyValuePair<string, string> pair in names)
					if (pair.Value == language) code = pair.Key;
			}
		}

		public static string CurrentLanguageCode
		{
			get { return code; }
			set
			{
				code = value ?? "en";
				string name;
				language = names.TryGetValue(code, out name) ? name : code;
			}
		}

		private static Dictionary<string, string> texts;

		public static string GetTermTranslation(string Term)
		{
			if (texts == null)
			{
				texts = new Dictionary<string, string>();
				string path = Path.Combine(AppContext.BaseDirectory, "I2Languages.txt");
				foreach (string line in File.Exists(path) ? File.ReadAllLines(path) : new string[0])
				{
					int tab = line.IndexOf('\t');
					if (tab > 0) texts[line.Substring(0, tab)] = line.Substring(tab + 1);
				}
			}
			string text;
			return Term != null && texts.TryGetValue(Term, out text) ? text : Term ?? string.Empty;
		}
	}
}
