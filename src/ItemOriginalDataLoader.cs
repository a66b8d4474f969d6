/*
 * Adds its serialized item to the shared ItemOriginalData.dict on Awake, but only when
 * StartFlag.isStart is true; the first item added for an id is kept and later ones are skipped.
 */
using UnityEngine;

public class ItemOriginalDataLoader : MonoBehaviour
{
    public ItemOriginalData itemData;

    void Awake()
    {
        if (StartFlag.isStart == false)
            return;

        if (ItemOriginalData.dict == null)
            ItemOriginalData.dict = new System.Collections.Generic.Dictionary<string, ItemOriginalData>();

        if (ItemOriginalData.dict.ContainsKey(itemData.id) == false)
            ItemOriginalData.dict.Add(itemData.id, itemData);
    }
}
