/*
 * Shows a native ad panel. ShowNativeAD activates the object, sets both title texts and starts two
 * downloads whose callbacks turn the icon and the main image into sprites. Close clears
 * AdManager's native-ad flag and destroys the panel. The link button calls AdPlugin.OpenBrowser,
 * opens the stored link and then closes the panel. A separate button opens a fixed opt-out page.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;

public class NativeADManager : MonoBehaviour {

    public Text titleText;
    public Text subTitleText;
    public Image iconImg;
    public Image mainImg;

    private string linkUrl;

    public void ShowNativeAD( string title, string subTitle, string icon, string image, string link)
    {
        linkUrl = link;
        gameObject.SetActive(true);

        titleText.text = title;
        subTitleText.text = subTitle;
        // Sprites are cleared first so the previous ad's images don't stay up while the downloads
        // run.
        iconImg.sprite = null;
        StartCoroutine(GetTexture( icon, delegate(Texture2D texture)
        {
            // Textures 8 pixels tall or smaller are skipped, leaving the slot empty.
            if (texture != null && texture.height > 8)
            {
                Rect imageRect = new Rect(0f, 0f, texture.width, texture.height);
                iconImg.sprite = Sprite.Create(texture, imageRect, new Vector2(0f, 0f));
            }
        }));

        mainImg.sprite = null;
        StartCoroutine(GetTexture(image, delegate(Texture2D texture)
        {
            if (texture != null && texture.height > 8)
            {
                Rect imageRect = new Rect(0f, 0f, texture.width, texture.height);
                mainImg.sprite = Sprite.Create(texture, imageRect, new Vector2(0f, 0f));
            }
        }));
    }


    public void ButtonAct_Close ()
    {
        AdManager.Instance.isNativeAd = false;
        Destroy(gameObject);
    }

    public void ButtonAct_GotoURL()
    {
        AdPlugin.OpenBrowser();
        Application.OpenURL(linkUrl);
        ButtonAct_Close();
    }

    public void ButtonAct_GotoOptOut ()
    {
        Application.OpenURL("http://rd.cauly.co.kr/opt-out");
    }

    IEnumerator GetTexture(string url, System.Action<Texture2D> callback)
    {
        WWW www = new WWW(url);
        yield return www;

        // The texture is handed over without checking for an error; the callers' size test decides
        // whether to use it.
        if (callback != null)
            callback(www.texture);
    }
}
