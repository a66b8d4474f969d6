/*
 * Shows the newly opened season number, 1-based, in the title and in the localized description.
 */
using UnityEngine;

public class SingleSeasonUpUI : DCAnimateClose
{
	public UnityEngine.UI.Text seasonNumText;
	public UnityEngine.UI.Text descText;

	void OnEnable()
	{
		if (!StartFlag.isStart)
			return;

		UpdateUI();
	}
 
	void UpdateUI()
	{
		SingleGameRecord sgr = DataClass.Instance.gameData.currentSingleGameRecord;
		seasonNumText.text = ((int)sgr.currentSeasonNum + 1).ToString();
		descText.text = string.Format(Localization.Get("newSeasonOpenDesc"), (int)sgr.currentSeasonNum + 1);
	}
}
