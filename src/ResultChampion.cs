/*
 * Fills the Champion result screen when enabled. It sets the round label, then sets the win badge
 * and new-record tabs by comparing against gd.currentRoundScore. It also sets the next-round
 * button and the bonus marker, then asks the rankDisplay panel to upload the score.
 */
using UnityEngine;

/// <summary>
/// 챔피언 결과 화면 처리
/// </summary>
public class ResultChampion : MonoBehaviour
{
	public UnityEngine.UI.Text roundNumText;
	public GameObject winBadgeObj;
	public GameObject nextButton;
	public GameObject scoreBonusObj;
	public DCTab[] newRecordTab;

	void OnEnable()
	{
		if (!StartFlag.isStart)
			return;

		// currentRoundNum is zero-based, hence the +1.
		roundNumText.text = string.Format("{0} {1}", (DataClass.Instance.gameData.currentRoundNum + 1).ToString(), Localization.Get("round"));
		GameData gd = DataClass.Instance.gameData;
		// Not clamped, so a loss gives a negative score. The new-record tab also needs the score
		// to be above 0.
		int score = (gd.P1Score - gd.P2Score) * 10 * (gd.scoreBonusFlag == true ? 10 : 1);

		winBadgeObj.SetActive(score > gd.currentRoundScore);
		foreach (DCTab t in newRecordTab)
		{
			t.TabSelect(score > 0 && score > gd.currentRoundScore ? 1 : 0);
		}

		nextButton.SetActive(DataClass.Instance.IsNextRoundAvailable());
		scoreBonusObj.SetActive(DataClass.Instance.gameData.scoreBonusFlag == true);
        GameObject rankDisplay = GameObjectProvider.Instance.GetObject("rankDisplay");
        if (rankDisplay != null)
        {
            rankDisplay.GetComponent<RecordUIControl>().UploadScore();
        }
	}

	/// <summary>
	/// Sends EXITGAME to GameControl's state machine.
	/// </summary>
	void BackEvent()
	{
		GameControl.Instance.fsm.SendEvent("EXITGAME");
	}
}
