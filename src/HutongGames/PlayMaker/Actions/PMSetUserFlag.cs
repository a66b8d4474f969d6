/*
 * Writes an integer to a named user flag and saves user data straight away, finishing in the same
 * frame it enters.
 */
using UnityEngine;

namespace HutongGames.PlayMaker.Actions
{
	[ActionCategory(ActionCategory.Logic)]
	[Tooltip("Sends Events based on the comparison of 2 Integers.")]
	public class PMSetUserFlag : FsmStateAction
	{
		[RequiredField]
		public string flagName;

		[RequiredField]
		public FsmInt integer;

		public override void Reset()
		{
			flagName = string.Empty;
			integer = 1;
		}

		public override void OnEnter()
		{
      DataClass.Instance.userData.SetFlag(flagName, integer.Value);
      DataClass.Instance.SaveUserData();

			Finish();
		}
	}
}
