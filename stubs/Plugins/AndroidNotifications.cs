// Stand-in for the Android native plug-in's notifications (SA.Common and AndroidNotificationManager): the device's
// notification service is not rebuilt; what is scheduled is kept, and the launch notification id comes back a frame later.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace SA.Common.Pattern
{
    public abstract class Singleton<T> : MonoBehaviour where T : MonoBehaviour
    {
        static T instance;

        public static T Instance => instance ? instance : instance = new GameObject { name = typeof(T).Name }.AddComponent<T>();
    }
}

namespace SA.Common.Util
{
    public static class IdFactory
    {
        static int lastId;

        public static int NextId => ++lastId;
    }
}

public class AndroidNotificationBuilder
{
    public readonly int id, time;
    public readonly string title, message;
    public string icon;

    public AndroidNotificationBuilder(int id, string title, string message, int time)
    {
        this.id = id;
        this.title = title;
        this.message = message;
        this.time = time;
    }

    public void SetIconName(string iconName) => icon = iconName;
}

public class AndroidNotificationManager : SA.Common.Pattern.Singleton<AndroidNotificationManager>
{
    // The id of the notification that the app was launched from (0: none).
    public int launchNotificationId;
    public readonly List<AndroidNotificationBuilder> scheduled = new List<AndroidNotificationBuilder>();

    public event Action<int> OnNotificationIdLoaded;

    public void LocadAppLaunchNotificationId() => StartCoroutine(LoadLaunchId());

    IEnumerator LoadLaunchId()
    {
        yield return null;
        OnNotificationIdLoaded?.Invoke(launchNotificationId);
    }

    public void CancelAllLocalNotifications() => scheduled.Clear();

    public void ScheduleLocalNotification(AndroidNotificationBuilder builder)
    {
        Debug.Log("Notification scheduled in " + builder.time + " s: " + builder.title);
        scheduled.Add(builder);
    }
}
