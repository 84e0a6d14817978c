/*
 * Drives one cat's Spine skeleton animation and a separate font Animator that shows rating text
 * beside it. Init_Cat must run first: it finds the child SkeletonAnimation, starts the looping
 * idle and creates one font instance under m_traCatFontParent. Show_CatAni starts CorShow_CatAni,
 * which records the type in CatType, and for most types plays a one-shot clip, waits out its
 * EndTime and falls back to a looping idle. Rating types also play a voice and set the font
 * Animator's integer, which CorCatFontEnd later clears. Skeleton calls run only while
 * CGameCatManager's m_bView is set, and backIdle carries the chosen idle loop from one call to the
 * next.
 */
using UnityEngine;
using System.Collections;

public class CSpineGameCatwidthManager : MonoBehaviour 
{
	//110928 사용자 정의 캣폰트의 제어를 담당하는 클래스
	//캣 프리팹은 계속 생성 해 제거할 수 있기 때문에 싱글톤으로 선언 된
	//CGameCatManager안에 넣을수 없어 새로만들게 되었다.

	/*-----------------------------------*/
	public enum emCatFontAniName
	{
		/// <summary>
		/// Values 0 to 6 equal the integers written to the font Animator: Good writes 1, Nice 2,
		/// Great 3, Excellent 4, Brilliant 5 and Only5 6. CorCatFontEnd writes 0 to hide the text.
		/// </summary>
		emCatFontAniNameNone,// 없음
		emCatFontAniNameWow,//와우
		emCatFontAniNameGreat,//그레이트
		emCatFontAniNameAmazing,//어메이징
		emCatFontAniNameUnbelievale,//언빌리버블
		emCatFontAniNameMarvelous,//마블리어스
		emCatFontAniNameAniOnly5,// only5
	}

	//캣의 폰트를 담는 오브젝트가 들어가는 자리
	public Transform m_traCatFontParent;

	/// <summary>
	/// Can be assigned in the inspector; when it is null, Init_Cat loads the "preFont" bundle
	/// object into it and instantiates it.
	/// </summary>
	public GameObject _preCatFont;
	/// <summary>
	/// The instantiated font Animator. CorShow_CatAni sets its parameter only when this is
	/// non-null, so the font is skipped if Init_Cat never made it.
	/// </summary>
	public Animator _aniCatFont;
	/*-----------------------------------*/

	#region Ani_Names
	//110921 중간 규격 캣의 애니메이션 파일 이름들
	private const string backIdle1 = "idle";
	#endregion
	private SkeletonAnimation _skeletonAnimation;

	//캣이 표시 중인지 확인하는 변수
	private Map_Define.emSpineGameCatAniType m_CatType = Map_Define.emSpineGameCatAniType.emSpineGameCatAniType_Idle;
	/// <summary>
	/// Holds the requested type from the start of CorShow_CatAni until its sequence ends, then
	/// reads Idle again.
	/// </summary>
	public Map_Define.emSpineGameCatAniType CatType { get { return m_CatType; } }

	/// <summary>
	/// Idle loop used by Start, Idle, Idle1, Idle2, Idle4, ReadyGo and Magic. Only5 and Lose switch
	/// it to backIdle2, and only Init_Cat switches it back.
	/// </summary>
	string backIdle = backIdle1;
	//140314 Only5 상태일 때 끝나면 통통한 고양이가 계속 출력되는 경우에 대한 fix 시도
	string backIdle2 = "only5_2";

	string strAniFontIdle = "fontIdle";//합성중일때

	//Cat_Win1때 두개중 하나 선택을 되풀이 하지 않기 위해서 확인용
	[HideInInspector]
	public int nCheerSelected;
	/// <summary>
	/// Returns true only when CatType is Idle, which CorShow_CatAni restores at the end of every
	/// sequence.
	/// </summary>
	public bool isBaseIdle()
	{
		bool bCheck = false;

		if(m_CatType == Map_Define.emSpineGameCatAniType.emSpineGameCatAniType_Idle)
			bCheck = true;

		return bCheck;
	}

