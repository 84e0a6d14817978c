/*
 * Fills one row of a friend ranking list from an mst_FriendInfo record: name, a badge for ranks 1
 * to 3 or a number otherwise, score, max stage, a random map sprite and an optional photo. All the
 * work happens in Init_Item, which the list calls once per row; Start and Update are empty.
 */
using System;
using UnityEngine;

public class CRankListItemManager : MonoBehaviour
{
    public UISprite m_SpriteBoard;

    public UISprite m_SpriteHeart;

    public UISprite m_SpriteMap;

    public UISprite m_SpriteRank123;

    public UISprite m_MyPhoto;

    public UILabel m_LabelName;

    public UILabel m_LabelScore;

    public UILabel m_LabelMyRank;

    public UILabel m_LabelFriendRank;

    public UILabel m_LabelStage;

    private mst_FriendInfo m_FriendInfo;

    private void Start()
    {
    }

    private void Update()
    {
    }

    public void Init_Item(mst_FriendInfo mFreindInfo)
    {
        this.m_FriendInfo = mFreindInfo;
        this.m_LabelName.text = this.m_FriendInfo.NAME;
        string str = "s_my_rank_bar";
        // Only the local player's row switches to the highlight bar; other rows keep the board
        // sprite set on the prefab.
        if (this.m_FriendInfo.ISMYRANK)
        {
            this.m_SpriteBoard.spriteName = str;
        }
        // Ranks 1–3 show a badge sprite, e.g. rank 2 gives "t_rank_no_2", and both number labels
        // are hidden; other ranks hide the badge and write the number into the own-row or friend
        // label.
        if (this.m_FriendInfo.NOWRANK == 1 || this.m_FriendInfo.NOWRANK == 2 || this.m_FriendInfo.NOWRANK == 3)
        {
            string str2 = "t_rank_no_";
            this.m_SpriteRank123.spriteName = str2 + this.m_FriendInfo.NOWRANK;
            this.m_LabelMyRank.gameObject.SetActive(false);
            this.m_LabelFriendRank.gameObject.SetActive(false);
        }
        else
        {
            this.m_SpriteRank123.gameObject.SetActive(false);
            if (this.m_FriendInfo.ISMYRANK)
            {
                this.m_LabelMyRank.text = this.m_FriendInfo.NOWRANK.ToString();
                this.m_LabelFriendRank.gameObject.SetActive(false);
            }
            else
            {
                this.m_LabelFriendRank.text = this.m_FriendInfo.NOWRANK.ToString();
                this.m_LabelMyRank.gameObject.SetActive(false);
            }
        }
        this.m_LabelScore.text = this.m_FriendInfo.TOTALSCORE.ToString("###,##0").ToMoneyUnit();
        this.m_LabelStage.text = this.m_FriendInfo.MAXSTAGE.ToString();
        str = "b_stage_";
        // Integer Random.Range excludes its upper bound, so the map is one of b_stage_1 to
        // b_stage_6, picked anew on each call.
        this.m_SpriteMap.spriteName = str + UnityEngine.Random.Range(1, 7);
        if (this.m_FriendInfo.Picture != null)
        {
            // The photo becomes a new UITexture at m_MyPhoto's position with z −5, scaled to 94×92
            // at depth 1; each call adds another widget.
            UITexture uitexture = NGUITools.AddWidget<UITexture>(base.gameObject);
            uitexture.material = new Material(Shader.Find("Unlit/Transparent Colored"));
            uitexture.material.mainTexture = this.m_FriendInfo.Picture;
            Vector3 localPosition = this.m_MyPhoto.transform.localPosition;
            localPosition.z = -5f;
            uitexture.transform.localPosition = localPosition;
            uitexture.transform.localScale = new Vector3(94f, 92f, 1f);
            uitexture.depth = 1;
        }
    }
}
