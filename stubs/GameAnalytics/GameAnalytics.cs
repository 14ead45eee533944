// Stand-in for GameAnalytics SDK: the event calls only note the event text in a list kept for the host and tests.
using System.Collections.Generic;

namespace GameAnalyticsSDK
{
	public enum GAProgressionStatus { Undefined, Start, Complete, Fail }
	public enum GAErrorSeverity { Undefined, Debug, Info, Warning, Error, Critical }
	public enum GAGender { Undefined, male, female }

	public static class GameAnalytics
	{
		internal static readonly List<string> events = new List<string>();

		private static void Note(string text)
		{
			if (events.Count >= 200) events.RemoveAt(0);
			events.Add(text);
		}

		public static void SetGender(GAGender gender) { Note("gender:" + gender); }
		public static void SetBirthYear(int birthYear) { Note("birthYear:" + birthYear); }
		public static void NewProgressionEvent(GAProgressionStatus status, string progression01, string progression02, string progression03, int score)
		{
			Note("progression:" + status + ":" + progression01 + ":" + progression02 + ":" + progression03 + ":" + score);
		}
		public static void NewBusinessEvent(string currency, int amount, string itemType, string itemId, string cartType)
		{
			Note("business:" + currency + ":" + amount + ":" + itemType + ":" + itemId + ":" + cartType);
		}
		public static void NewErrorEvent(GAErrorSeverity severity, string message) { Note("error:" + severity + ":" + message); }
		public static void NewDesignEvent(string eventName) { Note("design:" + eventName); }
		public static void NewDesignEvent(string eventName, float eventValue) { Note("design:" + eventName + "=" + eventValue.ToString(System.Globalization.CultureInfo.InvariantCulture)); }
	}
}
