/*
 * Serializable app settings holding gold items and level curves; GetGoldItemById scans
 * goldItemData and returns the first item whose GPItemID or IOSItemID equals id, else null.
 */
using System;

using CodeStage.AntiCheat.ObscuredTypes;

[Serializable]
public class AppData
{
    public GoldItemData[] goldItemData;
    public LevelData singleLevelCurve;
    public LevelData[] championLevelCurve;

    public GoldItemData GetGoldItemById(string id)
    {
        foreach (GoldItemData item in goldItemData)
        {
            if (item.GPItemID == id || item.IOSItemID == id)
            {
                return item;
            }
        }
        return null;
    }


}
