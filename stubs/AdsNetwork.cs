// Stand-in for the ads network that shows the interstitials and rewarded videos. It can't be
// reached here: each ad is a printed line, and a rewarded video is reported watched.
using System;
using UnityEngine;

public static class AdsNetwork
{
    public static void ShowInterstitial(string page)
    {
        Debug.Log("ad: interstitial on " + page);
    }

    public static void ShowRewardedVideo(Action onWatched)
    {
        Debug.Log("ad: rewarded video watched");
        onWatched();
    }
}
