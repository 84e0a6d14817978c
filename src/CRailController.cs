/*
 * Skins the rail, its wheel, its hammer bars and its move boxes from the skin and image managers
 * when enabled, and clears them when disabled. On enable it also caches the belt sprite sheet by
 * sprite name and hands skin-indexed parts to CBelt. SetDisplayRotateSetting switches between the
 * landscape (_L) and portrait (_P) variants, then starts CorStartPos. After one frame, CorStartPos
 * sizes the active hammer pair from the canvas width and parks it at a start X. CorRailHammerAni
 * then slides that pair between the start and end X, so it depends on CorStartPos having set
 * rectTraTmpLeft/Right. PlayWheelAnimation toggles the animator, the sound and a wheel-spinning
 * coroutine.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class CRailController : MonoBehaviour
{
	public static float OFFSET_Y_RAIL = 0.45f;
	public SpriteRenderer m_srRailMoveBox_L;
	public SpriteRenderer m_srRailMoveBox_P;
	public Animator m_aniRail;
	/// <summary>
	/// Taken from the Animator's GameObject in Awake; OnEnable and OnDisable both call into it, so
	/// m_aniRail must carry a CBelt.
	/// </summary>
	private CBelt 				_scrBelt;			
	public SpriteRenderer m_sprRailWheel;
	public SpriteRenderer m_sprRailOther;
	public GameObject m_objRailHammer;
	public Image m_sprRailHammerLeft_L;
	public Image m_sprRailHammerLeft_c_L;
	public Image m_sprRailHammerRight_L;
	public Image m_sprRailHammerRight_c_L;
	public Image m_sprRailHammerLeft_P;
	public Image m_sprRailHammerRight_P;
	public UGUI_CustomText label_L;
	public UGUI_CustomText label_P;
	public UGUI_CustomText label_Effect;

	/// <summary>
	/// Set on the first CorStartPos run for each orientation, so the original hammer size and
	/// position are captured once and later runs start from them instead of from already-resized
	/// values.
	/// </summary>
	bool bStartThis_L = false;
	bool bStartThis_P = false;
	/// <summary>
	/// Keyed by sprite name. OnDisable clears it, which lets the next OnEnable Add the same names
	/// again without a duplicate-key exception.
	/// </summary>
	public Dictionary<string, Sprite> _dicTextureBeltInfo = new Dictionary<string, Sprite>();
	string strBeltPartsBaseName = "BeltParts_";
	string strBeltShadowName = "BeltShadow";
	float fMaxWidthRailHammer;
	/// <summary>
	/// Per-skin anchored offsets for the landscape hammer caps, indexed by numSkinType; for
	/// example, skin 2 gives (-6.4, -335).
	/// </summary>
	float[] _fOffsetsX_L = { 0F, 0F, -6.4F, 0F, 0F };
	float[] _fOffsetsY_L = { -300F, -300F, -335F, -300F, -300F };

	RectTransform rectTraTmpLeft;
	RectTransform rectTraTmpRight;
	/// <summary>
	/// The hammer slides right to fRailHammerEndActionXPos (the restored X) and back left to
	/// fRailHammerStartActionXPos.
	/// </summary>
	float fRailHammerEndActionXPos;
	float fRailHammerStartActionXPos;

	Vector2 vecBeforeRailHammeSize_P = Vector2.zero;
	Vector2 vecBeforeRailHammePos_P = Vector2.zero;

	Vector2 vecBeforeRailHammeSize_L = Vector2.zero;
	Vector2 vecBeforeRailHammePos_L = Vector2.zero;

	void Awake()
	{
		_scrBelt = m_aniRail.GetComponent<CBelt>();
	}

	void OnEnable()
	{
		m_sprRailWheel.sprite = SingletonNotCreate<CSkinChangeManager>.Instance.m_sprSheave_wheel;
		m_sprRailOther.sprite = SingletonNotCreate<CSkinChangeManager>.Instance.m_sprRailOther;
		SetDisplayRotateSetting ();

		m_sprRailHammerLeft_L.sprite = SingletonNotCreate<CSkinChangeManager>.Instance.m_sprRailHammer;
		m_sprRailHammerLeft_c_L.sprite = SingletonNotCreate<CSkinChangeManager>.Instance.m_sprRailHammer_c;
		m_sprRailHammerRight_L.sprite = SingletonNotCreate<CSkinChangeManager>.Instance.m_sprRailHammer;
		m_sprRailHammerRight_c_L.sprite = SingletonNotCreate<CSkinChangeManager>.Instance.m_sprRailHammer_c;

		m_sprRailHammerLeft_P.sprite = SingletonNotCreate<CSkinChangeManager>.Instance.m_sprRailHammer;
		m_sprRailHammerRight_P.sprite = SingletonNotCreate<CSkinChangeManager>.Instance.m_sprRailHammer;

		m_srRailMoveBox_L.sprite = SingletonNotCreate<CImgManager>.Instance.sprSlideMoveInfoBox;
		m_srRailMoveBox_P.sprite = SingletonNotCreate<CImgManager>.Instance.sprSlideMoveInfoBox;

		// 벨트 이미지 캐쉬 구현. 시! 작!
		{
			// Loads every sprite in the sheet; the part lookups below find them by name.
			Sprite[] sprArrayTextureBeltInfo = Resources.LoadAll<Sprite> (Singleton<MyGameInfo>.Instance.pathImageInPlayGameScene+"sprBlet32");

			for(int i =0; i< sprArrayTextureBeltInfo.Length; ++i)
				_dicTextureBeltInfo.Add(sprArrayTextureBeltInfo[i].name, sprArrayTextureBeltInfo[i]);
			
			// Caps the skin index at 5, so skin 7 looks up "BeltParts_5_1", "_2" and "_3". Lower
			// values are used as they are.
			int nCurIdx = MyGameInfo.mcd_playInfo.numSkinType >= 5 ? 5 : MyGameInfo.mcd_playInfo.numSkinType;
			Sprite sprTemp = null;
			// A missing key leaves that belt image unchanged.
			if(_dicTextureBeltInfo.TryGetValue(strBeltPartsBaseName + nCurIdx + "_1", out sprTemp))
				_scrBelt.ChangeImgWheels( sprTemp );
			
			if(_dicTextureBeltInfo.TryGetValue(strBeltPartsBaseName + nCurIdx + "_2", out sprTemp))
				_scrBelt.ChangeImgBeltBlock( sprTemp );
			
			if(_dicTextureBeltInfo.TryGetValue(strBeltPartsBaseName + nCurIdx + "_3", out sprTemp))
				_scrBelt.ChangeImgBeltBody( sprTemp );
			
			if(_dicTextureBeltInfo.TryGetValue(strBeltShadowName, out sprTemp))
				_scrBelt.ChangeImgBeltShadow( sprTemp );
			// 벨트 이미지 캐쉬 구현. 끝!
		}

		// The rail animator stays off until PlayWheelAnimation(true).
		m_aniRail.enabled = false;
	}

	void OnDisable()
	{
		m_sprRailWheel.sprite = null;
		m_sprRailOther.sprite = null;
		m_sprRailHammerLeft_L.sprite = null;
		m_sprRailHammerLeft_c_L.sprite = null;
		m_sprRailHammerRight_L.sprite = null;
		m_sprRailHammerLeft_P.sprite = null;
		m_sprRailHammerRight_P.sprite = null;
		m_sprRailHammerRight_c_L.sprite = null;
		m_srRailMoveBox_L.sprite = null;
		m_srRailMoveBox_P.sprite = null;
		_scrBelt.FreeImg();
		_dicTextureBeltInfo.Clear();
	}

	public void SetDisplayRotateSetting()
	{
		// Skips the work while this object is itself inactive, because the coroutine started at
		// the end cannot run on an inactive object.
		if (!this.gameObject.activeSelf)
			return;
		
		if (SingletonNotCreate<CUIManager>.Instance.isLandscapeMode)
		{
			m_sprRailHammerLeft_L.gameObject.SetActive(true);
			m_sprRailHammerRight_L.gameObject.SetActive(true);
			m_sprRailHammerLeft_P.gameObject.SetActive(false);
			m_sprRailHammerRight_P.gameObject.SetActive(false);

			m_srRailMoveBox_L.gameObject.SetActive(true);
			m_srRailMoveBox_P.gameObject.SetActive(false);

			m_sprRailHammerLeft_c_L.gameObject.SetActive(true);
			m_sprRailHammerRight_c_L.gameObject.SetActive(true);

			label_L.gameObject.SetActive (true);
			label_P.gameObject.SetActive (false);

			float fOffsetX = 0;
			float fOffsetY = -300;

			// A skin index that fits the table picks its offset; any other keeps the defaults (0,
			// -300).
			if (!CRule.OutOfRange (MyGameInfo.mcd_playInfo.numSkinType, _fOffsetsX_L))
				fOffsetX = _fOffsetsX_L[MyGameInfo.mcd_playInfo.numSkinType];
			if (!CRule.OutOfRange (MyGameInfo.mcd_playInfo.numSkinType, _fOffsetsY_L))
				fOffsetY = _fOffsetsY_L[MyGameInfo.mcd_playInfo.numSkinType];

			m_sprRailHammerLeft_c_L.GetComponent<RectTransform>().anchoredPosition = new Vector2(fOffsetX , fOffsetY);
			m_sprRailHammerRight_c_L.GetComponent<RectTransform>().anchoredPosition = new Vector2(fOffsetX , fOffsetY);
		}
		else
		{
			m_sprRailHammerLeft_L.gameObject.SetActive(false);
			m_sprRailHammerLeft_c_L.gameObject.SetActive(false);
			m_sprRailHammerRight_L.gameObject.SetActive(false);
			m_sprRailHammerRight_c_L.gameObject.SetActive(false);
			m_sprRailHammerLeft_P.gameObject.SetActive(true);
			m_sprRailHammerRight_P.gameObject.SetActive(true);

			m_srRailMoveBox_L.gameObject.SetActive(false);
			m_srRailMoveBox_P.gameObject.SetActive(true);

			label_P.gameObject.SetActive (true);
			label_L.gameObject.SetActive (false);
		}
		// Positions the labels now and again in CorStartPos after the frame ends.
		SetLabelPos ();
		StartCoroutine(CorStartPos ());
	}

	void SetLabelPos()
	{
		// Labels sit at fixed world-unit offsets from their move box; the effect label shares the
		// portrait label's spot and size 80.
		label_L.transform.position = new Vector3(m_srRailMoveBox_L.transform.position.x + 0.25f, m_srRailMoveBox_L.transform.position.y - 0.15f, 0);
		label_P.mFontSize = 80;
		label_Effect.mFontSize = 80;
		label_P.transform.position = new Vector3(m_srRailMoveBox_P.transform.position.x + 0.21f, m_srRailMoveBox_P.transform.position.y + 0.1f, 0);
		label_Effect.transform.position = new Vector3(m_srRailMoveBox_P.transform.position.x + 0.21f, m_srRailMoveBox_P.transform.position.y + 0.1f, 0);
	}

	IEnumerator CorStartPos()
	{
		// 바를 셋팅하여 흔들거리게 한다.
		yield return new WaitForEndOfFrame();

		SetLabelPos ();

		float fHelfWidth = SingletonNotCreate<CGameManager>.Instance.m_scrNewTypeStageHelper.objCanvasInGame.GetComponent<RectTransform>().sizeDelta.x / 2;

		fMaxWidthRailHammer = fHelfWidth;
		float fOffset = 0;
		if (SingletonNotCreate<CUIManager>.Instance.isLandscapeMode)
		{
			rectTraTmpLeft = m_sprRailHammerLeft_L.rectTransform;
			rectTraTmpRight = m_sprRailHammerRight_L.rectTransform;
			// The first run per orientation records the left bar's size and position; the lines
			// after that restore both bars to them.
			if (!bStartThis_L)
			{
				bStartThis_L = true;
				vecBeforeRailHammeSize_L = m_sprRailHammerLeft_L.rectTransform.sizeDelta;
				vecBeforeRailHammePos_L = m_sprRailHammerLeft_L.rectTransform.anchoredPosition;
			}
			rectTraTmpLeft.sizeDelta = vecBeforeRailHammeSize_L;
			rectTraTmpRight.sizeDelta = vecBeforeRailHammeSize_L;
			rectTraTmpLeft.anchoredPosition = vecBeforeRailHammePos_L;
			rectTraTmpRight.anchoredPosition = vecBeforeRailHammePos_L;
			fOffset = 100;
		}
		else
		{
			rectTraTmpLeft = m_sprRailHammerLeft_P.rectTransform;
			rectTraTmpRight = m_sprRailHammerRight_P.rectTransform;
			if (!bStartThis_P)
			{
				bStartThis_P = true;
				vecBeforeRailHammeSize_P = m_sprRailHammerLeft_P.rectTransform.sizeDelta;
				vecBeforeRailHammePos_P = m_sprRailHammerLeft_P.rectTransform.anchoredPosition;
			}
			rectTraTmpLeft.sizeDelta = vecBeforeRailHammeSize_P;
			rectTraTmpRight.sizeDelta = vecBeforeRailHammeSize_P;
			rectTraTmpLeft.anchoredPosition = vecBeforeRailHammePos_P;
			rectTraTmpRight.anchoredPosition = vecBeforeRailHammePos_P;
		}
		// Bar width = half canvas width − (anchored X − 25). With a canvas 1080 wide and X = 100,
		// the width is 540 − 75 = 465. The end X is 100 and the start X is 100 − 465 + 135 = −230.
		fMaxWidthRailHammer -= (rectTraTmpLeft.anchoredPosition.x - 25);
		rectTraTmpLeft.sizeDelta = new Vector2(fMaxWidthRailHammer, rectTraTmpLeft.sizeDelta.y);
		rectTraTmpRight.sizeDelta = new Vector2(fMaxWidthRailHammer, rectTraTmpLeft.sizeDelta.y);
		fRailHammerEndActionXPos = rectTraTmpLeft.anchoredPosition.x;
		fRailHammerStartActionXPos = rectTraTmpLeft.anchoredPosition.x - fMaxWidthRailHammer + 135;
		rectTraTmpLeft.anchoredPosition = new Vector2(fRailHammerStartActionXPos, rectTraTmpLeft.anchoredPosition.y);
		rectTraTmpRight.anchoredPosition = new Vector2(fRailHammerStartActionXPos, rectTraTmpLeft.anchoredPosition.y);
		yield return 0;
	}

	/// <summary>
	/// The coroutine is started and stopped by this string, because StopCoroutine(string) only
	/// stops coroutines that were started by name.
	/// </summary>
	string CorNamePlayOneWheel = "CorPlayOneWheel";
	public void PlayWheelAnimation(bool bPlay)
	{
		// Stops any earlier spinner first, so repeated calls never leave two spinning the wheel.
		StopCoroutine(CorNamePlayOneWheel);
		if (bPlay)
		{
			// 뒤에서 도넛 해주는 이펙트 에니메이션
			m_aniRail.enabled = true;
			CGameSoundManager.instance.PlayOneShot(CGameSoundManager.EFFECT_SOUND.SE_SheaveMove);
			StartCoroutine(CorNamePlayOneWheel);
		}
		else
		{
			// 뒤에서 도넛 해주는 이펙트 에니메이션 중지
			CGameSoundManager.instance.StopEffectSoundLoop();
			m_aniRail.enabled = false;
		}
	}

	/// <summary>
	/// Spins the wheel about z at 50 degrees per second until PlayWheelAnimation stops it.
	/// </summary>
	IEnumerator CorPlayOneWheel()
	{
		while(true)
		{
			m_sprRailWheel.transform.Rotate(Vector3.forward * Time.deltaTime * 50);
			yield return new WaitForEndOfFrame();
		}
	}

	/// <summary>
	/// Units per second. Going from −230 to 100 (330 units) takes about 0.41 s.
	/// </summary>
	float fSpeedHammerAction = 800;

	/// <summary>
	/// With bStart true the bars move right until they reach the end X; with false they move left
	/// until the start X. Each frame step is speed × deltaTime, so the last step can overshoot the
	/// target.
	/// </summary>
	public IEnumerator CorRailHammerAni(bool bStart)
	{
		int nDir = -1;
		if (bStart) nDir = 1;
		while(true)
		{
			rectTraTmpLeft.anchoredPosition = new Vector2(rectTraTmpLeft.anchoredPosition.x + (fSpeedHammerAction * Time.deltaTime * nDir), rectTraTmpLeft.anchoredPosition.y);
			rectTraTmpRight.anchoredPosition = new Vector2(rectTraTmpRight.anchoredPosition.x + (fSpeedHammerAction * Time.deltaTime * nDir), rectTraTmpRight.anchoredPosition.y);
			if (bStart)
			{
				// 시작 중
				if (rectTraTmpLeft.anchoredPosition.x >= fRailHammerEndActionXPos)
					break;
			}
			if (!bStart)
			{
				// 끝 중
				if (rectTraTmpLeft.anchoredPosition.x <= fRailHammerStartActionXPos)
					break;
			}

			yield return new WaitForEndOfFrame();
		}
		// 레일 다 이동
		yield return new WaitForEndOfFrame();

		// The return trip snaps to the exact start X so the next run begins there; the outward
		// trip keeps its position and plays the bomb sound.
		if (!bStart)
		{
			// 위치 초기화
			rectTraTmpLeft.anchoredPosition = new Vector2(fRailHammerStartActionXPos, rectTraTmpLeft.anchoredPosition.y);
			rectTraTmpRight.anchoredPosition = new Vector2(fRailHammerStartActionXPos, rectTraTmpLeft.anchoredPosition.y);
		}
		else
			CGameSoundManager.instance.PlayOneShot(CGameSoundManager.EFFECT_SOUND.BlockBomb);

		yield return 0;
	}
}
