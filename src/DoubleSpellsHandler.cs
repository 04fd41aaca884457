using System;
using System.Collections;
using UnityEngine;

public class DoubleSpellsHandler : MonoBehaviour
{
    public static DoubleSpellsHandler current;

    void Awake()
    {
        current = this;
    }

    /// <summary>
    /// Shows an interstitial when one is loaded and calls back once it is used up.
    /// </summary>
    public IEnumerator ShowAd(Action callback)
    {
        if (AdsManager.current.isAdsIntLoaded())
        {
            AdsManager.current.ShowInterstitialAds();
            yield return new WaitUntil(() => !AdsManager.current.isAdsIntLoaded());
        }
        callback();
    }
}
