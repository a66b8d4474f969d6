/*
 * Finds a named object through GameObjectProvider and calls SendMessage with eventName on it; a
 * missing object or receiver is ignored, and the action finishes at once.
 */
using UnityEngine;
using HutongGames.PlayMaker;

namespace HutongGames.PlayMaker.Actions
{
	[ActionCategory("GameObject")]
	public class PMSendMessage : FsmStateAction
	{
    public FsmString obj;
    public FsmString eventName;

		public override void OnEnter()
		{
      GameObject obj_to_send = GameObjectProvider.Instance.GetObject(obj.Value);

      if (obj_to_send != null)
      {
        obj_to_send.SendMessage(eventName.Value, SendMessageOptions.DontRequireReceiver);
      }

		  Finish();
		}
	}
}
