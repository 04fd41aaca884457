/*
 * Shows Appodeal non-skippable videos and interstitials from one persistent instance, and reports
 * whether a video was watched through. ShowAds clears two flags and starts the video. The Appodeal
 * callbacks on this class then set those flags. WaitForEndOfVideo, started by a caller after
 * ShowAds, polls the flags and passes the result on. After each show, a coroutine waits until no
 * ad of that kind is loaded and then runs InitAds again, so another ad is requested.
 */
using AppodealAds.Unity.Api;
using AppodealAds.Unity.Common;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class AdsManager : MonoBehaviour, INonSkippableVideoAdListener
{
    public static AdsManager current;
    private const string APP_KEY = "APPODEAL_APP_KEY";
    private const string APP_KEY_IOS = "APPODEAL_APP_KEY_IOS";

    bool isVideoEnded;
    bool isVideoFinished;

    void Awake()
    {
        // The first instance becomes the shared one and survives scene loads; later ones are
        // destroyed.
        if (current == null)
        {
            current = this;
            DontDestroyOnLoad(current.gameObject);
        }
        else
        {
            Destroy(this);
        }
    }

    private void Start()
    {
        InitAds();
    }

    void InitAds()
    {
        Appodeal.disableLocationPermissionCheck();
        Appodeal.muteVideosIfCallsMuted(true);
        Appodeal.disableNetwork("unity");
        Appodeal.disableNetwork("mmedia");
        Appodeal.disableNetwork("ogury");
        Appodeal.disableNetwork("inmobi");
        Appodeal.disableNetwork("startapp");
        Appodeal.disableNetwork("tapjoy");
        Appodeal.disableNetwork("yandex");
        // Registers the shared instance so that the video callbacks below set its flags.
        Appodeal.setNonSkippableVideoCallbacks(current);
        Appodeal.initialize(APP_KEY, Appodeal.INTERSTITIAL | Appodeal.NON_SKIPPABLE_VIDEO);
    }



    public void ShowAds()
    {
        // Both flags are cleared before showing, so a result left from an earlier video is not
        // reported.
        isVideoEnded = false;
        isVideoFinished = false;

        Appodeal.show(Appodeal.NON_SKIPPABLE_VIDEO);

        StartCoroutine(waitForAds());
    }

    /// <summary>
    /// Waits for the finished or closed callback, then reports whether the video was
    /// watched to the end.
    /// </summary>
    public IEnumerator WaitForEndOfVideo(Action<bool> OnVideoEnded)
    {
        yield return new WaitUntil(() => isVideoEnded == true);
        // Cleared so that a later wait blocks until the next video ends.
        isVideoEnded = false;
        OnVideoEnded(isVideoFinished);
    }

    public void ShowInterstitialAds()
    {
        Appodeal.show(Appodeal.INTERSTITIAL);
        StartCoroutine(waitForIntAds());
    }

    IEnumerator waitForIntAds()
    {
        yield return new WaitUntil(() => { return !Appodeal.isLoaded(Appodeal.INTERSTITIAL); });
        InitAds();
    }

    IEnumerator waitForAds()
    {
        // Waits until no video is loaded, then runs InitAds again so another one is requested.
        yield return new WaitUntil(() => { return !Appodeal.isLoaded(Appodeal.NON_SKIPPABLE_VIDEO); });
        InitAds();
    }

    public bool isAdsLoaded()
    {
        return Appodeal.isLoaded(Appodeal.NON_SKIPPABLE_VIDEO);
    }

    public bool isAdsIntLoaded()
    {
        return Appodeal.isLoaded(Appodeal.INTERSTITIAL);
    }

    public void onNonSkippableVideoLoaded()
    { 
    }

    public void onNonSkippableVideoFailedToLoad()
    {
    }

    public void onNonSkippableVideoShown()
    {
    }

    public void onNonSkippableVideoFinished()
    {
        isVideoEnded = true;
        isVideoFinished = true;
    }

    public void onNonSkippableVideoClosed(bool finished)
    {
        // The closed result overrides the one set by onNonSkippableVideoFinished, so a close with
        // finished false reports false.
        if (finished)
        {
            isVideoFinished = true;
        }
        else
        {
            isVideoFinished = false;
        }

        isVideoEnded = true;
    }
}
