/*
 * Spawns field item blocks on a timer inside genArea and tracks them. Update counts down
 * updateTimer, checks the item cap and draws a block type from round-dependent weight curves. It
 * then starts DelayCreateObject, which waits until no puck is within 10 units of the chosen spot,
 * instantiates the prefab and adds it to itemList. currentItemCount and itemList are shared with
 * FieldItemRemove, which shrinks them. ResetField destroys FieldItem-tagged objects, restarts the
 * start delay and brings up the keeper barrier. Subclasses can override the draw, the reset and
 * the cap.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class FieldItemGenerator : MonoBehaviour {
    /// <summary>
    /// Points to the most recently enabled generator.
    /// </summary>
    public static FieldItemGenerator Instance;
    public BoxCollider genArea;
    public GameObject normalBlockPrefab;
    public GameObject freezeBlockPrefab;
    public GameObject slowBlockPrefab;
    public GameObject enlargerBlockPrefab;
    public GameObject puckDoubleBlockPrefab;
    public GameObject keepBlockPrefab;
    public GameObject horAnimBlockPrefab;
    public GameObject rotateBlockPrefab;
    public Vector3 spawnRot;
    public float startDelay = 3.0f;
    public float updateInterval = 1.0f;
    public float noItemWeight = 10.0f; // 블럭 뽑기에서, 꽝의 가중치

    // 세월 흘러가면서, 아이템 구성을 다양하게 나오도록 세팅하도록 함.
    public AnimationCurve normalBlockGenCurve;
    public AnimationCurve freezeItemGenCurve;
    public AnimationCurve slowItemGenCurve;
    public AnimationCurve enlargerItemDenCurve;
    public AnimationCurve puckDoubleGenCurve;
    public AnimationCurve keeperGenCurve;
    public AnimationCurve horAnimBlockGenCurve;
    public AnimationCurve rotateBlockGenCurve;

    /// <summary>
    /// Its value at the round number, plus the season number and floored, gives barrier1's HP.
    /// </summary>
    public AnimationCurve defaultKeeperHp;
    /// <summary>
    /// Its value at the round number plus the season number gives the item cap checked by
    /// IsItemOverState.
    /// </summary>
    public AnimationCurve fullItemCount;
    /// <summary>
    /// Rises by one per created item, falls through FieldItemRemove and is zeroed by ResetField.
    /// </summary>
    protected int currentItemCount = 0;
    protected float updateTimer = 0.0f;
    public List<GameObject> itemList;

    /// <summary>
    /// Instance and a fresh itemList are set even before the game starts, but ResetField runs only
    /// once StartFlag.isStart is set.
    /// </summary>
    void OnEnable()
    {
        Instance = this;
        itemList = new List<GameObject>();
        if (!StartFlag.isStart)
            return;
        ResetField();
    }

    public virtual void ResetField()
    {
        var removeObjs = GameObject.FindGameObjectsWithTag("FieldItem");
        for(int i = 0 ; i < removeObjs.Length; ++i)
        {
            GameObject.Destroy(removeObjs[i]);
        }
        // The first spawn attempt comes startDelay after a reset, and later ones every
        // updateInterval.
        updateTimer = startDelay;
        currentItemCount = 0;
        GameObjectProvider.Instance.QuitObject("barrier0");
        GameObjectProvider.Instance.QuitObject("barrier1");
        // For example, a curve value of 1.6 plus season 2 floors to 3. A result of 0 or less
        // leaves barrier1 quit.
        int keeperHp = Mathf.FloorToInt(defaultKeeperHp.Evaluate(DataClass.Instance.gameData.currentRoundNum) + DataClass.Instance.gameData.currentSeasonData.seasonNum);
        if (keeperHp > 0)
        {
            var barrier1 = GameObjectProvider.Instance.GetObject("barrier1");
            GameObjectProvider.Instance.StartupObject(barrier1);
            barrier1.GetComponent<FieldItemBehaviour>().SetHp(keeperHp);
        }
    }

    /// <summary>
    /// Weighted draw that returns 1 to 8 for a block type, or 0 for nothing. Each weight is its
    /// curve's value at roundNum, and noItemWeight is the weight of getting nothing. The thresholds
    /// add up in order: with t0=5, t1=2, the rest 0 and noItemWeight 10, the sum is 17. A draw of 6
    /// then gives 2, and a draw of 12 gives 0.
    /// </summary>
    public virtual int GetGenItemType(int roundNum)
    {
        var t0 = normalBlockGenCurve.Evaluate(roundNum);
        var t1 = freezeItemGenCurve.Evaluate(roundNum);
        var t2 = slowItemGenCurve.Evaluate(roundNum);
        var t3 = enlargerItemDenCurve.Evaluate(roundNum);
        var t4 = puckDoubleGenCurve.Evaluate(roundNum);
        var t5 = keeperGenCurve.Evaluate(roundNum);
        var t6 = horAnimBlockGenCurve.Evaluate(roundNum);
        var t7 = rotateBlockGenCurve.Evaluate(roundNum);
        var sum = t0 + t1 + t2 + t3 + t4 + t5 + t6 + t7 + noItemWeight;
        float draw = UnityEngine.Random.Range(0.0f, sum);
        if( draw <= t0)
        {
            return 1;
        }
        else if (draw <= t0 + t1)
        {
            return 2;
        }
        else if (draw <= t0 + t1 + t2)
        {
            return 3;
        }
        else if (draw <= t0 + t1 + t2 + t3)
        {
            return 4;
        }
        else if (draw <= t0 + t1 + t2 + t3 + t4)
        {
            // While a puck-doubling block is in itemList, this draw becomes a normal block
            // instead.
            if (GetCountFromItemType(FieldItemEffectType.AddPuck) > 0)
            {
                return 1;
            }
            else
            {
                return 5;
            }
        }
        else if (draw <= t0 + t1 + t2 + t3 + t4 + t5)
        {
            return 6;
        }
        else if (draw <= t0 + t1 + t2 + t3 + t4 + t5 + t6)
        {
            return 7;
        }
        else if (draw <= t0 + t1 + t2 + t3 + t4 + t5 + t6 + t7)
        {
            return 8;
        }
        else
        {
            return 0;
        }
    }


    /// <summary>
    /// Clamped so extra removals keep the count at zero or above.
    /// </summary>
    public void FieldItemRemove(GameObject obj)
    {
        itemList.Remove(obj);
        currentItemCount = Mathf.Clamp(currentItemCount - 1, 0, 1000000); 
    }

    public virtual bool IsItemOverState()
    {
        // For example, a curve value of 3 plus season 1 caps the field at 4 items. The count is
        // compared against a float.
        return currentItemCount >= fullItemCount.Evaluate(DataClass.Instance.gameData.currentRoundNum) + DataClass.Instance.gameData.currentSeasonData.seasonNum;
    }

    void Update()
    {
        // The timer is reset before the cap check, so a full field is checked again after
        // updateInterval.
        updateTimer -= Time.deltaTime;
        if (updateTimer <= 0.0f)
        {
            updateTimer = updateInterval;
            if (IsItemOverState())
                return;
            int spawnIndex = GetGenItemType(DataClass.Instance.gameData.currentRoundNum);
            Vector3 spawnPos = DCUtility.getRandomPosFromCollider(genArea, itemList);
            // The item appears only after the spot clears, so the cap check above happens before
            // the item is counted.
            StartCoroutine(DelayCreateObject(spawnIndex, spawnPos));
        }
    }

    /// <summary>
    /// Shows a tip page once per flag. The flag is set to 1 before the popup opens, so later calls
    /// with the same tipString do nothing.
    /// </summary>
    void CheckSimpleTip(string tipString, int pageNum)
    {
        var userData = DataClass.Instance.userData;
        if (userData.GetFlag(tipString) <= 0)
        {
            userData.SetFlag(tipString, 1);
            var simpleTipObj = GameObjectProvider.Instance.GetObject("simpleTip");
            simpleTipObj.GetComponent<DCTab>().TabSelect(pageNum);
            GameObjectProvider.Instance.StartupObject(simpleTipObj);
        }
    }

    IEnumerator DelayCreateObject(int selection, Vector3 pos)
    {
        yield return StartCoroutine(WaitAndEmpty(pos));
        GameObject prefabObj = null;
        switch (selection)
        {
            case 1:
                prefabObj = normalBlockPrefab;
                CheckSimpleTip("i-normal", 0);
                break;
            case 2:
                prefabObj = freezeBlockPrefab;
                CheckSimpleTip("i-freeze", 3);
                break;
            case 3:
                prefabObj = slowBlockPrefab;
                CheckSimpleTip("i-slow", 1);
                break;
            case 4:
                prefabObj = enlargerBlockPrefab;
                CheckSimpleTip("i-enlarger", 5);
                break;
            case 5:
                prefabObj = puckDoubleBlockPrefab;
                CheckSimpleTip("i-red", 2);
                break;
            case 6:
                prefabObj = keepBlockPrefab;
                CheckSimpleTip("i-keeper", 4);
                break;
            case 7:
                prefabObj = horAnimBlockPrefab;
                // The moving block uses the normal block's tip flag and page.
                CheckSimpleTip("i-normal", 0);
                break;
            case 8:
                prefabObj = rotateBlockPrefab;
                CheckSimpleTip("i-rotate", 6);
                break;
        }
        // Selection 0 (no item) leaves prefabObj null, so nothing is created or counted.
        if (prefabObj != null)
        {
            GameObject clone = Instantiate(prefabObj, pos, Quaternion.identity) as GameObject;
            clone.transform.localEulerAngles = spawnRot;
            itemList.Add(clone);
            currentItemCount += 1;
        }
    }

    IEnumerator WaitAndEmpty(Vector3 pos)
    {
        while (true)
        {
            // Reset on every waiting frame, so Update starts no other spawn until updateInterval
            // after the spot clears.
            updateTimer = updateInterval;
            bool isPuckNear = false;
            for (int i = 0; i < GameControl.Instance.puckList.Count; ++i)
            {
                var puckPos = GameControl.Instance.puckList[i].transform.position;
                // 10 world units is the clearance required from every puck.
                if (Vector3.Distance(puckPos, pos) < 10.0f)
                {
                    isPuckNear = true;
                    break;
                }
            }
            if (!isPuckNear)
                break;
            yield return null;
        }
    }

    /// <summary>
    /// Reads FieldItemBehaviour from each tracked item and counts those with the given effect type.
    /// </summary>
    protected int GetCountFromItemType(FieldItemEffectType effectType)
    {
        int typeCount = 0;
        for (int i = 0; i < itemList.Count; ++i)
        {
            var item = itemList[i].GetComponent<FieldItemBehaviour>();
            if (item.effectType == effectType)
            {
                typeCount += 1;
            }
        }
        return typeCount;
    }
}
