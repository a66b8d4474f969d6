/*
 * Serializable key-value pairs with static linear lookups over lists of them; DCStringIntPair
 * fixes the types to string and int and adds value and pair lookups, which return -1 or null when
 * the list is null or no key matches.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class DCPair<T, U>
{
    public T key;
    public U val;

    public DCPair()
    {
    }
    public DCPair(T tVal, U uVal)
    {
        key = tVal;
        val = uVal;
    }

    /// <summary>
    /// Returns the index of the first pair whose key equals item under the default comparer, or -1;
    /// this overload doesn't check for a null list.
    /// </summary>
    public static int IndexOf(List<DCPair<T, U>> pairList, T item)
    {
        for (int index = 0; index < pairList.Count; index++)
        {
            if (EqualityComparer<T>.Default.Equals(pairList[index].key, item))
                return index;
        }
        return -1;
    }
}

[System.Serializable]
public class DCStringIntPair : DCPair<string, int>
{
    public DCStringIntPair(string tVal, int uVal)
    {
        key = tVal;
        val = uVal;
    }
    public static int IndexOf(List<DCStringIntPair> pairList, string item)
    {
        if (pairList == null)
            return -1;
        for (int index = 0; index < pairList.Count; index++)
        {
            if (pairList[index].key == item)
                return index;
        }
        return -1;
    }
    /// <summary>
    /// A -1 returned for a missing key looks the same as a stored value of -1.
    /// </summary>
    public static int GetValue(List<DCStringIntPair> pairList, string item)
    {
        if (pairList == null)
            return -1;
        for (int index = 0; index < pairList.Count; index++)
        {
            if (pairList[index].key == item)
                return pairList[index].val;
        }
        return -1;
    }
    public static DCStringIntPair GetPair(List<DCStringIntPair> pairList, string item)
    {
        if (pairList == null)
            return null;
        for (int index = 0; index < pairList.Count; index++)
        {
            if (pairList[index].key == item)
                return pairList[index];
        }
        return null;
    }
}
