/*
 * Flies a star effect from the block-count label to the UI star slot in two tweened legs, then
 * flashes, plays a sound and returns the object to the pool. StartFinishScoreStar starts the first
 * leg and registers SecondAnimationParent as the tween's finish callback. That second leg
 * re-points the same EventDelegate to FinishAnimationParent, which ends the chain through
 * StartCorMyUpdateScoreBar. Landscape layout is used when the screen is wider than tall or
 * CUIManager reports landscape mode; it selects the _L label, star position and triggers, while
 * portrait selects the _P ones.
 */
using System.Collections;
using UnityEngine;
public class CFinishScoreStar : MonoBehaviour
{
	// Fields
	public GameObject m_ObjStar;
	/// <summary>
	/// Cached in Awake, so TweenPosition must be on this object and an Animator must be on
	/// m_ObjStar, which has to be assigned before Awake runs.
	/// </summary>
	private TweenPosition _tweenPosParent;
	private Animator _animatorChild;
	/// <summary>
	/// One delegate is reused as every leg's finish callback and re-pointed by method name.
	/// </summary>
	private EventDelegate _eventParent;
	/// <summary>
	/// Each leg lasts 1 s; the first leg's target lies 9 units right of the label in landscape or 9
	/// units below it in portrait.
	/// </summary>
	private float _fParentDuration = 1f;
	private float _fParentDistance = 9f;
	
	// Methods
	private void Awake ()
	{
		this._tweenPosParent = base.GetComponent<TweenPosition> ();
		this._animatorChild = this.m_ObjStar.GetComponent<Animator> ();
	}

	private void OnDestroy ()
	{
		this.m_ObjStar = null;
		this._tweenPosParent = null;
		this._eventParent = null;
	}

	private void Start ()
	{
	}

	private void Update ()
	{
	}

	public void StartFinishScoreStar ()
	{
		CCommonSoundManager.instance.PlayOneShot (CCommonSoundManager.EFFECT_SOUND.FlyFinishScoreStar);
		this._tweenPosParent.ResetToBeginning ();
		Vector3 vector = Vector3.zero;
		// UI camera positions are converted to main camera space so the star lines up with the
		// label on screen. The offsets place it slightly left of the label, and in landscape also
		// slightly above it.
		if (UnityEngine.Screen.width > UnityEngine.Screen.height || SingletonNotCreate<CUIManager>.Instance.isLandscapeMode) {
			Vector3 position = SingletonNotCreate<CUIManager>.Instance.labelblockCount_L.transform.position;
			base.transform.position = (Singleton<MyUtil>.Instance.GetPosUICamToMainCam (position) + new Vector3 (-0.2f, 0.3f, 0f));
			vector = Singleton<MyUtil>.Instance.GetPosUICamToMainCam (position) + Vector3.right * this._fParentDistance;
			this._tweenPosParent.from = Singleton<MyUtil>.Instance.GetPosUICamToMainCam (position) + new Vector3 (-0.2f, 0.3f, 0f);
			this._animatorChild.SetTrigger ("LandEscape1");
		} else {
			Vector3 position2 = SingletonNotCreate<CUIManager>.Instance.labelblockCount_P.transform.position;
			base.transform.position = (Singleton<MyUtil>.Instance.GetPosUICamToMainCam (position2) + new Vector3 (-0.3f, 0f, 0f));
			vector = (Singleton<MyUtil>.Instance.GetPosUICamToMainCam (position2) + new Vector3 (-0.3f, 0f, 0f) + -Vector3.up * this._fParentDistance);
			this._tweenPosParent.from = Singleton<MyUtil>.Instance.GetPosUICamToMainCam (position2) + new Vector3 (-0.3f, 0f, 0f);
			this._animatorChild.SetTrigger ("Portrait1");
		}
		this._tweenPosParent.to = vector;
		this._tweenPosParent.duration = this._fParentDuration;
		// With ignoreTimeScale false, the tween follows Time.timeScale.
		this._tweenPosParent.ignoreTimeScale = false;
		this._tweenPosParent.Play ();
		if (this._eventParent == null) {
			this._eventParent = new EventDelegate ();
		}
		// Bound by method name on this component, so renaming SecondAnimationParent breaks the
		// chain without a compile error.
		this._eventParent.Set (base.GetComponent<CFinishScoreStar> (), "SecondAnimationParent");
		this._tweenPosParent.SetOnFinished (this._eventParent);
		base.gameObject.SetActive (true);
	}

