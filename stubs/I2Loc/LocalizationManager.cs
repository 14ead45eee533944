// Stand-in for I2 Localization: keeps the current language; there is no language data, so a term translates to itself.
using System.Collections.Generic;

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

		public static string GetTermTranslation(string Term) { return Term ?? string.Empty; }
	}
}
