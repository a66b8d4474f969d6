// Stand-in for Stan's Android Native plugin, Google Analytics part: prints what it tracks.
using UnityEngine;

public class AndroidGoogleAnalytics : SA_Singleton<AndroidGoogleAnalytics>
{
    public void StartTracking()
    {
        Debug.Log("Analytics: tracking started");
    }

    public void SendView(string viewName)
    {
        Debug.Log("Analytics: view " + viewName);
    }

    public void SendEvent(string category, string action, string label)
    {
        Debug.Log("Analytics: event " + category + " / " + action + " / " + label);
    }
}
