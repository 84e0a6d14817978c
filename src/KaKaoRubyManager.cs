/*
 * Fills the ruby shop's item slots each time the object is enabled: OnEnable calls
 * Check_ItemEvent, which reads the shop lists held by CFileManger. Only the Ruby item type is
 * handled; any other m_BuyItem value leaves the slots and bonus marker untouched.
 */
using UnityEngine;
using System;

public class KaKaoRubyManager : MonoBehaviour 
{
    public GameObject[] m_ObjListItem;

    public Map_Define.emShopItem m_BuyItem;

    public GameObject m_ObjBonus;

    // Use this for initialization
    void Start () 
    {


    }

    // Update is called once per frame
    void Update () 
    {


    }

    void OnDestroy()
    {
        m_ObjListItem = null;
    }

    public void Check_ItemEvent()
    {
        switch(m_BuyItem)
        {
        case Map_Define.emShopItem.emShopItem_Ruby:
            {
                // The bonus marker depends only on the first event entry, so listShopEventInfo
                // must hold at least one entry. The same entry is also handed to every slot below.
                if(SingletonNotCreate<CFileManger>.Instance.listShopEventInfo[0].iEvent_Bonus > 0)
                {  
                    m_ObjBonus.SetActive(true);
                }
                else
                {
                    m_ObjBonus.SetActive(false);
                }

                // The slot count is fixed at six, so m_ObjListItem needs at least six entries.
                // Slots past the ruby list length are hidden; with 4 rubies, slots 4 and 5 are
                // deactivated and slots 0 to 3 receive entries 0 to 3.
                for(int i =0; i < 6; i++)
                {
                    if(i < SingletonNotCreate<CFileManger>.Instance.listShopRubyInfo.Count)
                    {
                        m_ObjListItem[i].GetComponent<CashShopItemController>().
                        Set_ShopInfo(SingletonNotCreate<CFileManger>.
                        Instance.listShopRubyInfo[i], i,
                        Map_Define.emShopItem.emShopItem_Ruby, SingletonNotCreate<CFileManger>.Instance.listShopEventInfo[0]);
                    }
                    else
                    {
                        m_ObjListItem[i].SetActive(false);
                    }
                }

                break;
            }
        }
    }

    void OnEnable()
    {
        Check_ItemEvent();
    }
}
