/*
 * Each time the object is enabled after startup, shows the current round's score in bestScoreText.
 */
using UnityEngine;
using UnityEngine.UI;

public class ChampionRoundBestScoreUI : MonoBehaviour {

    public Text bestScoreText;

    private void OnEnable()
    {
        if (!StartFlag.isStart)
            return;

        UpdateUI();
    }

    private void UpdateUI()
    {
        bestScoreText.text = DataClass.Instance.gameData.currentRoundData.score.ToString();
    }

}
