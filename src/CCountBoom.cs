using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using System.Security.Cryptography;

/// <summary>
/// 브릭 별 카운트 컨트롤러
/// </summary>
public class CCountBoom : MonoBehaviour
{
    /// <summary>
    /// 브릭의 상태
    /// </summary>
    private enum emBoomAni
    {
        emBoomAni_Idle = 0,
        emBoomAni_LastBoom,
        emBoomAni_SIZE
    };

    #region Variable
    [HideInInspector]
    public emBlockColors color;

    /// <summary>
    /// 자신의 트랜스
    /// </summary>
    Transform myTrans;

    float moveSize;     // 블럭 사이즈

    /// <summary>
    /// 사라질 때 반짝거리는 오브젝트
    /// </summary>
    GameObject ObjBoomPang;

    /// <summary>
    /// 브릭의 배경
    /// </summary>
    SpriteRenderer SRBoomBg;

    /// <summary>
    /// 10의 자리 숫자 이미지
    /// </summary>
    SpriteRenderer SRLabel10;

    /// <summary>
    /// 1의 자리 숫자 이미지
    /// </summary>
    SpriteRenderer SRLabel1;

    string strCurrentTurn;

    /// <summary>
    /// 현재 남은 턴
    /// </summary>
    long currentTurn = -1;
    public int tmpCurrentTurn = -1;
    public int S_currentTurn { get { return (int)NMSSSV.CNmssSvWrapper.getnvl(currentTurn); } set { NMSSSV.CNmssSvWrapper.setnvl(currentTurn, value); } }

    /// <summary>
    /// 남은 턴
    /// </summary>
    long MaxTurn = -1;
    public int tmpMaxTurn = -1;
    public int S_MaxTurn { get { return (int)NMSSSV.CNmssSvWrapper.getnvl(MaxTurn); } set { NMSSSV.CNmssSvWrapper.setnvl(MaxTurn, value); } }



	/// <summary>
	/// 보드 정 중앙값 좌표	
	/// </summary>
	public Vector3 centerPos = Vector3.zero;

	/// <summary>
	/// 브릭의 역발이까지 걸리는 시간
	/// </summary>
	float timeStartBoom = 0.5f;

	/// <summary>
	/// 블라스터 반짝 후 블럭이 사라지는 시간
	/// </summary>
	public float delayTimeComboBoom = 0.3f;

    string strObjBoomPang = "BoomPang";     // 반짝 오브젝트의 트랜스 명
    string strBoomBg = "BoomBg";            // 브릭배경의 트랜스 명
    string strLabel10 = "sprLabelTurn10";   // 10의 자리수의 트랜스 명
    string strLabel1 = "sprLabelTurn1";     // 1의 자리수의 트랜스 명

	int areaBoom = 2; // 브릭을 터뜨리는 범위

	int nTmp10Num = -1;		// 10의 자리수
	int nTmp1Num = -1;		// 1의 자리수
	#endregion

	void Awake()
    {
        myTrans = transform;
        moveSize = Singleton<MyGameInfo>.Instance.moveSize;

        // 트랜스 설정
        ObjBoomPang = myTrans.FindChild(strObjBoomPang).gameObject;
        SRBoomBg = myTrans.FindChild(strBoomBg).GetComponent<SpriteRenderer>();
        SRLabel10 = myTrans.FindChild(strLabel10).GetComponent<SpriteRenderer>();
        SRLabel1 = myTrans.FindChild(strLabel1).GetComponent<SpriteRenderer>();
    }

    void OnDestroy()
    {
        // Releases the handles that Init_SecureVar created, so each tile frees its own pair when
        // it is destroyed.
        Release_SecureVar();
    }

    void Init_SecureVar()
    {
        currentTurn = NMSSSV.CNmssSvWrapper.ctsvar(3);
        MaxTurn = NMSSSV.CNmssSvWrapper.ctsvar(3);
    }

    public void Release_SecureVar()
    {
        NMSSSV.CNmssSvWrapper.rlsvar(currentTurn);
        NMSSSV.CNmssSvWrapper.rlsvar(MaxTurn);
    }

    // 세팅
    void Start()
    {
        // The secure slots must be created before the inspector values in tmpCurrentTurn and
        // tmpMaxTurn are copied into them. Reversing these steps writes into unallocated handles.
        Init_SecureVar();

        S_currentTurn = tmpCurrentTurn;
        S_MaxTurn = tmpMaxTurn;

        myTrans.localPosition = Vector3.zero;
		// Cache the parent's board position with z forced to 0. CorEndAction reads it again
		// because the tile may have moved since Start.
		centerPos = new Vector3 (myTrans.parent.position.x, myTrans.parent.position.y, 0);

        // Colour values start at 1, so a colour of 1 uses SprBoom[0].
        SRBoomBg.sprite = SingletonNotCreate<CImgManager>.Instance.SprBoom[(int)(color - 1)];

        UpDateLable();
    }

