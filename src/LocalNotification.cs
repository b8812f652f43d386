/*
 * Schedules an Android local reminder once per app session. The static firstRun flag means only
 * the first Start registers for the launch notification id and loads the preset texts. When the id
 * arrives, the callback logs it, then Local cancels all pending local notifications and schedules
 * one new one using the title, message and icon from InitSettings.
 */
using SA.Common.Pattern;
using SA.Common.Util;
using UnityEngine;

public class LocalNotification : LocalNotificationSettings
	{
		private static bool firstRun = true;

		private void Start()
		{
			if (!LocalNotification.firstRun)
			{
				return;
			}

			LocalNotification.firstRun = false;
			AndroidNotificationManager.Instance.OnNotificationIdLoaded += this.OnNotificationIdLoaded;
			AndroidNotificationManager.Instance.LocadAppLaunchNotificationId();
			this.InitSettings();
		}

		private void OnNotificationIdLoaded(int notificationid)
		{
			GameAnalyticsSDK.GameAnalytics.NewDesignEvent("App was laucnhed with notification id: " + notificationid);
			Debug.Log("App was laucnhed with notification id: " + notificationid);
			this.Local();
		}

		private void Local()
		{
			// Cancelling first leaves exactly one pending reminder after each launch.
			AndroidNotificationManager.Instance.CancelAllLocalNotifications();
			int id = IdFactory.NextId;
			Debug.Log("Local with notification id: " + id);
			AndroidNotificationBuilder builder = new AndroidNotificationBuilder(id, this.title, this.message, 24 * 60 * 60);
			builder.SetIconName(this.icon);
			AndroidNotificationManager.Instance.ScheduleLocalNotification(builder);
		}

		private void Update()
		{
		}
	}
