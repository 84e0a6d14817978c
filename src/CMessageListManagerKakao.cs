/*
 * Fills a mailbox popup's scrolling list with one row per mail held by the shared CFileManger
 * singleton, using either its request-mail list or its gift-mail list depending on m_MessageTab.
 * Awake starts Create_Inititem, which clears old rows and copies each mail's fields into a
 * CMessageItemCellData. It then instantiates a row for each one through AddItem, and sizes and
 * positions m_Contents with SetUpdateScroll. Finally the popup on m_ParentObj is told to recount
 * the matching list.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class CMessageListManagerKakao : CBasePopup
{
    /// <summary>
    /// Any value other than emAskTab makes Create_Inititem show the gift list instead of the
    /// request list.
    /// </summary>
    public Map_Define.emMessageTab m_MessageTab = Map_Define.emMessageTab.emAskTab;
    /// <summary>
    /// Must carry a CPopupMailManagerKakao, which Create_Inititem calls after the rows are built.
    /// </summary>
    public GameObject m_ParentObj;
    /// <summary>
    /// Parent of the rows; it needs a RectTransform and a VerticalLayoutGroup for SetUpdateScroll.
    /// </summary>
    public GameObject m_Contents;

    private GameObject Prefab_RankListItem_Sero;
    private GameObject Prefab_RankListItem_Garo;

    public override void OnInit()
    {

    }

    public override void OnRenewal()
    {

    }

    public override void Callback_ClosePopup()
    {

    }

    public override void OnScreenChange(emOrientation type)
    {

    }

    void Awake()
    {
        // The coroutine reaches no yield until its very end, so all rows are built during this
        // call, before Start runs.
        StartCoroutine(Create_Inititem());
    }

    void Start()
    {
        OnStart();
    }

    public IEnumerator Create_Inititem()
    {
        CMessageListItemManagerKakao[] arrlistMessage = m_Contents.GetComponentsInChildren<CMessageListItemManagerKakao>();
        for (int ie = 0; ie < arrlistMessage.Length; ++ie)
        {
            // DestroyImmediate removes old rows at once, so they are no longer children when the
            // new rows are added and laid out in this frame.
            DestroyImmediate(arrlistMessage[ie].gameObject);
        }
        if (m_MessageTab == Map_Define.emMessageTab.emAskTab)
        {
            for (int i = 0; i < SingletonNotCreate<CFileManger>.Instance.listRequestMail.Count; i++)
            {
                CMessageItemCellData cell = new CMessageItemCellData();
                // Index is the row's position in the source list, which is also the order in which
                // rows are added.
                cell.Index = i;

                cell.strItem_Time = SingletonNotCreate<CFileManger>.Instance.listRequestMail[i].strItem_Time;
                cell.strItem_Type = SingletonNotCreate<CFileManger>.Instance.listRequestMail[i].strItem_Type;
                cell.strItemCount = SingletonNotCreate<CFileManger>.Instance.listRequestMail[i].strItem_Count;
                cell.strMail_Num = SingletonNotCreate<CFileManger>.Instance.listRequestMail[i].strMail_Num;
                cell.strMessage = SingletonNotCreate<CFileManger>.Instance.listRequestMail[i].strMessage;
                cell.strSend_FBID = SingletonNotCreate<CFileManger>.Instance.listRequestMail[i].strSend_FBID;
                cell.strSendUser_DBNum = SingletonNotCreate<CFileManger>.Instance.listRequestMail[i].strSendUser_DBNum;
                cell.strSendUser_Name = SingletonNotCreate<CFileManger>.Instance.listRequestMail[i].strSendUser_Name;
                cell.strValidTime = SingletonNotCreate<CFileManger>.Instance.listRequestMail[i].strValid_Time;
                // Besides the copied strings, the cell keeps a reference to the source mail entry
                // itself.
                cell.mMailInfo = SingletonNotCreate<CFileManger>.Instance.listRequestMail[i];

                cell.mMessageTab = m_MessageTab;
                cell.mPopupFriendType = Map_Define.emPopupFriendType.emPopupFriendType_MessageBox;
                AddItem(cell);
            }
            // The content is sized from the list count, not from the number of child rows.
            SetUpdateScroll(SingletonNotCreate<CFileManger>.Instance.listRequestMail.Count);
            m_ParentObj.GetComponent<CPopupMailManagerKakao>().Check_RequestMailCount();
        }
        else
        {
            for (int i = 0; i < SingletonNotCreate<CFileManger>.Instance.listGiftMail.Count; i++)
            {
                CMessageItemCellData cell = new CMessageItemCellData();
                cell.Index = i;

                cell.strItem_Time = SingletonNotCreate<CFileManger>.Instance.listGiftMail[i].strItem_Time;
                cell.strItem_Type = SingletonNotCreate<CFileManger>.Instance.listGiftMail[i].strItem_Type;
                cell.strItemCount = SingletonNotCreate<CFileManger>.Instance.listGiftMail[i].strItem_Count;
                cell.strMail_Num = SingletonNotCreate<CFileManger>.Instance.listGiftMail[i].strMail_Num;
                cell.strMessage = SingletonNotCreate<CFileManger>.Instance.listGiftMail[i].strMessage;
                cell.strSend_FBID = SingletonNotCreate<CFileManger>.Instance.listGiftMail[i].strSend_FBID;
                cell.strSendUser_DBNum = SingletonNotCreate<CFileManger>.Instance.listGiftMail[i].strSendUser_DBNum;
                cell.strSendUser_Name = SingletonNotCreate<CFileManger>.Instance.listGiftMail[i].strSendUser_Name;
                cell.strValidTime = SingletonNotCreate<CFileManger>.Instance.listGiftMail[i].strValid_Time;
                cell.mMailInfo = SingletonNotCreate<CFileManger>.Instance.listGiftMail[i];

                cell.mMessageTab = m_MessageTab;
                cell.mPopupFriendType = Map_Define.emPopupFriendType.emPopupFriendType_MessageBox;
                AddItem(cell);
            }
            SetUpdateScroll(SingletonNotCreate<CFileManger>.Instance.listGiftMail.Count);
            m_ParentObj.GetComponent<CPopupMailManagerKakao>().Check_GiftMailCount();
        }
        yield return 0;
    }

    GameObject AddItem(CMessageItemCellData data)
    {
        // Loads the row prefab by resource path on every call; the instance must carry a
        // CMessageListItemManagerKakao.
        GameObject itemObj = (GameObject)Instantiate(Resources.Load("NewResources/Prefabs/Popup/PostboxItem"));
        // Passing false keeps the prefab's local layout values instead of preserving its world
        // position.
        itemObj.GetComponent<RectTransform>().SetParent(m_Contents.transform, false);
        itemObj.GetComponent<CMessageListItemManagerKakao>().UpdateData(data);
        return itemObj;
    }

    void SetUpdateScroll(int _contentCnt)
    {
        Transform contentsTrans = m_Contents.transform;
        RectTransform contentsRec = contentsTrans.GetComponent<RectTransform>();

        float viewSizeY = 530f;
        float Gap = 10.0f;
        float oneBtSizeY = 130.0f;

        // Each row takes 130 plus a 10 gap; 5 rows give 700, which exceeds the 530 view.
        float sizeY = (oneBtSizeY + Gap) * _contentCnt;
        if (sizeY > viewSizeY)
        {
            contentsTrans.GetComponent<VerticalLayoutGroup>().childAlignment = TextAnchor.MiddleCenter;
            // Centres the taller content and shifts it down by half the overflow less one gap: for
            // 700, (700 - 530 - 10) / 2 = 80, so y = -80 and the height becomes 700.
            float posY = (sizeY - viewSizeY - Gap) / 2.0f * -1.0f;
            contentsRec.localPosition = new Vector3(contentsRec.localPosition.x, posY, contentsRec.localPosition.z);
            contentsRec.sizeDelta = new Vector2(contentsRec.sizeDelta.x, sizeY);
        }
        else
        {
            // Three rows give 420, which fits, so rows stack from the top, the content returns to
            // y 0 and keeps the full 530 height; zero rows also take this path.
            contentsTrans.GetComponent<VerticalLayoutGroup>().childAlignment = TextAnchor.UpperCenter;
            contentsRec.localPosition = new Vector3(contentsRec.localPosition.x, 0.0f, contentsRec.localPosition.z);
            contentsRec.sizeDelta = new Vector2(contentsRec.sizeDelta.x, viewSizeY);
        }
    }

    void OnDestroy()
    {
        m_Contents = null;

        Prefab_RankListItem_Sero = null;
        Prefab_RankListItem_Garo = null;

        // Runs the CBasePopup screen-change cleanup as this popup is destroyed.
        OnDestroyScreenChangeEvent();
    }
}
