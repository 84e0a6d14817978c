/*
 * Shows one reward box. An Init method fills in the icon and the count label, and BoxOpen
 * activates the board and bounces it to full size. Only InitItem sets the ready flag and the 0.6
 * starting scale, so BoxOpen does nothing after only InitGold, InitHeart or InitRuby.
 */
using UnityEngine;

public class CCheckAttendItemManager : MonoBehaviour {

    public GameObject m_objBoard;
    public UISprite m_sprNItem;      
    public UILabel m_labNInfo;

    bool            _bInit = false;

    void Start() {
	    
	}
	
	void Update() {
	

	}


    public void BoxOpen()
    {
        if (_bInit == true)
        {
            m_objBoard.SetActive(true);
            TweenScale
            .Begin(m_objBoard, 0.5f, new Vector3(1.0f, 1.0f, 1.0f))
            .method = UITweener.Method.BounceIn;
        }
    }

    void InitBox()
    {

    }
    public void InitItem(int nIndex,int nCount)
    {
        // An unknown item index returns early, leaving the sprite, the label and the ready flag
        // unchanged.
        XLSItemData xlsData = AccessXLS.AccessItemData.Find(nIndex);

        if(xlsData == null)return;
        
        m_sprNItem.spriteName = xlsData.IconName;
        // Item counts read like "X 3"; gold, hearts and rubies show the bare number.
        m_labNInfo.text = "X " + nCount.ToString();
        _bInit = true;
        m_objBoard.transform.localScale = new Vector3(0.6f, 0.6f, 0.6f);        
    }

    public void InitGold(int nCount)
    {        
        m_sprNItem.spriteName = "i_gold_3";
        m_labNInfo.text = nCount.ToString();
        InitBox();
        
    }
    public void InitHeart(int nCount)
    {        
        m_sprNItem.spriteName = "i_heart";
        m_labNInfo.text = nCount.ToString();
        InitBox();
    }
    public void InitRuby(int nCount)
    {
        m_sprNItem.spriteName = "i_ruby_1";
        m_labNInfo.text = nCount.ToString() ;        
        InitBox();
    }


}
