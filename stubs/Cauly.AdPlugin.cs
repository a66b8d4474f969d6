// Stand-in for the Cauly ad bridge (AdPlugin): answers on the next frame by SendMessage to the object named in
// InitializeAdMed, as the bridge does. A banner always loads; the native ad is read from the JSON file named by the
// environment variable NATIVE_AD_JSON (none or unreadable: NativeInterstitialAdFailed).
using System;
using System.IO;
using UnityEngine;

public static class AdPlugin
{
    static string receiver;

    public static bool isBannerShown { get; private set; }

    public static void InitializeAdMed(string objectName)
    {
        receiver = objectName;
    }

    public static void SetupBanner(string appCode, bool isTest, bool isAutoReload)
    {
        string to = receiver;
        NativeBridge.Later(() => NativeBridge.Send(to, "BannerAdLoaded", null));
    }

    public static void ShowBanner()
    {
        isBannerShown = true;
        Debug.Log("Cauly: banner shown");
    }

    public static void HideBanner()
    {
        isBannerShown = false;
    }

    public static void LoadNativeAd()
    {
        string to = receiver;
        NativeBridge.Later(() =>
        {
            string json = null;
            string path = Environment.GetEnvironmentVariable("NATIVE_AD_JSON");
            try
            {
                if (!string.IsNullOrEmpty(path)) json = File.ReadAllText(path);
            }
            catch (IOException) { }
            catch (UnauthorizedAccessException) { }
            if (json == null) NativeBridge.Send(to, "NativeInterstitialAdFailed", null);
            else NativeBridge.Send(to, "NativeInterstitialAdLoaded", json);
        });
    }

    public static void OpenBrowser()
    {
        Debug.Log("Cauly: the ad's link opened in the browser");
    }

    public static void DestroyApp()
    {
        isBannerShown = false;
        receiver = null;
    }
}
