/*
 * Schedules one-shot Android local notifications through AndroidNotifications, moving their fire
 * times out of night hours. It can also clear all notifications and reset the "Notif" pref.
 */
using System;
using Area730.Notifications;
using Ixmefen.Utils;
using UnityEngine;

public class LocalNotif : MonoBehaviour
{
	private int flags;

	public void Awake()
	{
	}

	public void createCustomLocalNotification(string title, string message, DateTime fireDate, int keyValue, Color color, string soundName = "")
	{
		DateTime now = DateTime.Now;
		// A time on a later day before 9:00 moves forward to the same minute past 9; for example,
		// tomorrow at 06:30 becomes 09:30.
		if (fireDate.Date > now.Date && fireDate.Hour < 9)
		{
			fireDate = fireDate.AddHours(9 - fireDate.Hour);
		}
		// Any time from 21:00 moves to the next morning; for example, 22:15 plus 24 - 22 + 9 = 11
		// hours gives 09:15.
		if (fireDate.Hour >= 21)
		{
			fireDate = fireDate.AddHours(24 - fireDate.Hour + 9);
		}
		long delaySeconds = Tools.ConvertToUnixTimestampSeconds(fireDate) - Tools.GetCurrentUnixTimestampSeconds();
		// Notifications due within 10 seconds, or already in the past, are dropped without
		// scheduling.
		if (delaySeconds <= 10)
		{
			return;
		}
		flags = 0;
		flags |= 2;
		flags |= 1;
		NotificationBuilder notificationBuilder = new NotificationBuilder(keyValue, title, message);
		// The delay is passed as seconds times 1000, and the color as a hex string.
		notificationBuilder.setTicker(message).setDefaults(flags).setDelay(delaySeconds * 1000)
			.setRepeating(false)
			.setLargeIcon("icon_512")
			.setColor(colorToHex(color));
		AndroidNotifications.scheduleNotification(notificationBuilder.build());
	}

	public static string colorToHex(Color32 color)
	{
		// Alpha is dropped; for example, (255, 128, 0) gives "#FF8000".
		return "#" + color.r.ToString("X2") + color.g.ToString("X2") + color.b.ToString("X2");
	}

	public void DeleteLocalNotifications()
	{
		AndroidNotifications.clearAll();
		PlayerPrefs.SetInt("Notif", 0);
	}
}
