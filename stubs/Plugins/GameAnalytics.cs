// Stand-in for the GameAnalytics plug-in (an analytics service): each design event is logged and kept in order.
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

namespace GameAnalyticsSDK
{
    public static class GameAnalytics
    {
        // Each event, with its value after the name where it has one.
        public static readonly List<string> events = new List<string>();

        public static void NewDesignEvent(string eventName) => Keep(eventName);

        public static void NewDesignEvent(string eventName, float eventValue) => Keep(eventName + eventValue.ToString(CultureInfo.InvariantCulture));

        static void Keep(string e)
        {
            Debug.Log("GameAnalytics design event: " + e);
            events.Add(e);
        }
    }
}
