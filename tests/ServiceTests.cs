// Ads, the Android plug-in, the daily notification and the promo banner, from their starts.
using System.IO;
using System.Reflection;
using Heyzap;
using UnityEngine;
using Xunit;

public class ServiceTests : LevelTest
{
    /// <summary>
    /// Runs the Advertisement component for a frame, then clears Events, so each test sees only
    /// what its own calls log.
    /// </summary>
    static void StartAds()
    {
        Named("Ads").AddComponent<Advertisement>();
        Frames(1);
        Events.Clear();
    }

    [Fact]
    public void InterstitialAd_ShowsHeyzapsAdAndFetchesAgain()
    {
        StartAds();
        // With Heyzap available, one call logs the show and both status events, and an ad is
        // available again afterwards.
        Advertisement.showAd();
        Assert.Equal(new[] { "Show Ad", "Ad Status Show", "Ad Status Hide" }, Events);
        Assert.True(HZInterstitialAd.IsAvailable());

        // A direct Show while no ad is available also leaves one available after the call.
        HZInterstitialAd.available = false;
        HZInterstitialAd.Show();
        Assert.True(HZInterstitialAd.IsAvailable());
    }

    [Fact]
    public void InterstitialAd_FallsBackToStartAppWhenTheServerAllowsIt()
    {
        StartAds();
        // When Heyzap has no ad, StartApp displays instead. With the private startAppIsAvailable
        // cleared through reflection, the StartApp attempt logs an error. With Server.startapp
        // false, no StartApp attempt is logged at all.
        HZInterstitialAd.available = false;
        Advertisement.showAd();
        Assert.Equal(new[] { "Show Ad Error", "Show Ad StartApp", "StartApp Ad Displayed", "StartApp Ad Hidden" }, Events);
        Assert.True(HZInterstitialAd.IsAvailable());

        Events.Clear();
        typeof(Advertisement).GetField("startAppIsAvailable", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, false);
        HZInterstitialAd.available = false;
        Advertisement.showAd();
        Assert.Equal(new[] { "Show Ad Error", "Show Ad StartApp Error" }, Events);

        Events.Clear();
        HZInterstitialAd.available = false;
        Server.startapp = false;
        Advertisement.showAd();
        Assert.Equal(new[] { "Show Ad Error" }, Events);
    }

    [Fact]
    public void InterstitialAd_NothingInTheEditorAndTheFirstCallSkippedWhenTheServerSaysSo()
    {
        StartAds();
        // In the editor nothing is logged. On the device, with firstShow set and
        // Server.firstLevelAds false, the first call is skipped and the next one shows.
        Server.firstLevelAds = false;
        Advertisement.firstShow = true;
        Application.isEditor = true;
        Advertisement.showAd();
        Assert.Empty(Events);
        Application.isEditor = false;
        Advertisement.showAd();
        Assert.Empty(Events);
        Advertisement.showAd();
        Assert.Equal("Show Ad", Events[0]);
    }

    [Fact]
    public void RewardedAd_ShowsWhenAvailableAndFetchesAgain()
    {
        StartAds();
        // The rewarded ad follows the same pattern: it shows, logs an error when unavailable, and
        // is available again after either call.
        Advertisement.ShowNoSkipAd();
        Assert.True(HZIncentivizedAd.IsAvailable());
        HZIncentivizedAd.available = false;
        Advertisement.ShowNoSkipAd();
        Assert.Equal(new[] { "Show No Skip Ad", "Show No Skip Ad Error" }, Events);
        Assert.True(HZIncentivizedAd.IsAvailable());
    }

    [Fact]
    public void AndroidPlugin_CallsTheJavaSideOnTheDeviceOnly()
    {
        // In the editor no Java call is made. On the device each call is recorded against the
        // activity class, with showShare arriving as share and the arguments in order.
        Application.isEditor = true;
        AndroidPlugin.showAlert("Menu", "OnAlert", "Title", "Sure?", "Yes", "No");
        Assert.Empty(AndroidJavaClass.calls);
        Application.isEditor = false;
        AndroidPlugin.showAlert("Menu", "OnAlert", "Title", "Sure?", "Yes", "No");
        AndroidPlugin.showShare("Title", "Body", "/dir", "shot.png");
        AndroidPlugin.showToast("Saved");
        Assert.Equal(new[]
        {
            "my.android.game.AdMobUnityActivity.showAlert(Menu, OnAlert, Title, Sure?, Yes, No)",
            "my.android.game.AdMobUnityActivity.share(Title, Body, /dir, shot.png)",
            "my.android.game.AdMobUnityActivity.showToast(Saved)",
        }, AndroidJavaClass.calls);
    }

