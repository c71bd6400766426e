// Stand-in for the ad service, not the service itself: it logs the ad that would be shown.
using UnityEngine;

public static class Loadads
{
    public static void GameOver() => Debug.Log("Ad: game-over interstitial");

    public static void Rewardvideoshow() => Debug.Log("Ad: rewarded video");
}
