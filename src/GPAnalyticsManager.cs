/*
 * Forwards analytics calls to AndroidGoogleAnalytics.instance: tracking starts in Start, and
 * SendView and SendEvent pass their arguments straight through. The most recently awakened object
 * becomes Instance.
 */
using UnityEngine;

public class GPAnalyticsManager : MonoBehaviour
{

    public static GPAnalyticsManager Instance;

    void Awake(){
        Instance = this;
    }

	// Use this for initialization
	void Start ()
    {
        StartAnalytics ();
	}

	private void StartAnalytics()
	{
        AndroidGoogleAnalytics.instance.StartTracking();
	}

    public void SendView(string viewName)
    {
        AndroidGoogleAnalytics.instance.SendView(viewName);
    }

    public void SendEvent(string category, string action, string label)
    {
        AndroidGoogleAnalytics.instance.SendEvent(category, action, label);
    }

}
