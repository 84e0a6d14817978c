/*
 * Drives the on-screen target frame shown while an item is being aimed. Two line effects chase
 * each other around four corner points, an arrow Spine plays the animation named after the item
 * type, and a second Spine shows the item itself. OnEnable redoes the corner layout only when the
 * type changed since the last OnDisable, loads the arrow asset, then starts the line loop and the
 * arrow animation. SetDisplaySettingCallUIManager sets the orientation offsets and lays out again.
 * CorStartEffect and CorEndEffect show and hide the item Spine.
 */
using UnityEngine;
using System.Collections;

public class CItemTarget : MonoBehaviour 
{
	public enum emCItemTargetType
	{
		emCItemTargetTypeBrush = 0,
		emCItemTargetTypeHammer,
		emCItemTargetTypeButterFly,
		SIZE,
	}
	
	[HideInInspector]
	public emCItemTargetType m_emType = emCItemTargetType.emCItemTargetTypeHammer;
	/// <summary>
	/// Type saved at the last OnDisable; it starts equal to the default m_emType, so a first enable
	/// as hammer skips the layout step.
	/// </summary>
	private emCItemTargetType _emBeforType = emCItemTargetType.emCItemTargetTypeHammer;
	
	private string[] strAniName = new string[3]{"0","1","2"};
	
	[HideInInspector]
	public emSearchVec m_emBrushPos = emSearchVec.emSearchVec_None;
	
	public Transform[] m_traLineMovePos;
	public UISprite m_sprNBg;
	public UISprite m_sprNBg2;	
	public Transform[] m_traLineFx;
	
	public SkeletonDataAsset[] m_sdaItems;
	
	public SkeletonAnimation m_spineAni;				// 타겟 쌓여가는 스파인 (나비,망치,붓)
	public SkeletonAnimation m_spineAniArrow;			// 타겟 넘버링 스파인 (1, 2, 3)
	private SkeletonDataAsset m_spineAniAsset = null; 
	private SkeletonDataAsset m_spineAniArrowAsset = null; 
	
	public string[] m_strItems_Bundle = new string[3] { "SkeletonData_brush", "SkeletonData_hammer", "SkeletonData_magicwand" };

	private float fFlyTime = 0.5f;
	private int nMaxCount = 3;
	private float fAddDisplayOffsetInBrush = 0f;
	private int nAddDisplayOffsetInBrush = 0;
	
	private float fAddDisplayOffsetInHammer = 0f;
	private int nAddDisplayOffsetInHammer = 0;
	
	void OnEnable()
	{
		// In effect, the layout is redone only when the type is in range and differs from the one
		// saved at the last OnDisable.
		for(int i = 0; i < (int)emCItemTargetType.SIZE; i++)
		{
			if(m_emType == (emCItemTargetType)i) 
			{
				if(_emBeforType != m_emType) SetRangeAboutEachType();
			}
		}

 		m_spineAniArrowAsset = Singleton<MyInfo>.Instance.GetSpineBundleSkeletonData( "SkeletonData_itemArrow" );
		m_spineAniArrow.skeletonDataAsset = m_spineAniArrowAsset;

		// StartLineInit calls StopAllCoroutines, so the arrow coroutine must be started after it
		// or it would be stopped at once.
		StartLineInit();
		StartCoroutine(CorStartAni());
	}

	private IEnumerator CorStartAni()
	{
		// 중간에 이미지가 바꼇거나 지연되는 현상이 있으니 재생직전에 띄우는 것으로!
		yield return new WaitForEndOfFrame();

		// Playing from a reset skeleton with track 0 cleared makes the looping animation for the
		// current type start fresh.
		m_spineAniArrow.Reset();
		m_spineAniArrow.state.ClearTrack(0);
		m_spineAniArrow.state.SetAnimation(0, strAniName[(int)m_emType], true);
	}
	
	/// <summary>
	/// Hides both line effects and stops every coroutine on this component, including a pending
	/// arrow start; StartLineInitEnd restarts the lines.
	/// </summary>
	public void StartLineInitStart()
	{
		StopAllCoroutines();
		m_traLineFx[0].gameObject.SetActive(false);
		m_traLineFx[1].gameObject.SetActive(false);
	}
	public void StartLineInitEnd()
	{
		StopAllCoroutines();
		StartCoroutine(CorInit());
	}
	public void StartLineInit()
	{
		StopAllCoroutines();
		StartCoroutine(CorInit());
	}

