/*
 * Shows the points a win added and animates one star per goal of margin. UpdateUI writes the badge
 * text by mode. Single shows ten per goal with a season multiplier label, and Champion shows only
 * the gain over gd.currentRoundScore. It then starts StartStarCountAnim, which hides every star
 * and reveals them one by one.
 */
using UnityEngine;
using System.Collections;

public class WinBadgeScore : MonoBehaviour
{
	public UnityEngine.UI.Text winBadgeScoreText;
	public GameObject seasonMultifilerObj;
	public UnityEngine.UI.Text seasonMultyBonusText;
    public GameObject[] starObj;
    public GameObject starPopPtcPrefab;

	void OnEnable()
	{
		// Cancels any star animation left from an earlier showing before the start check.
		StopAllCoroutines();
		if (!StartFlag.isStart)
			return;

		UpdateUI();
	}

	void UpdateUI()
	{
		GameData gd = DataClass.Instance.gameData;
		if (seasonMultifilerObj != null)
		{
			seasonMultifilerObj.SetActive(false);
		}

		int score = gd.P1Score - gd.P2Score;

		if (winBadgeScoreText != null)
		{
			switch (gd.currentGameMode)
			{
				case DCGameMode.Single:
					// A draw still shows "+0". The multiplier label appears from season index 1
					// on; for example, index 2 shows "x3".
					if (score >= 0)
					{
						winBadgeScoreText.text = string.Format("+{0}", score*10);
						if (seasonMultifilerObj != null && gd.currentSeasonNum > 0)
						{
							seasonMultifilerObj.SetActive(true);
							seasonMultyBonusText.text = string.Format("x{0}", (gd.currentSeasonNum + 1));
						}
					}
					else
					{
						winBadgeScoreText.text = string.Empty;
					}
					break;
				case DCGameMode.Champion:
					var newScore = score * 10 * (gd.scoreBonusFlag == true ? 10 : 1);
					if (newScore > gd.currentRoundScore)
					{
						// For example, 4 goals ahead with the bonus is 400, and against a stored
						// 150 this shows "+250".
						winBadgeScoreText.text = string.Format("+{0}", newScore-gd.currentRoundScore);
					}
					else
					{
						winBadgeScoreText.text = string.Empty;
					}
					break;
			}
		}
        StartCoroutine(StartStarCountAnim());
    }

    IEnumerator StartStarCountAnim()
    {
        GameData gd = DataClass.Instance.gameData;
        var score = gd.P1Score - gd.P2Score;
        for (int i = 0; i < starObj.Length; ++i)
        {
            starObj[i].SetActive(false);
        }
        for (int i = 0; i < starObj.Length; ++i)
        {
            // Each star below the goal margin appears 0.2 seconds after the one before it. A
            // margin of 0 or less shows none.
            if (i < score)
            {
                yield return new WaitForSeconds(0.2f);
                if (starPopPtcPrefab != null)
                {
                    var ptc = PoolManagerUtility.Spawn("effect",starPopPtcPrefab, starObj[i].transform.position, Quaternion.identity, GameObject.FindGameObjectWithTag("UIAnchor").transform);
                    ptc.ResetRotScale();
                    DCUtility.soundPopAtOrigin("starPop");
                }
                starObj[i].SetActive(true);
            }
        }
        yield return null;
    }
}