	private void SecondAnimationParent ()
	{
		this._tweenPosParent.ResetToBeginning ();
		Vector3 vector = Vector3.zero;
		Transform transform = null;
		if (UnityEngine.Screen.width > UnityEngine.Screen.height || SingletonNotCreate<CUIManager>.Instance.isLandscapeMode) {
			vector = (Singleton<MyUtil>.Instance.GetPosUICamToMainCam (SingletonNotCreate<CUIManager>.Instance.labelblockCount_L.transform.position) + new Vector3 (-0.2f, 0.3f, 0f) + Vector3.right * this._fParentDistance);
			transform = SingletonNotCreate<CUIManager>.Instance.L_starPos.transform;
			this._animatorChild.SetTrigger ("LandEscape2");
		} else {
			vector = (Singleton<MyUtil>.Instance.GetPosUICamToMainCam (SingletonNotCreate<CUIManager>.Instance.labelblockCount_P.transform.position) - new Vector3 (0f, 0.6f, 0f) + -Vector3.up * this._fParentDistance);
			transform = SingletonNotCreate<CUIManager>.Instance.P_starPos.transform;
			this._animatorChild.SetTrigger ("Portrait2");
		}
		// Snaps to a point far past the label, then tweens from there to the star slot.
		base.transform.position = vector;
		this._tweenPosParent.from = vector;
		this._tweenPosParent.to = Singleton<MyUtil>.Instance.GetPosUICamToMainCam (transform.position);
		this._tweenPosParent.duration = this._fParentDuration;
		this._tweenPosParent.ignoreTimeScale = false;
		this._tweenPosParent.Play ();
		// The shared delegate is removed before it is re-pointed, so the tween keeps a single
		// finish callback, now aimed at FinishAnimationParent.
		this._tweenPosParent.RemoveOnFinished (this._eventParent);
		this._eventParent.Set (base.GetComponent<CFinishScoreStar> (), "FinishAnimationParent");
		this._tweenPosParent.SetOnFinished (this._eventParent);
	}

	private void FinishAnimationParent ()
	{
		// Unhooks the callback so a later reuse from the pool starts without a stale handler, then
		// snaps exactly onto the star slot.
		this._tweenPosParent.RemoveOnFinished (this._eventParent);
		this._tweenPosParent.ResetToBeginning ();
		this._animatorChild.SetTrigger ("Idle");
		Transform transform = null;
		if (UnityEngine.Screen.width > UnityEngine.Screen.height || SingletonNotCreate<CUIManager>.Instance.isLandscapeMode) {
			transform = SingletonNotCreate<CUIManager>.Instance.L_starPos.transform;
		} else {
			transform = SingletonNotCreate<CUIManager>.Instance.P_starPos.transform;
		}
		base.transform.position = Singleton<MyUtil>.Instance.GetPosUICamToMainCam (transform.position);
		base.StartCoroutine (this.StartCorMyUpdateScoreBar ());
		SingletonNotCreate<CGameManager>.Instance.PlayGetStarFlashEffect ();
		CCommonSoundManager.instance.PlayOneShot (CCommonSoundManager.EFFECT_SOUND.ArriveFinishScoreStar);
	}

	public IEnumerator StartCorMyUpdateScoreBar ()
	{
		Transform transformTmpParent = null;
		if (SingletonNotCreate<CUIManager>.Instance.isLandscapeMode || UnityEngine.Screen.width > UnityEngine.Screen.height) {
			transformTmpParent = SingletonNotCreate<CUIManager>.Instance.labelblockCount_L.transform;
		} else {
			transformTmpParent = SingletonNotCreate<CUIManager>.Instance.labelblockCount_P.transform;
		}
		// Moves the object far off-screen before handing it back to the pool.
		base.transform.position = new Vector3 (1000f, 1000f, 0f);
		CPoolManager.Instance.Destroy (PoolType.FinishScoreStarEffect, base.gameObject);
		yield return null;
	}
}
