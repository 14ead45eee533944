// Stand-in for Area730 Android local notifications: the built notification is kept in a list the host can print.
using System.Collections.Generic;

namespace Area730.Notifications
{
	public class Notification
	{
		public int Id { get; internal set; }
		public string Title { get; internal set; }
		public string Body { get; internal set; }
		public string Ticker { get; internal set; }
		public int Defaults { get; internal set; }
		public long Delay { get; internal set; }
		public bool Repeating { get; internal set; }
		public string LargeIcon { get; internal set; }
		public string Color { get; internal set; }

		internal Notification Copy() { return (Notification)MemberwiseClone(); }
	}

	public class NotificationBuilder
	{
		private readonly Notification n;

		public NotificationBuilder(int id, string title, string body) { n = new Notification { Id = id, Title = title, Body = body }; }

		public NotificationBuilder setTicker(string ticker) { n.Ticker = ticker; return this; }
		public NotificationBuilder setDefaults(int flags) { n.Defaults = flags; return this; }
		public NotificationBuilder setDelay(long delayMs) { n.Delay = delayMs; return this; }
		public NotificationBuilder setRepeating(bool repeating) { n.Repeating = repeating; return this; }
		public NotificationBuilder setLargeIcon(string icon) { n.LargeIcon = icon; return this; }
		public NotificationBuilder setColor(string color) { n.Color = color; return this; }

		public Notification build() { return n.Copy(); }
	}

	public static class AndroidNotifications
	{
		internal static readonly List<Notification> scheduled = new List<Notification>();

		// Like Android, a notification with the id of a pending one replaces it.
		public static void scheduleNotification(Notification notification)
		{
			scheduled.RemoveAll(x => x.Id == notification.Id);
			// This stub only records the notification in a list, while the real plugin hands it to
			// Android to post after its delay.
			scheduled.Add(notification);
		}

		public static void clearAll() { scheduled.Clear(); }
	}
}
