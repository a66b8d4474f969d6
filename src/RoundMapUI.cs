/*
 * Shows the season's round map: the season label and one star per round cleared before the current
 * one. After a win, the current round's star pops with a particle and sound after a delay. From
 * round index 9 on, the pop also shows the clear mark.
 */
using UnityEngine;

public class RoundMapUI : DCAnimateClose
{
	public UnityEngine.UI.Text seasonNumText;
    public GameObject[] starObj;
    public GameObject starPopPtcPrefab;
    public GameObject clearMarkObj;

    void OnEnable()
    {
        // Stopped before the start check, so a pop still pending from an earlier showing never
        // fires.
        DCAnimation.Stop(gameObject);
        if (!StartFlag.isStart)
            return;

        UpdateUI();
    }
    
	void UpdateUI()
	{
        GameData gd = DataClass.Instance.gameData;
        clearMarkObj.SetActive(false);
		SingleGameRecord sgr = DataClass.Instance.gameData.currentSingleGameRecord;
		seasonNumText.text = string.Format("{0} <color=white>{1}</color>",Localization.Get("season"), (int)sgr.currentSeasonNum + 1);
        var clearRound = gd.P1Score > gd.P2Score ? gd.currentRoundNum + 1 : gd.currentRoundNum;
        for (int i = 0; i < starObj.Length; ++i)
        {
            // Round index 3 lights stars 0 to 2, and star 3 is lit only by PopPtc after a win.
            starObj[i].SetActive(i < gd.currentRoundNum);
        }
        // pop star
        if (gd.P1Score > gd.P2Score)
        {
            DCAnimation.AddWaitAnim(gameObject, 0.5f, PopPtc);
        }
    }

    void PopPtc()
    {
        GameData gd = DataClass.Instance.gameData;
        if (gd.currentRoundNum >= 9)
        {
            DCUtility.soundPopAtOrigin("newSeason");
            clearMarkObj.SetActive(true);
        }

        starObj[gd.currentRoundNum].SetActive(true);
        starObj[gd.currentRoundNum].GetComponent<Animator>().Play("pop", 0, 0);
        if(starPopPtcPrefab != null)
        {
            // The particle comes from the "effect" pool at the star's position, parented under the
            // UIAnchor-tagged object.
            var ptc = PoolManagerUtility.Spawn("effect",starPopPtcPrefab, starObj[gd.currentRoundNum].transform.position, Quaternion.identity, GameObject.FindGameObjectWithTag("UIAnchor").transform);
            ptc.ResetRotScale();
            DCUtility.soundPopAtOrigin("starPop");
        }
    }
}
