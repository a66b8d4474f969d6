/*
 * Shows either the player's cumulative single score or the last game's score, chosen by
 * showCumulativeScore.
 */
using UnityEngine;

public class SingleTotalScore : MonoBehaviour
{
	public UnityEngine.UI.Text totalScoreText;
	public bool showCumulativeScore = false;

	void OnEnable()
	{
		if (!StartFlag.isStart)
			return;

		UpdateUI();
	}

	void UpdateUI()
	{
		if (showCumulativeScore)
		{
			totalScoreText.text = DataClass.Instance.userData.singleTotalScore.ToString("N0");
		}
		else
		{
			SingleGameRecord sgr = DataClass.Instance.gameData.currentSingleGameRecord;
			totalScoreText.text = sgr.lastScore.ToString("N0");
		}
	}
}
