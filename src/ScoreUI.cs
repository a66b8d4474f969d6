/*
 * Shows both players' scores on two labels, putting the chosen side's score on the major label. On
 * enable it subscribes to both score-change events and fills both labels at once. It unsubscribes
 * on disable. Before the game has started, both steps are skipped.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 分数UI
/// </summary>
public class ScoreUI : MonoBehaviour
{
		public int sideNum; //选择玩家号数		
		public Text majorScoreText;
		public Text minorScoreText;	
		//==============================
		private void OnEnable ()
		{
				if (!StartFlag.isStart) {
						return;
				}
				DataClass.Instance.gameData.OnP1ScoreChange.OnAction += P1ScoreUpdate;
				DataClass.Instance.gameData.OnP2ScoreChange.OnAction += P2ScoreUpdate;				
				
				P1ScoreUpdate (DataClass.Instance.gameData.P1Score);
				P2ScoreUpdate (DataClass.Instance.gameData.P2Score);
				
		}
		private void OnDisable ()
		{
				if (!StartFlag.isStart) {
						return;
				}
				DataClass.Instance.gameData.OnP1ScoreChange.OnAction -= P1ScoreUpdate;
				DataClass.Instance.gameData.OnP2ScoreChange.OnAction -= P2ScoreUpdate;				
		}
		//==============================
		private void P1ScoreUpdate (int score)
		{
				// Side 0 shows P1 on the major label. Any other sideNum shows P1 on the minor
				// label and P2 on the major one.
				Text text = sideNum == 0 ? majorScoreText : minorScoreText;
				text.text = score.ToString ();
		}
		private void P2ScoreUpdate (int score)
		{
				Text text = sideNum == 0 ? minorScoreText : majorScoreText;
				text.text = score.ToString ();		
		}
	
}
