/*
 * Shows the player's current character beside the board and drives its idle animations.
 * ChangeCharacter clones the character from MyInfo under widthCat, places and scales it for the
 * screen orientation, sets its layer and initialises it; CorStart does this and then starts the
 * idle loop. m_bView gates almost everything: when it is false, methods return early, and SetView
 * stops this component's coroutines. Change_CatAniIgnore blocks ordinary Change_CatAni requests
 * for two seconds.
 */
using UnityEngine;
using System.Collections;

public class CGameCatManager : SingletonNotCreate<CGameCatManager>
{
	public GameObject m_ObjGameCat_width = null;
	public GameObject m_SpineGameCat_width = null;

	public CSpineGameCatwidthManager widthCat = null;
	
	[HideInInspector] public float mchangeTime = 0.0f;
	[HideInInspector] public bool bAniIgnore = false;

	/// <summary>
	/// Tick of the idle loop in seconds, and also the amount added to the idle timer on each tick.
	/// </summary>
	private float mChangeInitTime = 1.0f;

	/// <summary>
	/// Latch set once Idle3 has started. It makes Idle3 be requested once per stretch of isIdle3,
	/// and Idle be restored once when that stretch ends.
	/// </summary>
	private bool isIdle3StartOk = false;

	// 셋팅뷰를 위한것. 안보일때와 뷰를 위해..=> 여기만 건들여 보일때 안보일때.
	public bool m_bView = true;

	public void SetView(bool bView)
	{
		m_bView = bView;

		SkeletonAnimation tempSkel = widthCat.GetComponentInChildren<SkeletonAnimation>();
		if(tempSkel != null)
			tempSkel.gameObject.SetActive(bView);

		
		if (bView == false)
			StopAllCoroutines();
	}

	public IEnumerator CorStart()
	{
		if (m_bView == false)
			yield break;

		// Clears any lock left behind when SetView stopped a running Change_CatAniIgnore.
		bAniIgnore = false;
		
		ChangeCharacter();
		
		StartCoroutine(CorCatIdleChageAni());
		
		yield return 0;
	}
	
	public void Change_CatAni(Map_Define.emSpineGameCatAniType mType)
	{
		if(!bAniIgnore)
		{
			if(widthCat)
			{
				widthCat.Show_CatAni(mType);
			}
		}
	}

	public IEnumerator Change_CatAniIgnore(Map_Define.emSpineGameCatAniType mType)
	{
		if (m_bView == false)
			yield break;

		widthCat.Show_CatAni(mType);
		
		bAniIgnore = true;
		
		yield return new WaitForSeconds(2.0f);
		
		bAniIgnore = false;
	}

	// 활성화된 캐릭터 닫기
	public void Close_GameCat()
	{
		if (m_bView == false)
			return;

		// Hides the character by moving it far off-screen rather than deactivating it;
		// RenewalCharacterTransform brings it back.
		m_ObjGameCat_width.transform.localPosition = new Vector3(0, 100000f, 0);
	}


	public void Init_GameCat()
	{
		widthCat.Init_Cat();
	}
	
	public void ChangeCharacter()
	{
		if (m_bView == false)
			return;

		LoadCharacterCharacter();
		RenewalCharacterTransform();
		
		RenewalCharacterLayer();
		
		Init_GameCat();
		
	}
	
	public void LoadCharacterCharacter()
	{
		if (m_bView == false)
			return;

		// 구 캐릭터 삭제
		if (m_SpineGameCat_width != null)
		{
			// DestroyImmediate removes the previous clone within this call, before its replacement
			// is created.
			DestroyImmediate(m_SpineGameCat_width);
			m_SpineGameCat_width = null;
		}

		m_SpineGameCat_width = Singleton<MyInfo>.Instance.CurrentCharacterOriginal;


		if (m_SpineGameCat_width == null)
			return;

		// 구 캐릭터 등을 고정 시킨다. 크기와 회전값.
		m_SpineGameCat_width = CUtil.Clone(m_SpineGameCat_width);
	
		CUtil.TransformIdentity(widthCat.transform, m_SpineGameCat_width.transform);
	}
	
