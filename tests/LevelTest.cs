// What the tests share: the engine keeps statics, so tests run one at a time and each starts from a cleared scene and the
// game's statics as a new run has them; the promo server stand-in runs on this machine, reached through the HTTP proxy.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Net;
using System.Net.Http;
using System.Threading;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class LevelTest
{
    static LevelTest()
    {
        HttpClient.DefaultProxy = new WebProxy("http://" + PromoServer.Start(0).LocalEndpoint);
    }

    private static readonly CultureInfo startCulture = CultureInfo.CurrentCulture;

    protected LevelTest()
    {
        CultureInfo.CurrentCulture = startCulture; // whatever culture an earlier test set
        EngineHost.Clear();
        GameAnalyticsSDK.GameAnalytics.events.Clear();
        LevelCore.HEALTH_AUTO_DESTROY = true;
        LevelCore.HEALTH_ACTIVE = GameSettings.MEDICAL_CAR = GameSettings.TIME_TRIAL = false;
        CoreSettings.SetActiveLevel(-1);
        Server.firstLevelAds = Server.startapp = true;
        SelfBanner.bannerTexture = null;
        HUD_Accelerate.GetPower(); // with no touch: lets go of a pedal that an earlier level reset
    }

    protected static List<string> Events => GameAnalyticsSDK.GameAnalytics.events;

    protected static GameObject Named(string name) => BusLevel.Create(name);

    protected static BusLevel StartLevel()
    {
        var bus = new BusLevel();
        bus.Frame(0.02f);
        return bus;
    }

    protected static void Frames(int count)
    {
        for (int i = 0; i < count; i++) EngineHost.Frame(0.02f);
    }

    // Runs frames, as real time goes by, until the condition holds (ten seconds at most).
    protected static void FramesUntil(Func<bool> condition)
    {
        for (int i = 0; i < 2000 && !condition(); i++)
        {
            EngineHost.Frame(0.02f);
            Thread.Sleep(5);
        }
        Assert.True(condition());
    }
}

// Records the messages that the scripted triggers send.
public class Receiver : MonoBehaviour
{
    public readonly List<string> got = new List<string>();

    void PlayAnimation(string animation) => got.Add("PlayAnimation " + animation);
    void CrossFadeAnimation(string animation) => got.Add("CrossFadeAnimation " + animation);
    void SetInventoryPosition(GameObject before) => got.Add("SetInventoryPosition " + before.name);
    void Open() => got.Add("Open");
}
