using UnityEngine;
using UnityEngine.Advertisements;

/// <summary>
/// The game's helper over Unity Ads. Callers subscribe to OnADFinished and OnADFailed before ShowAd
/// and unsubscribe in both handlers.
/// </summary>
public static class UnityAdsHelper {
    public static DCAction OnADFinished;
    public static DCAction OnADFailed;

    public static bool isReady(string zone) {
        return Advertisement.IsReady(zone);
    }

    /// <summary>
    /// A finished ad fires OnADFinished; a failed one fires OnADFailed, and so does a skipped one
    /// when the ad is rewarded (a skipped plain ad counts as finished).
    /// </summary>
    public static void ShowAd(string zone, bool isRewarded) {
        ShowOptions options = new ShowOptions();
        options.resultCallback = (ShowResult result) => {
            if(result == ShowResult.Finished || (result == ShowResult.Skipped && !isRewarded)) {
                OnADFinished.doAction();
            } else {
                OnADFailed.doAction();
            }
        };
        Advertisement.Show(zone, options);
    }
}
