/*
 * On entry, compares integer1 with a stored user flag, sends one of three events and finishes in
 * the same frame.
 */
using UnityEngine;

namespace HutongGames.PlayMaker.Actions
{
	[ActionCategory(ActionCategory.Logic)]
	[Tooltip("Sends Events based on the comparison of 2 Integers.")]
	public class PMUserFlagTest : FsmStateAction
	{
		[RequiredField]
		public string flagName;

		[RequiredField]
		public FsmInt integer1;

		[Tooltip("Event sent if Int 1 is less than userFlag")]
		public FsmEvent lessThan;

		[Tooltip("Event sent if Int 1 equals userFlag")]
		public FsmEvent equal;

		[Tooltip("Event sent if Int 1 is greater than userFlag")]
		public FsmEvent greaterThan;

		public override void Reset()
		{
			flagName = string.Empty;
			// The default compares against 1 with no events set, which ErrorCheck reports.
			integer1 = 1;

			equal = null;
			lessThan = null;
			greaterThan = null;
		}

		public override void OnEnter()
		{
			DoIntCompare();
			Finish();
		}

		void DoIntCompare()
		{
      // The flag is read again for each comparison, and only one branch can match for any pair of
      // ints.
      if (integer1.Value == DataClass.Instance.userData.GetFlag(flagName))
				Fsm.Event(equal);

      else if (integer1.Value > DataClass.Instance.userData.GetFlag(flagName))
				Fsm.Event(lessThan);

      else if (integer1.Value < DataClass.Instance.userData.GetFlag(flagName))
				Fsm.Event(greaterThan);
		}

		public override string ErrorCheck()
		{
			// The check fails only when all three events are empty; setting any one of them is
			// enough.
			if (FsmEvent.IsNullOrEmpty(equal) && FsmEvent.IsNullOrEmpty(lessThan) && FsmEvent.IsNullOrEmpty(greaterThan))
			{
				return "Action sends no events!";
			}
			return "";
		}
	}
}