	#region Operation Functions
	public void Init_Cat()
	{
		try
		{
			// Only the skeleton setup depends on the view flag; the font instance below is
			// prepared either way.
			if(SingletonNotCreate<CGameCatManager>.Instance.m_bView)
			{
				_skeletonAnimation = GetComponentInChildren<SkeletonAnimation>();
				if(_skeletonAnimation != null)
				{
					// Restores the default idle, so an alternate idle chosen earlier by Only5 or
					// Lose does not carry over into a new round.
					backIdle = backIdle1;
					if(_skeletonAnimation.skeletonDataAsset != null)
					{
						// Reset and ClearTrack empty track 0 first, so the idle starts from its
						// first frame with nothing queued.
						_skeletonAnimation.Reset();
						_skeletonAnimation.state.ClearTrack(0);
						_skeletonAnimation.state.SetAnimation(0, backIdle, true );
					}
				}
			}			

			// When the prefab is missing, the font Animator is always created. Otherwise one is
			// created only if none exists yet. Repeated Init_Cat calls therefore reuse the same
			// instance.
			if(_preCatFont == null)
			{
				//좌나 우에 붙는 캣의 폰트를 제어하는 Animator가 추가된 프리팹
				_preCatFont = Singleton<MyInfo>.Instance.GetSpineBundleGameObject("preFont");
				//캣폰트가 붙을 에니메이터를 생성하고 참조해놓는다.
				_aniCatFont = ((GameObject)Instantiate(_preCatFont)).GetComponent<Animator>();
				if(_aniCatFont != null)
					_aniCatFont.transform.parent = m_traCatFontParent;
			}
			else
			{
				if(_aniCatFont == null)
					_aniCatFont = ((GameObject)Instantiate(_preCatFont)).GetComponent<Animator>();
				
				if(_aniCatFont != null)
					_aniCatFont.transform.parent = m_traCatFontParent;
			}
		}
		catch(System.Exception e)
		{
			// The exception is logged and swallowed, so fields set before the throw stay as they
			// are and the caller continues.
			Debug.LogError("devlog e : " + e.StackTrace);
		}
	}

	void OnEnable()
	{
	}

	void OnDisable()
	{
		
	}

	#endregion

	#region Ani_Call
	//110921 외부에서 접근 가능한 캣 상태 표현 함수
	public void Show_CatAni(Map_Define.emSpineGameCatAniType mType)
	{
		// Calls are not queued or cancelled. Overlapping coroutines all drive track 0, and the
		// latest SetAnimation decides what is shown.
		StartCoroutine(CorShow_CatAni(mType));
	}

