/*
 * While enabled after the game has started, it follows the time-change event. It writes the
 * remaining time as whole seconds to every label and switches on a warning effect below five
 * seconds.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 时间UI
/// </summary>
public class TimeUI : MonoBehaviour
{
		public Text[] timeText;	 //时间显示
		public GameObject timeWarnEffect; //时间报警特效
		//===============================
		private void OnEnable ()
		{
				if (!StartFlag.isStart) {
						return;
				}
				DataClass.Instance.gameData.OnLeftGameTimeChange.OnAction += UpdateUI;
				UpdateUI (DataClass.Instance.gameData.LeftGameTime);
		}

		private void OnDisable ()
		{
				if (!StartFlag.isStart) {
						return;
				}
				DataClass.Instance.gameData.OnLeftGameTimeChange.OnAction -= UpdateUI;
		}
		//================================
		private void UpdateUI (float time)
		{
				// The "0" format rounds, so 4.6 shows "5" with the warning already on.
				timeWarnEffect.SetActive (time < 5f);			
				for (int i=0;i<timeText.Length;i++) {
						timeText [i].text = time.ToString ("0");
				}
		}
}
