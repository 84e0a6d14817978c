/*
 * A list row that shows one friend's photo, league frame, score, ranking and nickname. SetData
 * (for recycled rows) and Init both bind an mcd_StageInfoFriend. Each looks up the friend's
 * played-friend entry by channel id to choose the frame sprite. Each shows the photo from the
 * cached Texture, or else starts FriendPicture. FriendPicture keeps a JPEG file cache named from
 * the channel id and the MD5 of the URL, and downloads with an 8 s timeout when the file is
 * missing. It stores the result on data.Texture, so later binds skip loading. Clicks open a
 * user-info popup only once SetData has completed and the player is online.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using EnhancedUI;
using System.IO;

//------------------------------------------------------------------------------------
public class FriendInfo : ListItemBase
{
    public RawImage m_RawUserImage = null;
    public Text m_TextName = null;
    public UGUI_CustomText m_UITextScore = null;
    public UGUI_CustomText m_UITextRanking = null;
    public PackerSpriteChanger m_PSCFrame = null;
    public PackerSpriteChanger m_PSCFrame2 = null;

    /// <summary>
    /// Started and stopped by name, because StopCoroutine(string) only stops coroutines that were
    /// started with a string.
    /// </summary>
    private string _strCorDownLoadPhoto = "FriendPicture";
    private CFileManger.mcd_StageInfoFriend _UserInfo = null;
    /// <summary>
    /// FriendPicture reads this and writes data.Texture back into it.
    /// </summary>
    public CFileManger.mcd_StageInfoFriend data { get; private set; }
    /// <summary>
    /// Cleared at the start of SetData and set at its end. Init does not set it, so clicks are
    /// ignored until SetData has run.
    /// </summary>
    private bool _bInit = false;

    /// <summary>
    /// The entry whose strChannel_ID matches the bound friend, or null when none matches.
    /// </summary>
    private CFileManger.mcd_FacebookUserInfo _mChannelUserInfo = null;


    //// Use this for initialization
	void Awake ()
    {
        
	}

    void Start()
    {

    }

    void Update()
    {
        
    }   
   
    public void Click_UserInfo()
    {
        if (_bInit)
        {
            if (!Singleton<MyInfo>.Instance.isOnline)
                return;

            string strMykakao = data.strChannel_ID;

            CCommonSoundManager.instance.PlayOneShot(CCommonSoundManager.EFFECT_SOUND.CommonButton_Click);

            // The lookup runs again at click time. When no entry matches, the popup receives null.
            _mChannelUserInfo = SingletonNotCreate<CFileManger>.Instance.ListFacebookPlayedFriendInfo.Find(delegate(CFileManger.mcd_FacebookUserInfo frienddata)
            {
                return frienddata.strChannel_ID.Equals(strMykakao);
            });
            SingletonNotCreate<CMainSceneManager>.Instance.Create_PopupUserInfo(_mChannelUserInfo, false);
        }
    }    

    void OnDestroy()
    {
        StopAllCoroutines();
        m_RawUserImage = null;
        m_TextName = null;
        m_UITextScore = null;;
        m_UITextRanking = null;
        m_PSCFrame = null;
        m_PSCFrame2 = null;
    }

    /// <summary>
    /// Fills the row from _Info, including the channel id used for the league frame lookup.
    /// </summary>
    public void Init(CFileManger.mcd_StageInfoFriend _Info)
    {
        _UserInfo = _Info;
        // FriendPicture reads data, so the row's data is this friend's here as in SetData.
        data = _Info;

        // Cleared before any asynchronous load, so the previous friend's photo does not stay
        // visible.
        m_RawUserImage.texture = null;
        
        // The channel id comes from _Info, so this works before SetData and on recycled rows.
        string strMykakao = _Info.strChannel_ID;
        _mChannelUserInfo = SingletonNotCreate<CFileManger>.Instance.ListFacebookPlayedFriendInfo.Find(delegate(CFileManger.mcd_FacebookUserInfo frienddata)
        {
            return frienddata.strChannel_ID.Equals(strMykakao);
        });


        if (_Info.Texture != null)
        {
            m_RawUserImage.gameObject.SetActive(true);
            m_RawUserImage.texture = _Info.Texture;            
        }
        else
        {
            // "-1" means there is no profile photo, so the image is hidden instead of being
            // loaded.
            if (!_Info.strProfile_URL.Equals("-1"))
            {
                StartCoroutine(_strCorDownLoadPhoto);
            }
            else
            {
                m_RawUserImage.gameObject.SetActive(false);
            }
        }

        if (_mChannelUserInfo != null)
        {
            // A positive league gives "frame_<league>", for example league 3 gives "frame_3".
            // Zero, a negative league or a missing entry falls back to "frame_100".
            if (_mChannelUserInfo.nUser_League > 0)
            {
                m_PSCFrame.SetSprite("frame_" + _mChannelUserInfo.nUser_League);
                m_PSCFrame2.SetSprite("frame_" + _mChannelUserInfo.nUser_League);
            }
            else
            {
                m_PSCFrame.SetSprite("frame_" + 100);
                m_PSCFrame2.SetSprite("frame_" + 100);
            }
        }
        else
        {
            m_PSCFrame.SetSprite("frame_" + 100);
            m_PSCFrame2.SetSprite("frame_" + 100);
        }

        // Only Init does this step. It replaces the first frame with the "me" or "friend"
        // background by comparing the friend's DB number with the player's own user number.
        // m_PSCFrame2 keeps the league frame.
        if (CFileManger.mcd_userInfo.strUser_no.Equals(_Info.strFriend_DB))
        {
            m_PSCFrame.SetSprite("bg_frame_me");
        }
        else
        {
            m_PSCFrame.SetSprite("bg_frame_friend");
        }

		// "###,##0" groups thousands and always shows at least one digit, for example 1234567
		// becomes "1,234,567" (the separator follows the current culture). Fractions are rounded
		// away.
		string strscore = CExtensionMethods.ToMoneyUnit (_Info.fScore.ToString ("###,##0"));
		CLocalizeManager.LocalizeLabel(m_UITextScore, "ID_FriendInfo_Score", strscore);
        CLocalizeManager.LocalizeLabel(m_UITextRanking, "ID_FriendInfo_Ranking", _Info.strRanking);
        CLocalizeManager.LocalizeLabelNickName(m_TextName, "ID_FriendInfo_Name", _Info.strNick_Name);
    }

    public override void SetData(object objectData)
    {
        _bInit = false;
        // The row is being reused. A download still running for the previous item would otherwise
        // keep reading data after data is replaced below.
        StopCoroutine(_strCorDownLoadPhoto);

        base.SetData(objectData); // default code

        string strDataKey = "-1";
        if (data != null)
        {
            strDataKey = data.strChannel_ID;
        }           

        // objectData must be an mcd_StageInfoFriend. Otherwise the `as` cast gives null and the
        // next lines throw.
        data = objectData as CFileManger.mcd_StageInfoFriend;
        m_RawUserImage.texture = null;
        string strMykakao = data.strChannel_ID;
        _mChannelUserInfo = SingletonNotCreate<CFileManger>.Instance.ListFacebookPlayedFriendInfo.Find(delegate(CFileManger.mcd_FacebookUserInfo frienddata)
        {
            return frienddata.strChannel_ID.Equals(strMykakao);
        });


        if (data.Texture != null)
        {
            m_RawUserImage.gameObject.SetActive(true);
            m_RawUserImage.texture = data.Texture;            
        }
        else
        {            
            if (!data.strProfile_URL.Equals("-1"))
            {
                StartCoroutine(_strCorDownLoadPhoto);
            }                
            else
            {
                m_RawUserImage.gameObject.SetActive(false);
            }
        }

        if (_mChannelUserInfo != null)
        {
            if (_mChannelUserInfo.nUser_League > 0)
            {
                m_PSCFrame.SetSprite("frame_" + _mChannelUserInfo.nUser_League);
                m_PSCFrame2.SetSprite("frame_" + _mChannelUserInfo.nUser_League);
            }
            else
            {
                m_PSCFrame.SetSprite("frame_" + 100);
                m_PSCFrame2.SetSprite("frame_" + 100);
            }
        }
        else
        {
            m_PSCFrame.SetSprite("frame_" + 100);
            m_PSCFrame2.SetSprite("frame_" + 100);
        }
		string strscore = CExtensionMethods.ToMoneyUnit (data.fScore.ToString ("###,##0"));
		CLocalizeManager.LocalizeLabel(m_UITextScore, "ID_FriendInfo_Score", strscore);
        CLocalizeManager.LocalizeLabel(m_UITextRanking, "ID_FriendInfo_Ranking", data.strRanking);
        CLocalizeManager.LocalizeLabelNickName(m_TextName, "ID_FriendInfo_Name", data.strNick_Name);
        // Set only after every field is filled, so Click_UserInfo never acts on a half-bound row.
        _bInit = true;
    }

    IEnumerator FriendPicture()
    {
        // The same "-1" marker as in the binders, plus a check for an empty URL.
        if (data.strProfile_URL.Equals("-1") || string.IsNullOrEmpty(data.strProfile_URL))
        {
            m_RawUserImage.gameObject.SetActive(false);
            yield break;
        }

        string DocumentPath = CPathManger.getBasePath();
        DocumentPath = DocumentPath + "/";
        string TempsavePath = data.strProfile_URL;
        // A new URL gives a new file name, so a changed photo is downloaded again, and the older
        // files are removed below.
        string savePath = string.Format("{0}/{1}_{2}.jpg", CPathManger.getBasePath(), data.strChannel_ID, CEnc.CalculateMD5Hash(TempsavePath));

        if (!File.Exists(savePath))//다운
        {
            string urlPath = data.strProfile_URL;


            WWW www = new WWW(urlPath);

            // Adds up scaled frame time. Once it passes 8 s the download is abandoned and the
            // image is hidden.
            float fCurrectTime = 0.0f;

            while (!www.isDone)
            {
                fCurrectTime = fCurrectTime + Time.deltaTime;

                if (fCurrectTime > 8.0f)
                {
                    m_RawUserImage.gameObject.SetActive(false);
                    yield break;
                }

                yield return 0;
            }

            if (www.isDone)
            {
                if (www.error == null)
                {
                    // LoadImageIntoTexture resizes the texture to the downloaded image, so 128x128
                    // is only the starting size.
                    Texture2D img = new Texture2D(128, 128, TextureFormat.RGB24, false);
                    www.LoadImageIntoTexture(img);

                    // An image that MyUtil.isErrorImage rejects is neither saved nor shown.
                    if (!MyUtil.isErrorImage(img))
                    {
                        
                        try
                        {                                                          
                            // The raw downloaded bytes are written as they are, not re-encoded
                            // from the texture.
                            FileStream fs = new FileStream(savePath, FileMode.Create);

                            fs.Seek(0, SeekOrigin.Begin);
                            fs.Write(www.bytes, 0, www.bytes.Length);
                            fs.Close();
                            

                            #region 프로필 이미지 미사용시 삭제처리.
                            // Deletes the other files in the base folder whose names start with
                            // this channel id, which are the leftovers from earlier URLs.
                            DirectoryInfo di = new DirectoryInfo(DocumentPath);
                            foreach (FileInfo file in di.GetFiles())
                            {
                                if (file.Name.StartsWith(data.strChannel_ID) && !(DocumentPath + file.Name).Equals(savePath))
                                {
                                    File.Delete(DocumentPath + file.Name);
                                }
                            }
                            #endregion                            

                            m_RawUserImage.gameObject.SetActive(true);
                            // Stored on the data object, so a later Init or SetData for this
                            // friend shows it without loading again.
                            data.Texture = img;
                            m_RawUserImage.texture = data.Texture;
                        }
                        catch (System.Exception e)
                        {
                            // When the file write fails, the texture is not stored, so the next
                            // bind tries again.
                            Debug.LogError("Exception : " + e);
                            m_RawUserImage.gameObject.SetActive(false);
                        }
                    }
                    else
                    {
                        m_RawUserImage.gameObject.SetActive(false);
                    }
                    img = null;
                }
                else
                {
                    m_RawUserImage.gameObject.SetActive(false);
                }
            }
            else
            {
                m_RawUserImage.gameObject.SetActive(false);
            }

        }
        else//있으니까 바로 띄움.
        {           
            WWW www = new WWW("file://" + savePath);
            yield return www;
            
            if (www.isDone)
            {
                if (www.error == null)
                {
                    Texture2D tex = new Texture2D(128, 128, TextureFormat.RGB24, false);
                    // LoadImage decodes the JPEG bytes and resizes the texture to fit them.
                    tex.LoadImage(www.bytes);
                    data.Texture = tex;

                    m_RawUserImage.gameObject.SetActive(true);
                    m_RawUserImage.texture = data.Texture;
                }
                else
                {
                    m_RawUserImage.gameObject.SetActive(false);
                }
            }
            else
            {
                m_RawUserImage.gameObject.SetActive(false);
            }
            
        }
    }
}
//------------------------------------------------------------------------------------
