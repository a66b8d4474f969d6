/*
 * A confirm dialog that shows a cost. OnEnable plays the pop sound and resets both sounds to
 * "click". Init fills the title, message and both captions, hands the DCCost to costControl for
 * display, and sets the icon and any sound overrides. ButtonActSelect plays the chosen sound,
 * calls the handler with the option and has GameObjectProvider kill the dialog. Unlike Dialogue,
 * empty captions do not hide buttons.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 비용 기능이 있는 대화상자 스크립트.
/// </summary>
public class DialogueCost : DCAnimateClose
{
    public Text titleText;
    public Text messageText;
    public Text yesText;
    public Text noText;
    public Image iconImage;
    public DCCostControl costControl;

    /// <summary>
    /// Protected, so derived dialogs can reach the sounds and the handler.
    /// </summary>
    protected string noSound;
    protected string yesSound;

    protected System.Action<int> selectAction;

    void OnEnable()
    {
        DCUtility.soundPop(gameObject, "pop");
        noSound = yesSound = "click";
    }

    void OnDisable()
    {
    }


    /// <summary>
    /// 대화상자 구성.
    /// </summary>
    public void Init(string title, Sprite iconSprite, string message, string yesCaption, string noCaption, DCCost costValue, System.Action<int> handler, string yesSoundName = "", string noSoundName = "")
    {
        titleText.text = title;
        messageText.text = message;
        yesText.text = yesCaption;
        noText.text = noCaption;
        selectAction = handler;
        costControl.Cost = costValue;

        if (iconSprite == null)
        {
            iconImage.gameObject.SetActive(false);
        }
        else
        {
            iconImage.gameObject.SetActive(true);
            iconImage.sprite = iconSprite;
            // Native size is applied whatever preserveAspect is set to.
            iconImage.SetNativeSize();
        }

        if (!string.IsNullOrEmpty(yesSoundName))
            yesSound = yesSoundName;

        if (!string.IsNullOrEmpty(noSoundName))
            noSound = noSoundName;
    }

    public void ButtonActSelect(int selectOption)
    {
        // Once isQuit or isKill is set, further clicks do nothing.
        if (isQuit || isKill)
            return;

        DCUtility.soundPopAtOrigin(selectOption == 0 ? yesSound  : noSound );
        if (selectAction != null)
        {
            selectAction(selectOption);
        }

        GameObjectProvider.Instance.KillObject(gameObject);
    }

}
