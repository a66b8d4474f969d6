/*
 * Applies item effects to one player's paddle. Once the game has started, enabling it sets the
 * base scale from the paddle size setting, hides the effect visuals and subscribes to the
 * effect-change event on gameData; disabling unsubscribes. On each event for its playerNum, the
 * freeze, slow and enlarge end times set PaddleControl speeds and start or quit the effect
 * visuals. Update then eases the scale toward the base size or 1.5 times it.
 */
using UnityEngine;

/// <summary>
/// 挂在球拍上，响应道具效果
/// </summary>
public class PaddleEffectAttach : MonoBehaviour
{
    public int playerNum;
    public DCAnimateClose slowEffect;
    public DCAnimateClose freezeEffect;
    // Enlarger effect size
    private Vector3 defaultSize = Vector3.one;
    private bool isEnlargerFlag;
    private Transform myTrans;
    void OnEnable()
    {
        myTrans = transform;
        if (!StartFlag.isStart){
            return;
        }
        // Each step of paddleSize above 1 adds 20 percent: a paddleSize of 3 gives 1 + 2 × 0.2 =
        // 1.4.
        defaultSize = Vector3.one * (1+(SettingData.Instance.paddleSize-1)*0.2f);
        DataClass.Instance.gameData.OnEffectChange.OnAction += UpdateEffect;
        slowEffect.gameObject.SetActive(false);
        freezeEffect.gameObject.SetActive(false);
        isEnlargerFlag = false;
        transform.localScale = defaultSize;
    }
    void OnDisable()
    {
        if (!StartFlag.isStart){
            return;
        }
        DataClass.Instance.gameData.OnEffectChange.OnAction -= UpdateEffect;
    }
    /// <summary>
    /// 监听到道具效果发生变化
    /// </summary>
    private void UpdateEffect(int playerNum)
    {
        if (playerNum != this.playerNum){
            return;
        }
        GameData gameData = DataClass.Instance.gameData;
        PaddleControl paddleControl = GetComponent<PaddleControl>();
        //------冰冻效果
        if (gameData.freezeEffectEndTime[playerNum] > 0 && !freezeEffect.isAtived()){
            paddleControl.speed = 0;
            paddleControl.effectSpeed = 0;
            freezeEffect.gameObject.SetActive(false);
            GameObjectProvider.Instance.StartupObject(freezeEffect.gameObject, null);
        }
        else if (gameData.freezeEffectEndTime[playerNum] == 0 && freezeEffect.isAtived()){
            // When freeze ends, the paddle falls back to slow speeds if slow is still running,
            // else to the normal 40 and 1.
            if (gameData.slowEffectEndTime[playerNum] > 0){
                paddleControl.speed = 5;
                paddleControl.effectSpeed = 0.5f;
            }
            else{
                paddleControl.speed = 40;
                paddleControl.effectSpeed = 1;
            }
            GameObjectProvider.Instance.QuitObject(freezeEffect.gameObject);
        }
        //-----减速效果
        if (gameData.slowEffectEndTime[playerNum] > 0 && !slowEffect.isAtived()){
            // Slow only changes speed when no freeze is running, so a freeze keeps the paddle
            // still.
            if (gameData.freezeEffectEndTime[playerNum] == 0){
                paddleControl.speed = 5;
                paddleControl.effectSpeed = 0.5f;
            }
            slowEffect.gameObject.SetActive(false);
            GameObjectProvider.Instance.StartupObject(slowEffect.gameObject, null);
        }
        else if (gameData.slowEffectEndTime[playerNum] == 0 && slowEffect.isAtived()){
            if (gameData.freezeEffectEndTime[playerNum] == 0){
                paddleControl.speed = 40;
                paddleControl.effectSpeed = 1;
            }
            GameObjectProvider.Instance.QuitObject(slowEffect.gameObject);
        }
        //--------放大效果(只有地效果end时间，声音特效在检测碰撞reset时触发了)
        if (gameData.paddleEnlargerEndTime[playerNum] > 0 && !isEnlargerFlag){
            isEnlargerFlag = true;
        }
        else if (gameData.paddleEnlargerEndTime[playerNum] == 0 && isEnlargerFlag){
            isEnlargerFlag = false;
        }
    }
    /// <summary>
    /// 进行放大动画
    /// </summary>
    void Update()
    {
        if (!isEnlargerFlag){
            if (myTrans.localScale.x > defaultSize.x){
                // Each frame closes 20 percent of the gap, then snaps once within 0.01. From 1.5
                // toward a base of 1 it goes 1.4, then 1.32, and so on.
                myTrans.localScale = Vector3.Lerp(myTrans.localScale, defaultSize, 0.2f);
                if (myTrans.localScale.x < defaultSize.x+0.01f){
                    myTrans.localScale = defaultSize;
                }
            }
        }
        else if (isEnlargerFlag){
            if (myTrans.localScale.x < defaultSize.x*1.5f){
                myTrans.localScale = Vector3.Lerp(myTrans.localScale, defaultSize*1.5f, 0.2f);
                if (myTrans.localScale.x > defaultSize.x*1.5f-0.01f){
                    myTrans.localScale = defaultSize*1.5f;
                }
            }
        }
    }
}
