/*
 * A yes/no dialog built on DCAnimateClose. OnEnable plays the pop sound and resets both button
 * sounds to "click2". Init then fills the texts, buttons and icon and sets any sound overrides.
 * ButtonActSelect plays the chosen sound, passes the option to the handler and asks
 * GameObjectProvider to kill the dialog. Custom sounds last only if Init runs after the dialog is
 * enabled.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 일반 대화상자 스크립트.
/// </summary>
public class Dialogue : DCAnimateClose
{
	public Text titleText;
	public Text messageText;
	public Text yesText;
	public Text noText;
    public GameObject yesBtn;
    public GameObject noBtn;
    public Image iconImage;

    private string noSound;
    private string yesSound;
    
	private System.Action<int> selectAction;

    void OnEnable()
    {
        DCUtility.soundPop(gameObject, "pop");
        noSound = yesSound = "click2";
    }

    void OnDisable()
    {
    }


    /// <summary>
    /// 대화상자 구성.
    /// </summary>
    public void Init(string title, Sprite iconSprite, string message, string yesCaption, string noCaption, System.Action<int> handler, string yesSoundName = "", string noSoundName = "")
    {
        if (titleText != null)
        {
            titleText.text = title;
        }
		messageText.text = message;
        selectAction = handler;

        // An empty or null caption hides its button, so the dialog can show one button or none.
        if (string.IsNullOrEmpty(yesCaption))
        {
            yesBtn.SetActive(false);
        }
        else
        {
            yesBtn.SetActive(true);
            yesText.text = yesCaption;
        }

        if (string.IsNullOrEmpty(noCaption))
        {
            noBtn.SetActive(false);
        }
        else
        {
            noBtn.SetActive(true);
            noText.text = noCaption;
        }

        

        // A null sprite hides the icon. Native size is applied only when preserveAspect is off, so
        // aspect-preserving icons keep their laid-out box.
        if (iconSprite == null)
        {
            iconImage.gameObject.SetActive(false);
        }
        else
        {
            iconImage.gameObject.SetActive(true);
            iconImage.sprite = iconSprite;
            if( !iconImage.preserveAspect )
                iconImage.SetNativeSize();
        }

        if (!string.IsNullOrEmpty(yesSoundName))
            yesSound = yesSoundName;

        if (!string.IsNullOrEmpty(noSoundName))
            noSound = noSoundName;
    }

    public void ButtonActSelect( int selectOption )
    {
        // Clicks are ignored once isQuit or isKill is set, so a repeat tap does not call the
        // handler again.
        if (isQuit || isKill)
            return;

		// Option 0 plays the yes sound, and any other value plays the no sound.
		DCUtility.soundPopAtOrigin( selectOption ==0 ? yesSound : noSound );
		if( selectAction != null )
		{
			selectAction( selectOption );
		}


        // When no provider instance exists, the dialog is not removed here.
        if (GameObjectProvider.Instance != null )
            GameObjectProvider.Instance.KillObject(gameObject);

    }

}
