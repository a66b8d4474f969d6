/*
 * Shows the best single score. bestTab page 0 means the last game was won with a positive score at
 * or above the best, and page 1 covers every other case.
 */
using UnityEngine;

public class SingleBestScore : MonoBehaviour
{
	public UnityEngine.UI.Text totalScoreText;
	public DCTab bestTab;

	void OnEnable()
	{
		if (!StartFlag.isStart)
			return;

		UpdateUI();
	}

	void UpdateUI()
	{
		SingleGameRecord sgr = DataClass.Instance.gameData.currentSingleGameRecord;
		GameData gd = DataClass.Instance.gameData;
		totalScoreText.text = sgr.bestScore.ToString("N0");
		bestTab.TabSelect(gd.P1Score > gd.P2Score && sgr.lastScore > 0 && sgr.lastScore >= sgr.bestScore ? 0 : 1);
	}
}
