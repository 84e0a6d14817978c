/*
 * Static helpers that check indices against a collection or count, clamp an index into a
 * collection, and pack two values into one int as a high L half and a low R half.
 */
using UnityEngine;
using System.Collections;

public static class CRule
{
    /// <summary>
    /// A null collection counts as out of range.
    /// </summary>
    public static bool OutOfRange(int index, System.Collections.ICollection collection)
    { return collection == null || OutOfRange(index, collection.Count); }

    public static bool OutOfRange(int index, int count)
    { return index < 0 || count <= index; }


    // ICollection
    public static int OutOfRangeGetInt(int index, System.Collections.ICollection collection)
    {
        // An empty collection yields 0. Otherwise the index is clamped: with 5 items, -3 gives 0
        // and 7 gives 4.
        if (collection.Count == 0) return 0;
        return Mathf.Clamp(index, 0, collection.Count - 1);
    }
    public static int OutOfRangeGetInt(int index, SimpleJSON.JSONArray collection)
    {
        if (collection.Count == 0) return 0;
        return Mathf.Clamp(index, 0, collection.Count - 1);
    }

    public static int OutOfRangeGetInt(int index, System.Collections.ICollection collection, int nDefault)
    {
        // Returns nDefault instead of clamping when the collection is null or the index falls
        // outside it.
        if (collection == null || OutOfRange(index, collection.Count)) return nDefault;
        return index;
    }


    public static bool IsNullOrEmpty(System.Collections.ICollection collection)
    { return collection == null || collection.Count == 0; }


    public static bool IsInner(int val, int min, int max)
    { return min <= val && val <= max; }


    // LParam과 RParam은 값을 2개로 나누어 저장하는데 직접 건드리지 말고 Get/Set함수로 수정할것
    public static int GetLParam(int val)
    { return val >> 16; }
    /// <summary>
    /// Keeps the R half of param and replaces L, so SetLParam(GetParam(3, 5), 9) gives GetParam(9,
    /// 5) = 589829.
    /// </summary>
    public static int SetLParam(int param, int val)
    { return GetParam(val, GetRParam(param)); }

    public static int GetRParam(int val)
    { return val & 0xFFFF; }
    public static int SetRParam(int param, int val)
    { return GetParam(GetLParam(param), val); }


    /// <summary>
    /// L goes to bit 16 and up and R to the low bits: GetParam(3, 5) = 196613, whose GetLParam is 3
    /// and GetRParam is 5.
    /// </summary>
    public static int GetParam(int l, int r)
    { return (l << 16) | r; }
}
