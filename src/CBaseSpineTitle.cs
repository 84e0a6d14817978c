using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// 타이틀 스파인 연출의 바탕. 자식의 스켈레톤들을 모아 같은 트랙에 같은 애니메이션을 건다.
/// 처음 켜질 때 OnLoadComplete, 다시 켜질 때 OnReLoadComplete 를 부르고, 화면 방향이 바뀌면 OnScreenChangeEvent 를 부른다.
/// </summary>
public class CBaseSpineTitle : MonoBehaviour
{
	protected List<SkeletonAnimation> m_listSkeleton = new List<SkeletonAnimation>();

	private bool _bLoaded = false;
	private bool _bStarted = false;

	protected virtual void Start()
	{
		CollectSkeletons();
		_bStarted = true;
		_bLoaded = true;
		COrientationManager.OnScreenChangeEvent += this.OnScreenChangeEvent;
		OnLoadComplete();
	}

	protected virtual void OnEnable()
	{
		// 처음 켜질 때는 Start 가 OnLoadComplete 를 부른다.
		if (!_bStarted || !_bLoaded)
			return;
		CollectSkeletons();
		COrientationManager.OnScreenChangeEvent -= this.OnScreenChangeEvent;
		COrientationManager.OnScreenChangeEvent += this.OnScreenChangeEvent;
		OnReLoadComplete();
	}

	protected virtual void OnDisable()
	{
		COrientationManager.OnScreenChangeEvent -= this.OnScreenChangeEvent;
	}

	protected virtual void OnDestroy()
	{
		COrientationManager.OnScreenChangeEvent -= this.OnScreenChangeEvent;
		m_listSkeleton.Clear();
	}

	private void CollectSkeletons()
	{
		m_listSkeleton.Clear();
		SkeletonAnimation[] arr = GetComponentsInChildren<SkeletonAnimation>(true);
		for (int i = 0; i < arr.Length; i++)
		{
			if (arr[i] != null)
				m_listSkeleton.Add(arr[i]);
		}
	}

	public virtual void OnLoadComplete()
	{
	}

	public virtual void OnReLoadComplete()
	{
	}

	public virtual void OnScreenChangeEvent(emOrientation type)
	{
	}

	/// <summary>
	/// 모든 스켈레톤의 nTrack 을 비운다.
	/// </summary>
	public void ResetSkeletonAnimations(int nTrack)
	{
		for (int i = 0; i < m_listSkeleton.Count; i++)
		{
			SkeletonAnimation ska = m_listSkeleton[i];
			if (ska == null || ska.state == null)
				continue;
			ska.state.ClearTrack(nTrack);
		}
	}

	/// <summary>
	/// 그 애니메이션을 가진 스켈레톤에만 건다.
	/// </summary>
	public void PlaySkeletonAnimations(int nTrack, string strAniName, bool bLoop)
	{
		for (int i = 0; i < m_listSkeleton.Count; i++)
		{
			SkeletonAnimation ska = m_listSkeleton[i];
			if (ska == null || ska.state == null || ska.skeleton == null)
				continue;
			if (ska.skeleton.Data.FindAnimation(strAniName) == null)
				continue;
			ska.state.SetAnimation(nTrack, strAniName, bLoop);
		}
	}
}
