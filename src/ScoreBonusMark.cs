/*
 * Shows or hides the double-score mark from the bonus flag on each enable, once the game has
 * started.
 */
using UnityEngine;

/// <summary>
/// 显示连续得分X2标记,根据触发器
/// </summary>
public class ScoreBonusMark : MonoBehaviour
{
		public GameObject scoreBonusMark; //显示连续得分X2标记
		//==============================
		private void OnEnable ()
		{
				if (!StartFlag.isStart) {
						return;
				}
				scoreBonusMark.SetActive (DataClass.Instance.gameData.scoreBonusFlag);
		}		
}
