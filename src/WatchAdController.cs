using UnityEngine;

/// <summary>
/// The panel that offers spells for a video watched to the end.
/// </summary>
public class WatchAdController : MonoBehaviour
{
    public GameObject watchButton;
    public int reward = 5;

    public void InitActivity()
    {
        // The video is offered only while one is loaded.
        watchButton.SetActive(AdsManager.current.isAdsLoaded());
    }

    public void WatchAd()
    {
        AdsManager.current.ShowAds();
        StartCoroutine(AdsManager.current.WaitForEndOfVideo(watched =>
        {
            if (watched)
            {
                Preferences.AddSpell(reward);
            }
            CloseAdLabel();
        }));
    }

    public void CloseAdLabel()
    {
        gameObject.SetActive(false);
    }
}
