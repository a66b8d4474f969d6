/*
 * Shows a Champion total when enabled, with group separators. showAllSeasonTotalScore chooses
 * between the user's all-season total and the current season's total.
 */
using UnityEngine;

/// <summary>
/// 챔피언 던전의 총 점수 표시
/// </summary>
public class ChampionTotalScore : MonoBehaviour
{
	public UnityEngine.UI.Text totalScoreText;
	public bool showAllSeasonTotalScore = false;

	void OnEnable()
	{
		if (!StartFlag.isStart)
			return;

		UpdateUI();
	}

	void UpdateUI()
	{
		if (showAllSeasonTotalScore == true)
		{
			totalScoreText.text = DataClass.Instance.userData.GetChampionTotalScore().ToString("N0");
		}
		else
		{
			totalScoreText.text = DataClass.Instance.gameData.currentSeasonData.GetSeasonTotalScore().ToString("N0");
		}
	}
}
