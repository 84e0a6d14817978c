// Stand-in for spine-unity (the Unity components of the Spine runtime): SkeletonDataAsset,
// SkeletonRenderer, SkeletonAnimation; called members only.
// The components are in the global namespace, as in spine-unity 2.x/3.0, so the scripts that use
// them without `using Spine.Unity;` compile; the namespaces Spine.Unity and Spine.Unity.Modules
// are declared (empty) for the scripts that import them.
// Nothing is drawn. SkeletonAnimation keeps a real Spine.AnimationState and moves it on every
// frame by Time.deltaTime * timeScale, raising End, Complete and the named events.
using System;
using UnityEngine;
using Spine;

namespace Spine.Unity
{
}

namespace Spine.Unity.Modules
{
}

/// <summary>
/// The skeleton file of a Spine character. No skeleton file is read here: the data starts with the
/// animations the asset's rows name (a data asset's "animations" rows, in the skeleton file's order),
/// and an animation asked for by name lasts SkeletonData.DefaultDuration.
/// </summary>
public class SkeletonDataAsset : ScriptableObject
{
	[Serializable]
	public class AnimationRow
	{
		public string name;
		public float duration = SkeletonData.DefaultDuration;
	}

	public AnimationRow[] animations;

	[NonSerialized]
	private SkeletonData m_SkeletonData;

	public SkeletonData GetSkeletonData(bool quiet)
	{
		if (m_SkeletonData == null)
		{
			m_SkeletonData = new SkeletonData();
			m_SkeletonData.Name = name;
			if (animations != null)
				foreach (AnimationRow row in animations)
					m_SkeletonData.Animations.Add(new Spine.Animation(row.name, null, row.duration));
		}
		return m_SkeletonData;
	}
}

public class SkeletonRenderer : MonoBehaviour
{
	public SkeletonDataAsset skeletonDataAsset;

	/// <summary>
	/// True when the renderer was built from a skeleton data asset.
	/// </summary>
	[NonSerialized]
	public bool valid;

	[NonSerialized]
	private Skeleton m_Skeleton;

	/// <summary>
	/// Built by Reset (run from Awake); built on first use when read before that.
	/// </summary>
	public Skeleton skeleton
	{
		get
		{
			if (m_Skeleton == null) Reset();
			return m_Skeleton;
		}
		set { m_Skeleton = value; }
	}

	/// <summary>
	/// Rebuilds the skeleton from skeletonDataAsset (an empty one when it is missing).
	/// </summary>
	public virtual void Reset()
	{
		valid = skeletonDataAsset != null;
		SkeletonData data = valid ? skeletonDataAsset.GetSkeletonData(false) : new SkeletonData();
		m_Skeleton = new Skeleton(data);
	}

	public virtual void Awake()
	{
		Reset();
	}
}

public class SkeletonAnimation : SkeletonRenderer
{
	public float timeScale = 1;

	public bool loop;

	[SerializeField]
	private string _animationName;

	[NonSerialized]
	private Spine.AnimationState m_State;

	/// <summary>
	/// A new state is made on every Reset, so handlers added to the old one are dropped, as in
	/// spine-unity.
	/// </summary>
	public Spine.AnimationState state
	{
		get
		{
			if (m_State == null) Reset();
			return m_State;
		}
		set { m_State = value; }
	}

	/// <summary>
	/// The animation on track 0 (null when the track is empty). Setting a different name plays
	/// it with the loop flag; null or "" clears the track.
	/// </summary>
	public string AnimationName
	{
		get
		{
			TrackEntry entry = state.GetCurrent(0);
			return entry == null ? null : entry.Animation.Name;
		}
		set
		{
			if (_animationName == value) return;
			_animationName = value;
			if (string.IsNullOrEmpty(value)) state.ClearTrack(0);
			else state.SetAnimation(0, value, loop);
		}
	}

	public override void Reset()
	{
		base.Reset();
		m_State = new Spine.AnimationState(skeleton.Data);
		if (!string.IsNullOrEmpty(_animationName))
		{
			m_State.SetAnimation(0, _animationName, loop);
			m_State.Update(0);
			m_State.Apply(skeleton);
		}
	}

	/// <summary>
	/// Runs every frame; the state is applied even without skeleton data, so timed entries end.
	/// </summary>
	public virtual void Update()
	{
		float deltaTime = Time.deltaTime * timeScale;
		state.Update(deltaTime);
		state.Apply(skeleton);
	}
}