    [Fact]
    public void ScreenToGallery_MovesTheScreenshotOrOnlyNamesIt()
    {
        // Clears the gallery directory first, so a file from an earlier run can't satisfy the
        // checks.
        if (Directory.Exists("/sdcard/EasterEgg3DMaker")) Directory.Delete("/sdcard/EasterEgg3DMaker", true);
        string dir = Directory.CreateTempSubdirectory().FullName;
        File.WriteAllText(Path.Combine(dir, "shot.png"), "png");
        // The screenshot is moved under a generated name, Egg_Screenshot_ plus 14 digits, and
        // LAST_SCREEN_NAME holds its full path.
        AndroidPlugin.screenToGallery(dir, "shot.png");
        Assert.False(File.Exists(Path.Combine(dir, "shot.png")));
        Assert.Equal("png", File.ReadAllText(AndroidPlugin.LAST_SCREEN_NAME));
        Assert.Matches(@"^Egg_Screenshot_\d{14}\.png$", AndroidPlugin.LAST_SCREEN_FILE_NAME);
        Assert.Equal("/sdcard/EasterEgg3DMaker/" + AndroidPlugin.LAST_SCREEN_FILE_NAME, AndroidPlugin.LAST_SCREEN_NAME);
        File.Delete(AndroidPlugin.LAST_SCREEN_NAME);

        // For a missing source no file appears, but the directory name is still set.
        AndroidPlugin.screenToGallery(dir, "missing.png");
        Assert.False(File.Exists(AndroidPlugin.LAST_SCREEN_NAME));
        Assert.Equal("/sdcard/EasterEgg3DMaker/", AndroidPlugin.LAST_SCREEN_DIR_NAME);
    }

    [Theory]
    [InlineData("com.dordavik.bus.simulator", "Hey bus driver!", "People need to get to work. Hurry!", "bus")]
    [InlineData("com.dordavik.schoolbus.simulator", "Hey bus driver!", "Children need to get to school. Hurry!", "shool_bus")]
    [InlineData("com.dordavik.ambulance.simulator", "Hey ambulance driver!", "There's been an accident. Hurry!", "ambulance")]
    [InlineData("com.dordavik.delivery.game", "Hey courier!", "A package needs delivery. Hurry!", "delivery")]
    [InlineData("com.dordavik.taxi.simulator", "Hey taxi driver!", "Client is waiting, hurry up!", "taxi")]
    [InlineData("com.example.other", "", "", "")]
    public void DailyNotification_ScheduledOnceOnFirstStartForTheApp(string bundle, string title, string message, string icon)
    {
        // Resets the private static firstRun through reflection, so each case schedules as on a
        // first start.
        typeof(LocalNotification).GetField("firstRun", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, true);
        Application.bundleIdentifier = bundle;
        Named("Notification").AddComponent<LocalNotification>();
        Frames(3);
        // A second component, added after the first has run, schedules nothing more. Each listed
        // bundle id picks its own title, text and icon, any other id gets empty strings, and the
        // delay is 24 × 60 × 60 = 86400 seconds.
        Named("Again").AddComponent<LocalNotification>();
        Frames(3);
        AndroidNotificationBuilder scheduled = Assert.Single(AndroidNotificationManager.Instance.scheduled);
        Assert.Equal((title, message, icon, 24 * 60 * 60), (scheduled.title, scheduled.message, scheduled.icon, scheduled.time));
    }

    [Fact]
    public void PromoBanner_DownloadsLaysOutClosesAndOpensTheMarket()
    {
        Screen.width = 1920;
        Screen.height = 1080;
        // Waits frame by frame until the texture has downloaded. The stored promo URL is that of
        // the second promo.
        Named("Banner").AddComponent<SelfBanner>().bannerId = 1;
        FramesUntil(() => SelfBanner.bannerTexture);
        Assert.Equal((1024, 512), (SelfBanner.bannerTexture.width, SelfBanner.bannerTexture.height));
        Assert.Equal("com.example.promo.second", PlayerPrefs.GetString("Promo url"));

        // 1024 x 512 at (448, 284), its close button 102 wide in the top right corner, from x 1370.
        EngineHost.Click(new Vector2(1471, 290));
        Frames(1);
        Assert.Contains("Promo banner Close: com.example.promo.second", Events);
        Assert.Null(Application.lastURL);

        Named("Again").AddComponent<SelfBanner>();
        Frames(1);
        // x 1369 is one pixel left of the close button but still on the banner, so the market page
        // opens and the click is saved.
        EngineHost.Click(new Vector2(1369, 290));
        Frames(1);
        Assert.Equal("market://details?id=com.example.promo.second", Application.lastURL);
        Assert.True(PlayerPrefsX.GetBool("Promo Click", false));
    }

    [Fact]
    public void PromoBanner_DisplayTestReloadsAgainAndAgain()
    {
        // With displayTest on, the banner keeps reloading. The wait ends once three ShowBanner
        // events have been logged.
        Named("Banner").AddComponent<SelfBanner>().displayTest = true;
        FramesUntil(() => Events.FindAll(e => e.StartsWith("Promo ShowBanner")).Count >= 3);
    }

    [Fact]
    public void PromoIcon_AddsTheBottomBannerAtItsDepth()
    {
        GameObject icon = Named("Icon");
        // PromoIcon passes its dep of 7 on as the bottom banner's depth and leaves displayTest
        // off, and the banner still downloads its texture.
        icon.AddComponent<PromoIcon>().dep = 7;
        Frames(1);
        var banner = icon.GetComponent<AdvancedSelfBottomBanner>();
        Assert.Equal(7, banner.depth);
        Assert.False(banner.displayTest);
        FramesUntil(() => SelfBanner.bannerTexture);
    }
}
