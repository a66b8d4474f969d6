/*
 * Shows one Champion round's score when enabled. It shows either the stored round score or a score
 * computed from the match that just finished.
 */
using UnityEngine;

/// <summary>
/// 챔피언 던전 한라운드의 결과 점수 표시
/// </summary>
public class ChampionRoundScore : MonoBehaviour
{
	public UnityEngine.UI.Text roundScoreText;
	public bool showBestScore = false;

	void OnEnable()
	{
		if (!StartFlag.isStart)
			return;

		UpdateUI();
	}

	void UpdateUI()
	{
		GameData gd = DataClass.Instance.gameData;
		if (showBestScore)
		{
			roundScoreText.text = DataClass.Instance.gameData.currentRoundData.score.ToString("N0");
		}
		else
		{
			// A loss or draw clamps to 0. For example, 7 to 3 gives 4*10 = 40, or 400 with the
			// score bonus flag set.
			int score = Mathf.Clamp(gd.P1Score - gd.P2Score, 0, 1000000) * 10 * (gd.scoreBonusFlag == true ? 10 : 1);
			roundScoreText.text = score.ToString("N0");
		}
	}
}
