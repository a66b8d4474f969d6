/*
 * On a back event, sends eventName to the PlayMaker FSM found by fsmObjName and to the directly
 * assigned fsmObj; either, both or neither may fire.
 */
using UnityEngine;

public class BackEventAct : MonoBehaviour {

    public PlayMakerFSM fsmObj;

    public string fsmObjName;
    public string eventName;

    private void BackEvent()
    {
        if (!string.IsNullOrEmpty(fsmObjName))
        {
            GameObjectProvider.Instance.GetFSM(fsmObjName).SendEvent(eventName);
        }

        if (fsmObj != null)
        {
            fsmObj.SendEvent(eventName);
        }
    }
}
