/*
 * Shows a message banner that drops in from above, holds for two seconds, then rises back out.
 * Set_Message fills the label and either restarts the hold if the banner is already down or starts
 * the drop. m_bDown links the paths: MoveDown_UI sets it and schedules MoveUp_UI, which clears it.
 */
using UnityEngine;

public class CGameCenterMessageManager : MonoBehaviour
{
    public GameObject       m_GameCenterMessage;
    public UILabel         Text_Message;
    public UISprite        Sprite_Icon;

    bool                    m_bDown;

    /// <summary>
    /// Assigned in Awake, so instance is null until this component has awoken, and a later Awake
    /// replaces it.
    /// </summary>
    static CGameCenterMessageManager s_instance = null;
    public static CGameCenterMessageManager instance
    {
        get
        {
            return s_instance;
        }
    }

    void Awake()
    {
        s_instance = this;
    }

    public void Check_UIFont()
    {
        if (CMainSceneManager.Instance.m_bAssetBundle)
        {
            CFileManger.mcd_AssetBundle mcd_AB = CFileManger.Instance.GetAssetBungle();
            if (mcd_AB != null && mcd_AB.iFontVer > 0)
            {
                Text_Message.trueTypeFont = CLocalizeManager.Instance.DynamicFont;
            }
        }
    }

    public void Set_Message(string strMessage)
    {
        string mString = strMessage + "\n" + CLocalizeManager.GetLocalizeText("ID_GameCenterMessage_FinishQuest");
        CLocalizeManager.LocalizeLabel(Text_Message, "ID_GameCenterMessage_FinishQuest", mString);
        
        if (m_bDown)
        {
            // Dropping the pending MoveUp_UI makes a second message stay a full two seconds from
            // now instead of leaving on the first message's timer.
            CancelInvoke();
            m_GameCenterMessage.transform.localPosition = new Vector3(0f, -3f, 0f);
            Invoke("MoveUp_UI", 2f);
        }
        else
        {
            CancelInvoke();
            m_GameCenterMessage.transform.localPosition = new Vector3(0f, 250f, 0f);            
            MoveDown_UI();
        }
    }

    void MoveDown_UI()
    {
        m_bDown = true;
        TweenPosition.Begin(m_GameCenterMessage, 0.5f, new Vector3(0f, -3f, 0f)).method = UITweener.Method.BounceIn;

        Invoke("MoveUp_UI", 2f);
    }

    void MoveUp_UI()
    {
        m_bDown = false;
        TweenPosition.Begin(m_GameCenterMessage, 0.1f, new Vector3(0f, 250f, 0f)).method = UITweener.Method.Linear;
    }
}
