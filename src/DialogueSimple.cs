/*
 * A dialog with no text of its own. Init stores the handler and whether a selection should leave
 * the dialog alive. ButtonActSelect plays the yes or no sound and calls the handler, then kills
 * the dialog through GameObjectProvider unless dontKiilWithSelect was set.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 일반 대화상자 스크립트.
/// </summary>
public class DialogueSimple : DCAnimateClose
{
    private string yesSound;
    private string noSound;

    private bool dontKiilWithSelect;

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
    public void Init( System.Action<int> handler, bool dontKiilWithSelect = false)
    {
        this.dontKiilWithSelect = dontKiilWithSelect;
        selectAction = handler;
    }

    public void ButtonActSelect(int selectOption)
    {
        DCUtility.soundPopAtOrigin(selectOption == 0 ? yesSound : noSound);
        if (selectAction != null)
        {
            selectAction(selectOption);
        }

        // With dontKiilWithSelect true, the dialog stays until something else removes it.
        if (!dontKiilWithSelect)
        {
            GameObjectProvider.Instance.KillObject(gameObject);
        }
    }

}
