/*
 * Extension methods that restart a GameObject or Transform by deactivating and then reactivating
 * it, and that turn commas into periods in money strings when CLocalizeManager.IsEU() is true.
 */
using UnityEngine;


public static class CExtensionMethods
{
    #region GameObject

    /// <summary>
    /// 게임 오브젝트 리프레쉬
    /// </summary>
    /// <param name="go"></param>
    public static void Renewal(this GameObject go)
    {
        go.SetActive(false);
        go.SetActive(true);
    }
    #endregion

    #region Transform

    public static void Renewal(this Transform trans)
    {
        trans.gameObject.SetActive(false);
        trans.gameObject.SetActive(true);
    }

    #endregion

    public static string ToMoneyUnit(this string str)
    {
        if (CLocalizeManager.IsEU())
        {
            // For example, "1,000" becomes "1.000".
            str = str.Replace(',', '.');
        }

        return str;
    }
}
