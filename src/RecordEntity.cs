/*
 * Fills one leaderboard row, or hides it when rank is zero or negative.
 */
using UnityEngine;
using UnityEngine.UI;

public class RecordEntity : MonoBehaviour
{
	public Text rankText, nameText, scoreText;
	public GameObject isPlayerMark;
	public void Init (int rank, string pName, long score, bool isPlayer)
	{
		if (rank <= 0) {
			gameObject.SetActive (false);
			return;
		}
		gameObject.SetActive (true);
		rankText.text = rank.ToString ();
		// Names over 10 characters become 8 plus an ellipsis, so a 12-character name shows as 11.
		nameText.text = pName.Length > 10 ? pName.Substring (0, 8) + "..." : pName;
		scoreText.text = score > 999999 ? DCUtility.intToSimple (score, true) : score.ToString ("N0");
		isPlayerMark.SetActive (isPlayer);
	}
}
