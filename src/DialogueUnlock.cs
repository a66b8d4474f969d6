/*
 * An unlock dialog built from an UnlockCondition. The message is the condition's text, and the no
 * button reads the localized "ok". The unlock button, its cost and the current-credit display
 * appear only when the cost type is neither notAvailable nor free. ButtonActSelect plays the
 * matching sound, hands the option to the handler and kills the dialog through GameObjectProvider.
 * As a plain MonoBehaviour it has no isQuit or isKill guard against repeat taps.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 일반 대화상자 스크립트.
/// </summary>
public class DialogueUnlock : MonoBehaviour
{
    public Text titleText;
    public Text messageText;
    public Text yesText;
    public Text noText;
    public GameObject unlockBtnObject;
    public Image iconImage;
    public DCCostControl costControl;
    public GameObject currentCreditObject;

    private string noSound;
    private string yesSound;

    private System.Action<int> selectAction;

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
    public void Init(string title, Sprite iconSprite, UnlockCondition unlockCond , System.Action<int> handler, string yesSoundName = "", string noSoundName = "")
    {
        titleText.text = title;
        messageText.text = unlockCond.GetUnlockCondString();
        noText.text = Localization.Get("ok");
        selectAction = handler;

        
        // Free and unavailable costs both hide the purchase path and leave only the ok button. In
        // that case yesText and costControl keep whatever values they held before.
        if (unlockCond.unlockCost.type == DCCostType.notAvailable || unlockCond.unlockCost.type == DCCostType.free )
        {
            unlockBtnObject.SetActive(false);
            currentCreditObject.SetActive(false);
        }
        else
        {
            unlockBtnObject.SetActive(true);
            yesText.text = Localization.Get("unlock");
            costControl.Cost = unlockCond.unlockCost;
            currentCreditObject.SetActive(true);
        }
        

        if (iconSprite == null)
        {
            iconImage.gameObject.SetActive(false);
        }
        else
        {
            iconImage.gameObject.SetActive(true);
            iconImage.sprite = iconSprite;
            iconImage.SetNativeSize();
        }

        // Overrides apply only for non-empty names, and they survive only if OnEnable has already
        // reset the defaults.
        if (!string.IsNullOrEmpty(yesSoundName))
            yesSound = yesSoundName;

        if (!string.IsNullOrEmpty(noSoundName))
            noSound = noSoundName;
    }

    public void ButtonActSelect(int selectOption)
    {
        DCUtility.soundPopAtOrigin(selectOption == 0 ? yesSound : noSound);
        if (selectAction != null)
        {
            selectAction(selectOption);
        }

        GameObjectProvider.Instance.KillObject(gameObject);
    }

}