	private IEnumerator CorInit()
	{
		// Effect 0 starts at corner 0 and effect 1 at corner 2, diagonally opposite; both loops
		// step the same way, so they stay opposite.
		m_traLineFx[0].position = Singleton<MyUtil>.Instance.GetPosUICamToMainCam(m_traLineMovePos[0].position);
		m_traLineFx[1].position = Singleton<MyUtil>.Instance.GetPosUICamToMainCam(m_traLineMovePos[2].position);	
		
		yield return new WaitForEndOfFrame();

		m_traLineFx[0].gameObject.SetActive(true);
		m_traLineFx[1].gameObject.SetActive(true);
		StartCoroutine(CorLoopLineEffect(0, 0));
		StartCoroutine(CorLoopLineEffect(1, 2));
	}

	void OnDisable()
	{
		if(m_traLineFx[0] != null && m_traLineFx[1] != null)
		{
			m_traLineFx[0].gameObject.SetActive(false);
			m_traLineFx[1].gameObject.SetActive(false);
		}
		
		_emBeforType = m_emType;	
		StopAllCoroutines();
		
		// Because the cached m_sdaItems are cleared too, CorStartEffect reloads the item asset
		// after every re-enable.
		m_spineAni.skeletonDataAsset = null; 
		m_spineAniArrow.skeletonDataAsset = null; ;
		for(int i = 0; i < m_sdaItems.Length; i++) 
		{
			if(m_sdaItems[i]) 
			{
				m_sdaItems[i] = null;
			}
		}
		if(m_spineAniArrowAsset) {
			m_spineAniArrowAsset = null;
		}
		if(m_spineAniAsset) {
			m_spineAniAsset = null;
		}
		
	}

	/// <summary>
	/// Brush corners sit at ±(42 + 73 + offset), which is 115 in portrait and 146 in landscape,
	/// with a 251/256 background (311/316 in landscape). Hammer and butterfly corners sit at ±(40 +
	/// offset), which is 40 or 45, with a 101/106 background (111/116 in landscape). Corners run 0
	/// top-left, 1 top-right, 2 bottom-right, 3 bottom-left.
	/// </summary>
	private void SetRangeAboutEachType()
	{
		float fRange = 40f;
		switch(m_emType)
		{
		case emCItemTargetType.emCItemTargetTypeBrush:
			m_traLineFx[0].gameObject.layer = LayerMask.NameToLayer(Singleton<MyGameInfo>.Instance.layerActionTop); 
			m_traLineFx[1].gameObject.layer = LayerMask.NameToLayer(Singleton<MyGameInfo>.Instance.layerActionTop); 
			m_sprNBg.SetDimensions(251 + nAddDisplayOffsetInBrush, 251 + nAddDisplayOffsetInBrush);			
			m_sprNBg2.SetDimensions(256 + nAddDisplayOffsetInBrush, 256 + nAddDisplayOffsetInBrush);
			float fRrangeby = 73f + fAddDisplayOffsetInBrush;
			m_traLineMovePos[0].localPosition = new Vector3(-42f + (-fRrangeby), 42f + (fRrangeby), 0f);	
			m_traLineMovePos[1].localPosition = new Vector3(42f + (fRrangeby), 42f + (fRrangeby), 0f);	
			m_traLineMovePos[2].localPosition = new Vector3(42f + (fRrangeby), -42f + (-fRrangeby), 0f);	
			m_traLineMovePos[3].localPosition = new Vector3(-42f + (-fRrangeby), -42f + (-fRrangeby), 0f);	
			break;
		case emCItemTargetType.emCItemTargetTypeHammer:
		case emCItemTargetType.emCItemTargetTypeButterFly:	
			m_traLineFx[0].gameObject.layer = LayerMask.NameToLayer(Singleton<MyGameInfo>.Instance.layerAction); 
			m_traLineFx[1].gameObject.layer = LayerMask.NameToLayer(Singleton<MyGameInfo>.Instance.layerAction); 
 			m_sprNBg.SetDimensions(101 + nAddDisplayOffsetInHammer, 101 + nAddDisplayOffsetInHammer);			
			m_sprNBg2.SetDimensions(106 + nAddDisplayOffsetInHammer, 106 + nAddDisplayOffsetInHammer);
 			m_traLineMovePos[0].localPosition = new Vector3(-fRange + (-fAddDisplayOffsetInHammer), fRange + fAddDisplayOffsetInHammer, 0f);	
			m_traLineMovePos[1].localPosition = new Vector3(fRange + fAddDisplayOffsetInHammer, fRange + fAddDisplayOffsetInHammer, 0f);	
			m_traLineMovePos[2].localPosition = new Vector3(fRange + fAddDisplayOffsetInHammer, -fRange + (-fAddDisplayOffsetInHammer), 0f);	
			m_traLineMovePos[3].localPosition = new Vector3(-fRange + (-fAddDisplayOffsetInHammer), -fRange + (-fAddDisplayOffsetInHammer), 0f);
			break;
		}
	}
	
