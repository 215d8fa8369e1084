// Stand-in for the ad service's AdManager, which is not rebuilt: one instance for the whole run, an
// interstitial that loads when requested, and one printed line a call.
using System;
using UnityEngine;

public class AdManager
{
    bool loaded;

    public static AdManager Instance { get; } = new AdManager();
    public int PlayCount { get; set; }
    public int InterstitialCount { get { return 3; } }

    public void RequestInterstitial()
    {
        loaded = true;
        Debug.Log("Ads: interstitial requested");
    }

    public bool InterstitialLoaded() { return loaded; }

    public void ShowInterstitial(Action onClosed)
    {
        loaded = false;
        Debug.Log("Ads: interstitial shown");
        onClosed();
    }
}
