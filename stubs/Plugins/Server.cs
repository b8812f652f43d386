// Stand-in for the remote ad settings that Advertisement asks: two flags, both on unless the caller turns them off.
public static class Server
{
    public static bool firstLevelAds = true;
    public static bool startapp = true;

    public static bool ShowFirstLevelAds() => firstLevelAds;
    public static bool ShowStartapp() => startapp;
}
