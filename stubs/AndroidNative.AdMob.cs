// Stand-in for Stan's Android Native plugin, AdMob part: an interstitial loads on the next frame (loaded event),
// showing it sends opened, then closed on the next frame; a shown banner is logged.
using System;
using UnityEngine;

public enum GADBannerSize { SMART_BANNER }

public class GoogleMobileAdBanner
{
    public bool ShowOnLoad = true;

    public void Show()
    {
        Debug.Log("AdMob: banner shown");
    }

    /// <summary>
    /// Hide does nothing in this stub, while the plugin's Hide takes the banner off the screen.
    /// </summary>
    public void Hide()
    {
    }
}

public class AndroidAdMobController : SA_Singleton<AndroidAdMobController>
{
    public event Action OnInterstitialLoaded;
    public event Action OnInterstitialOpened;
    public event Action OnInterstitialClosed;
    public event Action OnInterstitialFailedLoading;
    public event Action OnInterstitialLeftApplication;

    string bannerUnitId;
    string interstitialUnitId;
    bool interstitialLoaded;

    public void Init(string bannersUnitId)
    {
        bannerUnitId = bannersUnitId;
    }

    public void SetInterstisialsUnitID(string unitId)
    {
        interstitialUnitId = unitId;
    }

    public GoogleMobileAdBanner CreateAdBanner(TextAnchor anchor, GADBannerSize size)
    {
        if (bannerUnitId == null) Debug.Log("AdMob: banner created before Init");
        GoogleMobileAdBanner banner = new GoogleMobileAdBanner();
        NativeBridge.Later(() => { if (banner.ShowOnLoad) banner.Show(); });
        return banner;
    }

    public void LoadInterstitialAd()
    {
        NativeBridge.Later(() =>
        {
            interstitialLoaded = !string.IsNullOrEmpty(interstitialUnitId);
            if (interstitialLoaded) Fire(OnInterstitialLoaded);
            else Fire(OnInterstitialFailedLoading);
        });
    }

    public void ShowInterstitialAd()
    {
        if (!interstitialLoaded)
        {
            Debug.Log("AdMob: no interstitial loaded");
            return;
        }
        interstitialLoaded = false;
        Debug.Log("AdMob: interstitial shown");
        Fire(OnInterstitialOpened);
        NativeBridge.Later(() => Fire(OnInterstitialClosed));
    }

    static void Fire(Action handlers)
    {
        if (handlers != null) handlers();
    }
}