	public void RenewalCharacterTransform()
	{
		if (m_bView == false)
			return;

		if(CUtil.GetOrientationType() == emOrientation.LandscapView)
		{
			if (m_ObjGameCat_width != null)
			{
				m_ObjGameCat_width.transform.localPosition = new Vector3(4.34f, -5.39f, 0);

				
			}
			if (m_SpineGameCat_width != null)
			{
				m_SpineGameCat_width.transform.localScale =  new Vector3(0.7f, 0.7f, 0.7f);

			}
		}
		else if(CUtil.GetOrientationType() == emOrientation.PortraitView)
		{
			if (m_ObjGameCat_width != null)
			{
				m_ObjGameCat_width.transform.localPosition = new Vector3(2.8f, 2.87f, 0);
			}

			if (m_SpineGameCat_width != null)
			{
				m_SpineGameCat_width.transform.localScale =  new Vector3(0.56f, 0.56f, 0.56f);

			}
		}
	}
	
	public void RenewalCharacterLayer()
	{
		if (m_bView == false)
			return;

		// Both orientation branches assign layerAction.
		if(SingletonNotCreate<CGameCatManager>.Instance.m_SpineGameCat_width != null)
		{
			// 1280을 기준으로 타이틀과 레이어 나누기 처리하는 구조..
			if(Screen.width > Screen.height || SingletonNotCreate<CUIManager>.Instance.isLandscapeMode)
			{
				SingletonNotCreate<CGameCatManager>.Instance.m_SpineGameCat_width.layer = LayerMask.NameToLayer(Singleton<MyGameInfo>.Instance.layerAction);
			}
			else
			{
				SingletonNotCreate<CGameCatManager>.Instance.m_SpineGameCat_width.layer = LayerMask.NameToLayer(Singleton<MyGameInfo>.Instance.layerAction);
			}			
		}
	}
	
	
	IEnumerator CorCatIdleChageAni()
	{
		if (m_bView == false)
			yield break;

		float fMaxTime = 15.0f;
		float fCurrentTime = 0.0f;
		
		while (m_bView == true)
		{
			yield return new WaitForSeconds(mChangeInitTime);
			if(SingletonNotCreate<CStageManger>.Instance.isLastFXStart)
			{
				break;
			}
			
			if(SingletonNotCreate<CGameManager>.Instance.isIdle3 != true)
			{
				// 마우스 선정도 고려
				if(isIdle3StartOk)
				{
					Change_CatAni(Map_Define.emSpineGameCatAniType.emSpineGameCatAniType_Idle);
				}
				
				isIdle3StartOk = false;
				fCurrentTime += mChangeInitTime;
				// Example: with a 1 s tick the timer passes 15 after 16 ticks and then resets. The
				// random idle plays only if widthCat reports its base idle; otherwise the chance
				// is skipped until 16 more ticks pass.
				if(fCurrentTime > fMaxTime)
				{
					
					fCurrentTime = 0;
					
					if(widthCat.isBaseIdle())
					{
						// Random.Range with ints excludes its upper bound, so this is an even
						// choice between 0 and 1.
						if(UnityEngine.Random.Range(0, 2) == 0)
						{
							Change_CatAni(Map_Define.emSpineGameCatAniType.emSpineGameCatAniType_Idle1);
						}
						else
						{
							Change_CatAni(Map_Define.emSpineGameCatAniType.emSpineGameCatAniType_Idle2);
						}						
					}
				}
			}
			else
			{
				if(!isIdle3StartOk)
				{
					isIdle3StartOk = true;
					Change_CatAni(Map_Define.emSpineGameCatAniType.emSpineGameCatAniType_Idle3);
				}
			}
		}
	}
	
	protected override void OnDestroy()
	{
		nullInstance();
	}
	
	public IEnumerator CorDestory()
	{
		yield return 0;
	}
}
