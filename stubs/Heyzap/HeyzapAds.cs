// Stand-in for the Heyzap ads SDK: no ad and no network; showing an interstitial only prints that it was shown.
using System;

public static class HeyzapAds
{
    public const int FLAG_NO_OPTIONS = 1;

    public static void start(string publisherId, int flags) { }
}

public static class HZInterstitialAd
{
    public static void show(string tag) => Console.WriteLine("interstitial shown: " + tag);
}
