// Stand-in for Unity Ads (UnityEngine.Advertisements), the members UnityAdsHelper uses: ads are ready and a shown ad
// ends as Finished, unless a test set another answer (Advertisement.SetTestAnswer) for the current engine.
using System;

namespace UnityEngine.Advertisements
{
    public enum ShowResult { Failed, Skipped, Finished }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback;
    }

    public static class Advertisement
    {
        class Answer
        {
            public bool ready = true;
            public ShowResult result = ShowResult.Finished;
        }

        // Test-only: whether ads are ready and how a shown ad ends, until the engine is reset.
        public static void SetTestAnswer(bool ready, ShowResult result)
        {
            Answer answer = NativeBridge.State<Answer>();
            answer.ready = ready;
            answer.result = result;
        }

        public static bool IsReady(string zoneId)
        {
            return NativeBridge.State<Answer>().ready;
        }

        public static void Show(string zoneId, ShowOptions options)
        {
            Answer answer = NativeBridge.State<Answer>();
            ShowResult result = answer.ready ? answer.result : ShowResult.Failed;
            Debug.Log("Unity Ads: " + zoneId + " " + result);
            if (options != null && options.resultCallback != null) options.resultCallback(result);
        }
    }
}
