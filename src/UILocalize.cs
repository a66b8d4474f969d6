using UnityEngine.UI;

/// <summary>
/// Localize widget should be used on labels and other widgets that have localization in mind.
/// </summary>
using UnityEngine;

[AddComponentMenu("NGUI/UI/Localize")]
[ExecuteInEditMode]
public class UILocalize : MonoBehaviour
{
    public string key;
	
	/// <summary>
	/// Localize the widget on enable.
	/// </summary>
	
	void OnEnable() { if (mStarted) OnLocalize(); }

    /// <summary>
    /// Manually set the label info.
    /// </summary>

    public string value { set { if (!string.IsNullOrEmpty(value)) { Text txtW = GetComponent<Text>(); TextMesh txtM = GetComponent<TextMesh>(); if (txtW != null) txtW.text = value; if (txtM != null) txtM.text = value; } } }
	
	/// <summary>
	/// OnEnable runs before Start on the first enable, so this flag leaves the first lookup to
	/// Start and lets later enables refresh.
	/// </summary>
	bool mStarted = false;
	
	void  Start ()
	{
		mStarted = true;
		OnLocalize();
	}
	
	/// <summary>
	/// This function is called by the Localization manager via a broadcast SendMessage.
	/// </summary>
	
	void OnLocalize ()
	{
		// If no localization key has been specified, use the label's text as the key
		if (string.IsNullOrEmpty(key))
        {
            Text txtW = GetComponent<Text>();
            // Text found on the first pass becomes the key and stays, so later language changes
            // look up that original text. With both components present, TextMesh wins.
            if (txtW != null) key = txtW.text;
            TextMesh txtM = GetComponent<TextMesh>();
            if (txtM != null) key = txtM.text;
        }

		// If we still don't have a key, leave the value as blank
        if (!string.IsNullOrEmpty(key))
            value = Localization.Get(key);
		
	}
}