    public void PlayBoomTickSound()
    {
        if (!SingletonNotCreate<CGameManager>.Instance.isGameOverClearLock)
        {
            CGameSoundManager.instance.PlayOneShot(CGameSoundManager.EFFECT_SOUND.BoomTick);
        }
    }


    /// <summary>
    ///  브릭이 사라질 때 호출, 사라지면서 반짝거린다 
    /// </summary>
    public void EndAction()
    {
        StartCoroutine(CorEndAction());
    }

	/// <summary>
	/// 브릭이 사라질 때 호출, 사라지면서 반짝거린다
	/// </summary>
	/// <returns>The end action.</returns>
	public IEnumerator CorEndAction()
    {
		centerPos = new Vector3 (myTrans.parent.position.x, myTrans.parent.position.y, 0);
        ObjBoomPang.SetActive(true);

        // The flash shows for 0.1 s before the sound plays and the blocks go.
        yield return new WaitForSeconds(0.1f);

        CGameSoundManager.instance.PlayOneShot(CGameSoundManager.EFFECT_SOUND.ComboBoomDestroy);

        SRBoomBg.gameObject.SetActive(false);
		SRLabel1.enabled = false;
		SRLabel10.enabled = false;
        //블럭 폭발    
        CBlock scripteBlock = null;
        GameObject[] blocks = null;
        blocks = GameObject.FindGameObjectsWithTag(Singleton<MyGameInfo>.Instance.tagBlock);
        foreach (GameObject tmp in blocks)
        {
            // Entries in the tag search can already be destroyed, so null entries are skipped.
            if (tmp == null) continue;
            scripteBlock = tmp.GetComponent<CBlock>();

            // Only blocks whose typeFxBoom is none are affected by the blast. Other types are
            // left untouched.
            if (scripteBlock.typeFxBoom != emFxBoom.emFxBoom_none) continue;

            // hp is set to 1 before the IsBall check, so balls also end with hp 1 even though they
            // are not destroyed.
            scripteBlock.hp = 1;

            if (scripteBlock.IsBall) continue;

            emBlockDestoryType Dtype = emBlockDestoryType.emBlockDestoryType_ComboBoom;
            scripteBlock.StartDestory(Dtype, false);
        }

        float shakeTime = 0.25f;
        float shakeSense = 0.1f;
        SingletonNotCreate<CCamEffect>.Instance.ShakeCam(shakeTime, shakeSense);
		//카메라 흔드는거.

        yield return new WaitForSeconds(1f);
    }

    /// <summary>
    /// 현재 남은 턴 변경시 라벨 갱신
    /// </summary>
    public void UpDateLable()
    {
        // Two-digit path. Only the last two characters are read, so 23 shows "2" and "3", and 123
        // would also show "2" and "3".
        if( S_currentTurn >= 10 )
        {
            SRLabel10.enabled = true;
            SRLabel1.enabled = true;

            strCurrentTurn = Convert.ToString(S_currentTurn);
            nTmp1Num = int.Parse( strCurrentTurn.Substring(strCurrentTurn.Length - 1) );
            nTmp10Num = int.Parse( strCurrentTurn.Substring(strCurrentTurn.Length - 2, 1) );

            SRLabel10.sprite = SingletonNotCreate<CUIManager>.Instance.sprNum_Boom[nTmp10Num];
            SRLabel1.sprite = SingletonNotCreate<CUIManager>.Instance.sprNum_Boom[nTmp1Num];
            // The ones digit moves right to make room for the tens digit. The single-digit path
            // below moves it back to -0.01.
            SRLabel1.transform.localPosition = new Vector3(0.07f, SRLabel1.transform.localPosition.y, 0);
        }
        else
        {
            SRLabel10.enabled = false;
            SRLabel1.enabled = true;

            // The turn count is used directly as the sprite index, so this path expects a value
            // from 0 to 9.
            SRLabel1.sprite = SingletonNotCreate<CUIManager>.Instance.sprNum_Boom[S_currentTurn];
            SRLabel1.transform.localPosition = new Vector3(-0.01f, SRLabel1.transform.localPosition.y, 0);
        }
    }

    /// <summary>
    /// 카운트 브릭 파괴
    /// </summary>
    public void BoomDestory()
    {
        // Unregister from the stage list before destroying, so the list never holds a destroyed
        // tile. The list is skipped when the manager or the list is absent.
        if (SingletonNotCreate<CStageManger>.Instance != null && SingletonNotCreate<CStageManger>.Instance.listCountBoom != null)
            SingletonNotCreate<CStageManger>.Instance.listCountBoom.Remove(this);

        Destroy(gameObject);
    }

	/// <summary>
	/// 브릭의 색 설정
	/// </summary>
	/// <param name="tmpColor">Tmp color.</param>
	public void ChageColor(emBlockColors tmpColor)
	{
		color = tmpColor;
		// The colour is stored first because the sprite index is derived from it.
		SRBoomBg.sprite = SingletonNotCreate<CImgManager>.Instance.SprBoom[(int)(color - 1)];
	}
}
