/*
 * Holds unlock conditions and a cost. IsUnlockAvailable checks each condition against user data,
 * and GetUnlockCondString builds a localized, newline-separated description.
 */
using UnityEngine;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;

/// <summary>
/// 언락 조건.
/// </summary>
[System.Serializable]
public class UnlockCondition {
	public List<UnlockConditionEntity> unlockCond;
	public DCCost unlockCost;

	/// <summary>
	/// 잠김 해지 유무.
	/// </summary>
	/// <returns><c>true</c>, if unlock available was ised, <c>false</c> otherwise.</returns>
	public bool IsUnlockAvailable(){
		UserData userData = DataClass.Instance.userData;
		// An empty or null list counts as unlocked.
		if(unlockCond == null || unlockCond.Count == 0){
			return true;
		}
		ObscuredBool result = true;
		for (int i = 0; i < unlockCond.Count; i++) {
			switch(unlockCond[i].unlockType){
			case UnlockType.ChampSeasonClear:
				// unlockNum is used as a season index. A season counts as cleared when its last
				// round has a nonzero score, and any uncleared season keeps the result false.
				List<RoundData> rd = userData.seasonData[(int)unlockCond[i].unlockNum].roundData;
				if(rd[rd.Count - 1].score == 0){
					result = false;
				}
				break;
			default:
				break;
			}
		}
		return result;
	}

	/// <summary>
	/// 잠김 해지 조건 텍스트.
	/// </summary>
	/// <returns>The unlock cond string.</returns>
	public string GetUnlockCondString(){
		string result = string.Empty;
		if(unlockCond == null || unlockCond.Count == 0){
			return result;
		}
		for (int i = 0; i < unlockCond.Count; i++) {
			switch(unlockCond[i].unlockType){
			case UnlockType.ChampSeasonClear:
				// The +1 turns the zero-based season index into the displayed number.
				result += string.Format(Localization.Get("unlock-champSeason"), (int)unlockCond[i].unlockNum + 1);
				break;
			default:
				break;
			}
			// Separators go between entries only, and entries of other types still add one.
			if(i < unlockCond.Count - 1){
				result += "\n";
			}
		}
		return result;
	}
}
