using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

/// <summary>
/// Unlock condition entity class
/// </summary>
[System.Serializable]
public class UnlockConditionEntity {

	//Unlock Condition Type.
	public UnlockType unlockType;
  
	//Number required to unlock.
	public ObscuredInt unlockNum;
}
