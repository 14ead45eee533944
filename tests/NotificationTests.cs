// Local notifications: the timers are mirrored as notifications (gift, undos, help, door), moved into 09:00-21:00,
// and cleared and rebuilt on refresh.
using System;
using System.IO;
using System.Linq;
using Area730.Notifications;
using Ixmefen.Utils;
using UnityEngine;
using Xunit;

public class NotificationTests : Fresh
{
	/// <summary>
	/// The TimerManager singleton whose timers are mirrored as notifications.
	/// </summary>
	static TimerManager Timers => Singleton<TimerManager>.Instance;
	/// <summary>
	/// The ids of the notifications on the AndroidNotifications scheduled list, sorted so the
	/// asserts do not depend on scheduling order.
	/// </summary>
	static int[] Ids() => AndroidNotifications.scheduled.Select(n => n.Id).OrderBy(i => i).ToArray();

	static void Launch()
	{
		// The scheduled list is emptied first so that only notifications scheduled by this launch
		// are counted.
		AndroidNotifications.clearAll();
		Commands.Start();
		// The launch runs for 8 s of engine time before the asserts.
		Engine.Run(8f);
	}

	[Fact]
	public void ALaunchSchedulesTheGiftInFiveDaysWithinTheDay()
	{
		Launch();
		// The gift timer is scheduled under id 300.
		Assert.Contains("notifications 1: 300 \"A gift for you\"", Commands.Show());
		var gift = AndroidNotifications.scheduled.Single();
		// Delay is in milliseconds from now, so adding it to the current time gives the fire time.
		DateTime fire = DateTime.Now.AddMilliseconds(gift.Delay);
		// The fire hour must fall between 9 and 20, which places the notification within 09:00 to
		// 21:00.
		Assert.InRange(fire.Hour, 9, 20);
		// The gift lands about five days out. The range allows for the fire time being moved into
		// the day window.
		Assert.InRange((fire - DateTime.Now).TotalDays, 4.9, 5.6);
	}

	[Fact]
	public void ARefreshClearsAndRebuildsOneNotificationPerTimer()
	{
		Launch();
		Timers.Set(TimerManager.TimerActions.GET_UNDOS, "0", DateTime.Now.AddHours(2));
		Timers.Set(TimerManager.TimerActions.GET_HELPCALLBACK, "LID0", DateTime.Now.AddHours(6));
		Timers.Set(TimerManager.TimerActions.DOOR_HACK, "SID9d0", DateTime.Now.AddDays(1));
		SharedData.initGame.RefreshNotificationsList();
		Engine.Run(10f);
		// The refresh gives one id per timer: 100 for DOOR_HACK, 200 for GET_UNDOS, 300 for the
		// gift and 400 for GET_HELPCALLBACK, as the later asserts confirm.
		Assert.Equal(new[] { 100, 200, 300, 400 }, Ids());

		Timers.Remove(TimerManager.TimerActions.GET_UNDOS);
		SharedData.initGame.RefreshNotificationsList();
		Engine.Run(0.1f);
		// The refresh clears the scheduled list right away, and the rebuild only arrives later.
		Assert.Empty(AndroidNotifications.scheduled);
		Engine.Run(10f);
		// Without the GET_UNDOS timer, id 200 is not rebuilt.
		Assert.Equal(new[] { 100, 300, 400 }, Ids());
	}

	[Fact]
	public void BlockedOnPauseSetsTheHelpNotification()
	{
		Launch();
		SharedData.savedCurrentLevel.isBlocked = true;
		// Pausing while the level is blocked schedules the help notification (id 400) and sets its
		// GET_HELPCALLBACK timer.
		Run("pause on");
		Assert.Contains(400, Ids());
		Assert.True(Timers.HasTimeActions(TimerManager.TimerActions.GET_HELPCALLBACK));
	}

	[Fact]
	public void FireTimesAreMovedIntoTheDayAndNearOnesAreSkipped()
	{
		Launch();
		LocalNotif notif = SharedData.initGame.notif;
		DateTime tomorrow = DateTime.Today.AddDays(1);
		// All notifications are deleted so that only the four below are on the list.
		notif.DeleteLocalNotifications();
		notif.createCustomLocalNotification("t", "m", tomorrow.AddHours(3), 1, Color.white);
		notif.createCustomLocalNotification("t", "m", tomorrow.AddHours(22), 2, Color.white);
		notif.createCustomLocalNotification("t", "m", tomorrow.AddHours(12), 3, Color.white);
		notif.createCustomLocalNotification("t", "m", DateTime.Now.AddSeconds(5), 4, Color.white);
		// Id 4 is due in 5 s, so it is not scheduled.
		Assert.Equal(new[] { 1, 2, 3 }, Ids());
		// A fire time of 03:00 tomorrow moves to 09:00 the same day. A time of 22:00 moves to
		// 09:00 the following day. Noon is already inside the window and stays as it is.
		DateTime[] expected = { tomorrow.AddHours(9), tomorrow.AddDays(1).AddHours(9), tomorrow.AddHours(12) };
		for (int i = 0; i < 3; i++)
			Assert.InRange((DateTime.Now.AddMilliseconds(AndroidNotifications.scheduled[i].Delay) - expected[i]).TotalSeconds, -3, 3);
	}
}
