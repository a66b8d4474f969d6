/*
 * Drives a row of indicator dots. The first fullDot images are shown, the one at highlightNum gets
 * highlightSprite and the rest get normalSprite. For example, fullDot 3 and highlightNum 1 show
 * dots 0 to 2 with dot 1 highlighted.
 */
using UnityEngine;
using UnityEngine.UI;

public class DotNavigator : MonoBehaviour {

    public Sprite normalSprite, highlightSprite;

    public Image[] dotImage;

    public void UpdateDot( int fullDot, int highlightNum )
    {
        for (int i = 0; i < dotImage.Length; ++i)
        {
            dotImage[i].gameObject.SetActive(i < fullDot);
            dotImage[i].sprite = i == highlightNum ? highlightSprite : normalSprite;
            dotImage[i].SetNativeSize();
        }
    }
}
