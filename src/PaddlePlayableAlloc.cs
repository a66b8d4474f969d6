/*
 * Spawns one player's paddle model under prefabAnchor and measures its reach. While enabled after
 * startup, it rebuilds on each equipment change. In Single and Champion mode, player 0 gets the
 * equipped P1 paddle and any other player gets a random paddle from the first six entries of
 * paddleList. In Vs mode each player uses their own equipped paddle. scale stays 0 when no prefab
 * is chosen.
 */
using UnityEngine;

public class PaddlePlayableAlloc : MonoBehaviour {

    public int playerNum;

    public Transform prefabAnchor;
    


    public float scale = 0;

    void OnEnable()
    {
        if (!StartFlag.isStart)
            return;

        DataClass.Instance.userData.equipData.OnEquipChange.OnAction += UpdateEquip;
        UpdateEquip();
    }

    void OnDisable()
    {
        if (!StartFlag.isStart)
            return;

        DataClass.Instance.userData.equipData.OnEquipChange.OnAction -= UpdateEquip;
    }

    void UpdateEquip()
    {
        EquipData equipData = DataClass.Instance.userData.equipData;
        // Empty paddle IDs are set to "pd01" and written back into the equip data.
        if( string.IsNullOrEmpty(equipData.P1PaddleID ) )
        {
            equipData.P1PaddleID = "pd01";
        }

        if (string.IsNullOrEmpty(equipData.P2PaddleID))
        {
            equipData.P2PaddleID = "pd01";
        }


        GameObject prefab = null;
        scale = 0;
		switch(DataClass.Instance.gameData.currentGameMode)
		{
			case DCGameMode.Single:
			case DCGameMode.Champion:
                if (playerNum == 0)
                {
                    prefab = ItemOriginalData.dict[equipData.P1PaddleID].playablePrefab;
                }
                else
                {
                    // Up to 10 draws try to avoid player 0's paddle index. If every draw matches
                    // it, the last draw is kept, so both paddles can be the same.
                    int tryCount = 10;
                    int randomIdx = 0;
                    int currentPlayerIdx = ItemOriginalData.GetItemIndex(equipData.P1PaddleID, ItemType.Paddle);
                    while (tryCount-- > 0)
                    {
                        // The integer Random.Range excludes its maximum, so indexes run from 0 to
                        // 5.
                        randomIdx = Random.Range(0, 6);
                        if (randomIdx != currentPlayerIdx)
                        {
                            break;
                        }
                    }

                    prefab = ItemOriginalData.dict[ItemOriginalData.paddleList[randomIdx].id].playablePrefab;
                }
				break;

			case DCGameMode.Vs:
				prefab = ItemOriginalData.dict[playerNum==0 ? equipData.P1PaddleID : equipData.P2PaddleID].playablePrefab;
				break;
		}


        if (prefab != null)
        {
            Transform tf = prefabAnchor.FillObject(prefab);
            // Players other than 0 are turned 180 degrees around Y.
            tf.localEulerAngles = new Vector3(0,  playerNum == 0 ? 0 : 180  , 0);
            // Reach is the distance from this object to the spawned model's endPointAnchor child.
            scale = Vector3.Distance(transform.position, tf.Find("endPointAnchor").position);
        }
    }

    public float GetScale()
    {
        return scale;
    }
}
