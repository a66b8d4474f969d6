/*
 * Versus-mode generator that uses the base spawning loop with three differences. Block weights
 * come from SettingData's per-color settings instead of round curves. The item cap is the fixed
 * fullItemCountStatic. Reset does not bring up the keeper barrier.
 */
using UnityEngine;

public class FieldVSItemGenerator : FieldItemGenerator
{
    public int fullItemCountStatic;

    /// <summary>
    /// Same clearing as the base without the keeper HP step, so both barriers stay quit.
    /// </summary>
    public override void ResetField()
    {
        var removeObjs = GameObject.FindGameObjectsWithTag("FieldItem");
        for(int i = 0 ; i < removeObjs.Length; ++i)
        {
            GameObject.Destroy(removeObjs[i]);
        }
        updateTimer = startDelay;
        currentItemCount = 0;
        GameObjectProvider.Instance.QuitObject("barrier0");
        GameObjectProvider.Instance.QuitObject("barrier1");
    }

    public override int GetGenItemType(int roundNum)
    {
		// Each setting is used directly as a weight, and roundNum is not read.
		var t0 = SettingData.Instance.vsUseWhite;
        var t1 = SettingData.Instance.vsUseBlue;
        var t2 = SettingData.Instance.vsUseGreen;
        var t3 = SettingData.Instance.vsUsePurple;
        var t4 = SettingData.Instance.vsUseRed;
        var t5 = SettingData.Instance.vsUseYellow;
        var t6 = SettingData.Instance.vsUseLine;
        var t7 = SettingData.Instance.vsUseRotate;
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
            // Unlike the base, an existing puck-doubling block turns this draw into no item rather
            // than a normal block.
            if (GetCountFromItemType(FieldItemEffectType.AddPuck) > 0)
            {
                return 0;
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

    public override bool IsItemOverState()
    {
        // Fixed cap, independent of round and season.
        return currentItemCount >= fullItemCountStatic;
    }
}