	/// <summary>
	/// Moves one line effect backwards through the corners forever, one step every fFlyTime
	/// seconds. From corner 0 the path is 0, 3, 2, 1, 0: down the left edge, along the bottom and
	/// up the right. The tween and WaitForSeconds both follow scaled time, so a zero time scale
	/// pauses the loop.
	/// </summary>
	private IEnumerator CorLoopLineEffect(int nIndex, int nStartPos)
	{
		int nNextPos = 0;
		// The TweenPosition is added once and reused whenever the loop starts again.
		TweenPosition tweenMove = m_traLineFx[nIndex].gameObject.GetComponent<TweenPosition>();
		if(tweenMove == null) tweenMove = m_traLineFx[nIndex].gameObject.AddComponent<TweenPosition>();
		while(true)
		{
			nNextPos = nStartPos-1 < 0 ? nMaxCount : nStartPos-1;			

			tweenMove.ResetToBeginning();
			tweenMove.from = Singleton<MyUtil>.Instance.GetPosUICamToMainCam(m_traLineMovePos[nStartPos].position);
			tweenMove.to = Singleton<MyUtil>.Instance.GetPosUICamToMainCam(m_traLineMovePos[nNextPos].position);
			tweenMove.duration = fFlyTime;
			tweenMove.ignoreTimeScale = false;
			tweenMove.method = UITweener.Method.EaseIn;
			tweenMove.Play();
			
			yield return new WaitForSeconds(fFlyTime);
			nStartPos = nNextPos;
		}
	}
	
	/// <summary>
	/// Landscape enlarges both frames and the item Spine, while portrait uses zero offsets and
	/// scale 0.9; the layout is reapplied whatever the type.
	/// </summary>
	public void SetDisplaySettingCallUIManager()
	{
		
		if(SingletonNotCreate<CUIManager>.Instance.isLandscapeMode)
		{	
			fAddDisplayOffsetInBrush = 31f; 
			nAddDisplayOffsetInBrush = 60; 
			fAddDisplayOffsetInHammer = 5f;
			nAddDisplayOffsetInHammer = 10; 
			//보정
			m_spineAni.transform.localScale = new Vector3(1.15f, 1.15f, 1.15f);
		}
		else
		{
			fAddDisplayOffsetInBrush = 0f; 
			nAddDisplayOffsetInBrush = 0; 
			fAddDisplayOffsetInHammer = 0f;
			nAddDisplayOffsetInHammer = 0; 
			//보정
			m_spineAni.transform.localScale = new Vector3(.9f, .9f, .9f);
		}
		
		SetRangeAboutEachType();
	}
	
	
	public IEnumerator CorStartEffect()
	{
		// In replay mode the type is taken from the exit button's current item; any other item
		// leaves m_emType unchanged.
		if(SingletonNotCreate<CTBotManager>.Instance.m_bIsTBotReplayMode == true)
		{
			if(SingletonNotCreate<CUIButtonExit>.Instance.currentItem == emUseItem.emUseItemHammer)
			{
				m_emType = emCItemTargetType.emCItemTargetTypeHammer;
			}
			else if(SingletonNotCreate<CUIButtonExit>.Instance.currentItem == emUseItem.emUseItemColor)
			{
				m_emType = emCItemTargetType.emCItemTargetTypeBrush;
			}
			else if(SingletonNotCreate<CUIButtonExit>.Instance.currentItem == emUseItem.emUseItemColor2)
			{
				m_emType = emCItemTargetType.emCItemTargetTypeButterFly;
			}
		}
		m_spineAni.gameObject.SetActive(true);
		if( m_sdaItems[(int)m_emType] == null ) {
			m_sdaItems[(int)m_emType] = Singleton<MyInfo>.Instance.GetSpineBundleSkeletonData(m_strItems_Bundle[(int)m_emType]);
		}
		m_spineAni.skeletonDataAsset = m_sdaItems[(int)m_emType];	
		m_spineAni.Reset();
		
		// Outside the item tutorial the Spine is detached from this frame and keeps its world
		// position; CorEndEffect reattaches it.
		if(!SingletonNotCreate<CUIButtonExit>.Instance.isTutorialItemStart) m_spineAni.transform.parent = null;
		switch(m_emType)
		{
		case emCItemTargetType.emCItemTargetTypeBrush:
			yield return new WaitForSeconds(1f);
			break;
		}
		yield return 0;
	}
	

	public IEnumerator CorEndEffect()
	{
		// After one second it reattaches, recentres and hides the item Spine; in the tutorial it
		// was never detached, so only the reset applies.
		yield return new WaitForSeconds(1f);
		if(!SingletonNotCreate<CUIButtonExit>.Instance.isTutorialItemStart) m_spineAni.transform.parent = this.transform;
		m_spineAni.transform.localPosition = Vector3.zero;
		m_spineAni.gameObject.SetActive(false);
	}
}