	//110921 캣 상태 표현 코루틴
	public IEnumerator CorShow_CatAni(Map_Define.emSpineGameCatAniType mType)
	{
		// Set before any wait, so CatType and isBaseIdle reflect the request immediately.
		m_CatType = mType;

		// Cheer first lets the current track 0 entry run out, waiting its EndTime in seconds. For
		// example, a looping 2 s idle delays the cheer by 2 s.
		if(_skeletonAnimation != null && mType == Map_Define.emSpineGameCatAniType.emSpineGameCatAniType_Cheer)
		{
			if(_skeletonAnimation.skeletonDataAsset != null)
			{
				if(_skeletonAnimation.state.GetCurrent(0) != null)
					yield return new WaitForSeconds(_skeletonAnimation.state.GetCurrent(0).EndTime);
			}
		}

		switch(mType)
		{

		// Each rating case follows the same pattern: voice, font value, CorCatFontEnd, one-shot
		// clip, wait for its EndTime, then loop backIdle1. Using backIdle1 rather than backIdle
		// ignores any alternate idle set earlier.
		case Map_Define.emSpineGameCatAniType.emSpineGameCatAniType_Good:
			CGameSoundManager.instance.PlayOneShot(CGameSoundManager.EFFECT_SOUND.voice_good);

			if(_aniCatFont != null)
			{
				_aniCatFont.SetInteger(Singleton<MyGameInfo>.Instance.aniState , 1);
				StartCoroutine(CorCatFontEnd());
			}
			if(SingletonNotCreate<CGameCatManager>.Instance.m_bView)
			{
				_skeletonAnimation.state.SetAnimation(0, "wow", false);
				yield return new WaitForSeconds(_skeletonAnimation.state.GetCurrent(0).EndTime);
				_skeletonAnimation.state.SetAnimation(0, backIdle1, true );
			}
			break;
			
		case Map_Define.emSpineGameCatAniType.emSpineGameCatAniType_Nice:
			CGameSoundManager.instance.PlayOneShot(CGameSoundManager.EFFECT_SOUND.voice_nice);

			if(_aniCatFont != null)
			{
				_aniCatFont.SetInteger(Singleton<MyGameInfo>.Instance.aniState , 2);
				StartCoroutine(CorCatFontEnd());
			}
			if(SingletonNotCreate<CGameCatManager>.Instance.m_bView)
			{
				_skeletonAnimation.state.SetAnimation(0, "great", false);
				yield return new WaitForSeconds(_skeletonAnimation.state.GetCurrent(0).EndTime);
				_skeletonAnimation.state.SetAnimation(0, backIdle1, true );
			}
			break;

		case Map_Define.emSpineGameCatAniType.emSpineGameCatAniType_Great:
			CGameSoundManager.instance.PlayOneShot(CGameSoundManager.EFFECT_SOUND.voice_Great);

			if(_aniCatFont != null)
			{
				_aniCatFont.SetInteger(Singleton<MyGameInfo>.Instance.aniState , 3);
				StartCoroutine(CorCatFontEnd());
			}
			if(SingletonNotCreate<CGameCatManager>.Instance.m_bView)
			{
				_skeletonAnimation.state.SetAnimation(0, "amazing", false);
				yield return new WaitForSeconds(_skeletonAnimation.state.GetCurrent(0).EndTime);
				_skeletonAnimation.state.SetAnimation(0, backIdle1, true );
			}
			break;

		case Map_Define.emSpineGameCatAniType.emSpineGameCatAniType_Excellent:
			CGameSoundManager.instance.PlayOneShot(CGameSoundManager.EFFECT_SOUND.voice_Excellent);

			if(_aniCatFont != null)
			{
				_aniCatFont.SetInteger(Singleton<MyGameInfo>.Instance.aniState , 4);
				StartCoroutine(CorCatFontEnd());
			}
			if(SingletonNotCreate<CGameCatManager>.Instance.m_bView)
			{
				_skeletonAnimation.state.SetAnimation(0, "unbelievable", false);
				yield return new WaitForSeconds(_skeletonAnimation.state.GetCurrent(0).EndTime);
				_skeletonAnimation.state.SetAnimation(0, backIdle1, true );
			}
			break;

		case Map_Define.emSpineGameCatAniType.emSpineGameCatAniType_Brilliant:
			CGameSoundManager.instance.PlayOneShot(CGameSoundManager.EFFECT_SOUND.voice_Brilliant);

			if(_aniCatFont != null)
			{
				_aniCatFont.SetInteger(Singleton<MyGameInfo>.Instance.aniState , 5);
				StartCoroutine(CorCatFontEnd());
			}
			if(SingletonNotCreate<CGameCatManager>.Instance.m_bView)
			{
				_skeletonAnimation.state.SetAnimation(0, "marvelous", false);
				yield return new WaitForSeconds(_skeletonAnimation.state.GetCurrent(0).EndTime);
				_skeletonAnimation.state.SetAnimation(0, backIdle1, true );
			}
			break;

		// Only5 keeps the alternate idle afterwards by assigning backIdle2 to backIdle, so later
		// idle-returning cases use it too. The font parameter is 6.
		case Map_Define.emSpineGameCatAniType.emSpineGameCatAniType_Only5:
			//140314 Only5 상태일 때 통통한 고양이로 끝났을 때 계속 출력되는 경우에 대한 fix 시도
			backIdle = backIdle2;

			CGameSoundManager.instance.PlayOneShot(CGameSoundManager.EFFECT_SOUND.voice_only5);//Only5일 시 5인 음성 출력

			if(_aniCatFont != null)
			{
				_aniCatFont.SetInteger(Singleton<MyGameInfo>.Instance.aniState , 6);
				StartCoroutine(CorCatFontEnd());
			}
			if(SingletonNotCreate<CGameCatManager>.Instance.m_bView)
			{
				_skeletonAnimation.state.SetAnimation(0, "only5_1", false);
				yield return new WaitForSeconds(_skeletonAnimation.state.GetCurrent(0).EndTime);
				_skeletonAnimation.state.SetAnimation(0, backIdle2, true);
			}
			break;
		case Map_Define.emSpineGameCatAniType.emSpineGameCatAniType_Only10:
			break;
		// The clip plays once, and the cat then loops whatever backIdle currently holds.
		case Map_Define.emSpineGameCatAniType.emSpineGameCatAniType_Start:
			//110929 이후 루프의 끝을 알리지 않고 계속 반복되게 수정
			if(SingletonNotCreate<CGameCatManager>.Instance.m_bView)
			{
				_skeletonAnimation.state.SetAnimation(0, "start", false);
				yield return new WaitForSeconds(_skeletonAnimation.state.GetCurrent(0).EndTime);
				_skeletonAnimation.state.SetAnimation(0, backIdle, true );
			}
			break;
		// The help clip loops with no follow-up. It runs until another Show_CatAni call replaces
		// it, even though CatType returns to Idle at once.
		case Map_Define.emSpineGameCatAniType.emSpineGameCatAniType_Help:
			if(SingletonNotCreate<CGameCatManager>.Instance.m_bView)
			{
				_skeletonAnimation.state.SetAnimation(0, "help", true );
			}
			break;
		case Map_Define.emSpineGameCatAniType.emSpineGameCatAniType_Idle:
			if(SingletonNotCreate<CGameCatManager>.Instance.m_bView)
			{
				_skeletonAnimation.state.SetAnimation(0, backIdle, true );
			}
			break;

		case Map_Define.emSpineGameCatAniType.emSpineGameCatAniType_Idle1:
			if(SingletonNotCreate<CGameCatManager>.Instance.m_bView)
			{
				_skeletonAnimation.state.SetAnimation(0, "event_1", false);
				yield return new WaitForSeconds(_skeletonAnimation.state.GetCurrent(0).EndTime);
				_skeletonAnimation.state.SetAnimation(0, backIdle, true );
			}
			break;
			
		case Map_Define.emSpineGameCatAniType.emSpineGameCatAniType_Idle2:
			if(SingletonNotCreate<CGameCatManager>.Instance.m_bView)
			{
				_skeletonAnimation.state.SetAnimation(0, "event_2", false);
				yield return new WaitForSeconds(_skeletonAnimation.state.GetCurrent(0).EndTime);
				_skeletonAnimation.state.SetAnimation(0, backIdle, true );
			}
			break;
			
		// Unlike the other event cases, event_3 loops and never returns to backIdle by itself.
		case Map_Define.emSpineGameCatAniType.emSpineGameCatAniType_Idle3:
			if(SingletonNotCreate<CGameCatManager>.Instance.m_bView)
			{
				_skeletonAnimation.state.SetAnimation(0, "event_3", true );
			}
			break;
			
		case Map_Define.emSpineGameCatAniType.emSpineGameCatAniType_Idle4:
			if(SingletonNotCreate<CGameCatManager>.Instance.m_bView)
			{
				_skeletonAnimation.state.SetAnimation(0, "event_4", false );
				yield return new WaitForSeconds(_skeletonAnimation.state.GetCurrent(0).EndTime);
				_skeletonAnimation.state.SetAnimation(0, backIdle, true );
			}
			break;
		case Map_Define.emSpineGameCatAniType.emSpineGameCatAniType_Cheer:
			if(SingletonNotCreate<CGameCatManager>.Instance.m_bView)
			{
				// Random.Range with int bounds excludes the maximum, so values run 0 to 3, and 3
				// reaches the default branch with win_4. The pick is stored for a later Win1.
				nCheerSelected = UnityEngine.Random.Range(0,4);
				switch(nCheerSelected)
				{
				case 0:
					_skeletonAnimation.state.SetAnimation(0, "cheer", true );
					break;
				case 1:
					_skeletonAnimation.state.SetAnimation(0, "win_2", true );
					break;
				case 2:
					_skeletonAnimation.state.SetAnimation(0, "win_3", true );
					break;
				default:
					_skeletonAnimation.state.SetAnimation(0, "win_4", true );
					break;
				}
			}
			break;
		case Map_Define.emSpineGameCatAniType.emSpineGameCatAniType_ReadyGo:
			if(SingletonNotCreate<CGameCatManager>.Instance.m_bView)
			{
				_skeletonAnimation.state.SetAnimation(0, "readygo", false );
				yield return new WaitForSeconds(_skeletonAnimation.state.GetCurrent(0).EndTime);
				_skeletonAnimation.state.SetAnimation(0, backIdle, true );
			}
			break;
		// Win1 plays only when the last Cheer picked 0: win_1 runs once, then win_2 loops. For
		// picks 1 to 3, the cheer loop already running is left alone.
		case Map_Define.emSpineGameCatAniType.emSpineGameCatAniType_Win1:
			if(SingletonNotCreate<CGameCatManager>.Instance.m_bView)
			{
				switch(nCheerSelected)
				{
				case 0:
					_skeletonAnimation.state.SetAnimation(0, "win_1", false);
					yield return new WaitForSeconds(_skeletonAnimation.state.GetCurrent(0).EndTime);
					_skeletonAnimation.state.SetAnimation(0, "win_2", true );
					break;
				default:
					break;
				}
			}
			break;
		// Same skeleton sequence as Only5, including the switch to the alternate idle, but with no
		// voice or font text.
		case Map_Define.emSpineGameCatAniType.emSpineGameCatAniType_Lose:
			if(SingletonNotCreate<CGameCatManager>.Instance.m_bView)
			{
				//140314 Only5 상태일 때 통통한 고양이로 끝났을 때 계속 출력되는 경우에 대한 fix 시도
				backIdle = backIdle2;

				_skeletonAnimation.state.SetAnimation(0, "only5_1", false);//only5와 동일
				yield return new WaitForSeconds(_skeletonAnimation.state.GetCurrent(0).EndTime);
				_skeletonAnimation.state.SetAnimation(0, backIdle2, true );
			}
			break;

		// Plays the same event_4 clip as Idle4, followed by the current backIdle loop.
		case Map_Define.emSpineGameCatAniType.emSpineGameCatAniType_Magic:
			if(SingletonNotCreate<CGameCatManager>.Instance.m_bView)
			{
				_skeletonAnimation.state.SetAnimation(0, "event_4", false);
				yield return new WaitForSeconds(_skeletonAnimation.state.GetCurrent(0).EndTime);

				_skeletonAnimation.state.SetAnimation(0, backIdle, true );
			}
			break;
		}

		// For looping cases such as Help, Cheer and Idle3, this runs without any wait, so CatType
		// reads Idle while their clip still loops.
		m_CatType = Map_Define.emSpineGameCatAniType.emSpineGameCatAniType_Idle;
	}

	IEnumerator CorCatFontEnd()
	{
		// Raises the flag on CGameManager while the rating text is visible. This coroutine is what
		// lowers it again.
		SingletonNotCreate<CGameManager>.Instance.isDisplayCatFont = true;
		// After one frame, so the Animator has applied the new parameter, this waits one length of
		// the font state, plus 0.02 s; for example, a 1.5 s clip holds the text for 1.52 s.
		// Resetting the parameter to emCatFontAniNameNone (0) then hides the text, and the flag
		// drops with it.
		yield return null;
		// During a transition, the current state is still the old one, so the next state's length
		// is used. That gives the duration of the newly requested font clip.
		AnimatorStateInfo fontStateInfo = _aniCatFont.IsInTransition(0) ? _aniCatFont.GetNextAnimatorStateInfo(0) : _aniCatFont.GetCurrentAnimatorStateInfo(0);
		yield return new WaitForSeconds(fontStateInfo.length + 0.02f);
		_aniCatFont.SetInteger(Singleton<MyGameInfo>.Instance.aniState, (int)emCatFontAniName.emCatFontAniNameNone);
		SingletonNotCreate<CGameManager>.Instance.isDisplayCatFont = false;
	}
	#endregion
}
