/*
 * Holds item catalog entries and static lookups built from them. Loaders add entries to dict,
 * keyed by id. MakeList then splits dict into one list per ItemType, and GetItemIndex finds an
 * item's position within its type's list. MakeList must run after every entry has been added, and
 * the lists do not follow later changes to dict.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Linq;

[Serializable]
public class ItemOriginalData
{
    public static Dictionary<string, ItemOriginalData> dict;
    public static List<ItemOriginalData> paddleList;
    public static List<ItemOriginalData> puckList;
    public static List<ItemOriginalData> fieldList;

    public string id;
    public ItemType itemType;
    public string nameCode;
    public string descCode;
    public Sprite itemSprite;
    public GameObject showcasePrefab;
    public GameObject playablePrefab;

    public UnlockCondition unlockCondition;

    public static void MakeList()
    {
        // Each list is ordered by dictionary key, so an item's index does not depend on the order
        // items were added; for example, keys "b" and "a" put "a" at index 0.
        paddleList = dict.OrderBy(pair => pair.Key).Where(pair => pair.Value.itemType == ItemType.Paddle).Select(pair => pair.Value).ToList();
        puckList = dict.OrderBy(pair => pair.Key).Where(pair => pair.Value.itemType == ItemType.Puck).Select(pair => pair.Value).ToList();
        fieldList = dict.OrderBy(pair => pair.Key).Where(pair => pair.Value.itemType == ItemType.Field).Select(pair => pair.Value).ToList();
    }

    /// <summary>
    /// Returns -1 for an id that is not in its list, or for an ItemType other than Paddle, Puck or
    /// Field. The lists are null until MakeList runs, so calling this earlier throws.
    /// </summary>
    public static int GetItemIndex(string id, ItemType type)
    {
        switch (type)
        {
            case ItemType.Paddle:
                return GetItemIndexFromList(id, paddleList);
            case ItemType.Puck:
                return GetItemIndexFromList(id, puckList);
            case ItemType.Field:
                return GetItemIndexFromList(id, fieldList);
        }
        return -1;
    }

    public static int GetItemIndexFromList(string id, List<ItemOriginalData> list)
    {
        for (int i = 0; i < list.Count; i++)
        {
            if (list[i].id == id)
                return i;
        }
        return -1;
    }
}
