// The start: runs the menu scene's scripts, then plays one bus level as the engine would run it, and prints the engine log
// and a summary.
using System;
using System.Diagnostics;
using System.Threading;
using UnityEngine;
using Object = UnityEngine.Object;

public static class Program
{
    public static void Main()
    {
        EngineHost.Clear();
        Application.isEditor = true;
        Application.bundleIdentifier = "com.dordavik.bus.simulator";
        var menu = new GameObject { name = "Menu" };
        menu.AddComponent<Advertisement>();
        menu.AddComponent<LocalNotification>();
        menu.AddComponent<PromoIcon>();
        // Frames as real time goes by, until the promo banner has its texture or five seconds have passed.
        Stopwatch realTime = Stopwatch.StartNew();
        while (!SelfBanner.bannerTexture && realTime.Elapsed.TotalSeconds < 5)
        {
            EngineHost.Frame(0.02f);
            Thread.Sleep(20);
        }
        foreach (AndroidNotificationBuilder notification in AndroidNotificationManager.Instance.scheduled)
            Console.WriteLine("Notification scheduled: \"" + notification.title + "\" \"" + notification.message + "\" in " + notification.time + " s");
        Console.WriteLine(SelfBanner.bannerTexture ? "The promo banner promotes " + PlayerPrefs.GetString("Promo url") : "The promo banner could not be downloaded");
        // Loading the level's scene unloads the menu's.
        Object.Destroy(menu);
        EngineHost.Frame(0.02f);
        Console.WriteLine();

        Application.loadedLevel = 3;
        CoreSettings.SetActiveLevel(-1);
        var bus = new BusLevel();
        bus.Run(0.5f);
        Console.WriteLine("Passenger at the stop: " + bus.busStop.GetComponent<BusPassenger>().people.GetComponent<Animator>().state);

        EngineHost.SetAxis("Vertical", 1);
        bus.Run(1);
        LevelCore.ShowPause();
        Console.WriteLine("Paused: " + bus.hud.GetComponent<HUD_Pause>().visible + ", car kinematic: " + bus.car.GetComponent<Rigidbody>().isKinematic);
        bus.Run(0.5f);
        LevelCore.ShowPause();

        while (bus.car.activeSelf) bus.Frame(0.02f);
        EngineHost.SetAxis("Vertical", 0);
        Console.WriteLine("Docked at the bus stop; the passenger walks in: " + bus.busStop.GetComponent<BusPassenger>().people.GetComponent<Animator>().state);
        while (!bus.car.activeSelf) bus.Frame(0.02f);
        Console.WriteLine("Boarded; the finish is active: " + bus.finish.activeSelf);

        EngineHost.SetAxis("Vertical", 1);
        // Brakes (12 m/s²) where the car's stopping distance reaches the finish.
        while (Vector3.Distance(bus.car.transform.position, bus.finish.transform.position) - 1 > bus.car.GetComponent<Rigidbody>().velocity.sqrMagnitude / 24) bus.Frame(0.02f);
        EngineHost.SetAxis("Vertical", -1);
        bus.Run(2);

        Console.WriteLine();
        Console.WriteLine("Level " + CoreSettings.GetActiveLevel() + ", time " + LevelClock.GetTime() + " s, health " + LevelCore.HEALTH + " (health on: " + LevelCore.HEALTH_ACTIVE + ")");
        Console.WriteLine("End screen shown: " + bus.hud.GetComponent<HUD_EndLevel>().visible + ", failed screen shown: " + bus.hud.GetComponent<HUD_Failed>().visible);
    }
}
