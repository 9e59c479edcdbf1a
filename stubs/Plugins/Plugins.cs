// Stand-ins for the ad, analytics and review plugins (Flurry analytics, Etcetera review prompt,
// AdMob, iAd and Chartboost): each call prints one line of what it was asked, and does nothing else.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public static class FlurryAnalytics
{
    public static void logEvent(string eventName, bool isTimed) => Host.Print("analytics " + eventName);
    public static void logEventWithParameters(string eventName, Dictionary<string, string> parameters, bool isTimed) =>
        Host.Print("analytics " + eventName + " " + string.Join(" ", parameters.Select(p => p.Key + "=" + p.Value)));
}

public static class EtceteraBinding
{
    public static void askForReview(int launchesUntilPrompt, float hoursUntilPrompt, string title, string message, string appId) =>
        Host.Print("review " + title + " " + message);
}

public enum AdMobBannerType { SmartBannerLandscape }
public enum AdMobAdPosition { TopCenter }

public static class AdMobBinding
{
    /// <summary>
    /// Unlike the AdMob plugin, which requests a banner for unitId and shows it, this stub ignores
    /// unitId and only prints a line.
    /// </summary>
    public static void createBanner(string unitId, AdMobBannerType type, AdMobAdPosition position) =>
        Host.Print("ad AdMob banner " + type + " " + position);
    public static void destroyBanner() => Host.Print("ad AdMob banner destroyed");
}

public static class AdBinding
{
    public static void createAdBanner(bool onBottom) => Host.Print("ad iAd banner " + (onBottom ? "bottom" : "top"));
    public static void destroyAdBanner() => Host.Print("ad iAd banner destroyed");
}

namespace ChartboostSDK
{
    public class CBLocation
    {
        public static readonly CBLocation Default = new CBLocation("Default");
        readonly string location;
        CBLocation(string location) { this.location = location; }
        public override string ToString() => location;
    }

    public static class Chartboost
    {
        public static void showInterstitial(CBLocation location) => Host.Print("ad Chartboost interstitial " + location);
    }
}
