/*
 * Runs one snapshot tutorial page, which either shows a localized talk label or highlights a
 * target with a light image, and reports completion through a callback. Init keeps one of the two
 * pointer images and destroys the other, stores the mask, page, expression and callback, localizes
 * the label and leaves the page inactive. When the page is enabled, two coroutines move the
 * pointer image and the touch mask onto the target every frame. Setting Target subscribes
 * OnClickTarget to the target's CompleteEvent. An ONLY_TALK page completes from OnClickTalkBox,
 * and CLICK_SOME_BUTTON or TARGET_ONLY pages complete from OnClickTarget; both routes reach the
 * finish callback.
 */
using UnityEngine;
using System.Collections;
using System.Text;

public class CSnapShotTutorialPage : MonoBehaviour
{
	[SerializeField]
	GameObject		m_objClickImage;

	[SerializeField]
	GameObject		m_objLightImage;

	[SerializeField]
	CSnapShotTutorialTarget	_target;

	[SerializeField]
	GameObject		m_objBackground;

	[SerializeField]
	SNAP_TUTO_PAGE	_page;

	[SerializeField]
	SNAP_TUTO_EXPRESSION	_expression;

	/// <summary>
	/// The object that follows the target: the parent of m_objClickImage, or m_objLightImage for
	/// TARGET_ONLY pages.
	/// </summary>
	GameObject		_clickImage;
	UIWidget		_widget;
	UILabel			_content;

	CSnapShotTutorial.PageComplete	_finishCallBack;

	CTouchMasking	_cMask;


	public SNAP_TUTO_PAGE		Page		{get{return _page;}}
	public SNAP_TUTO_EXPRESSION	Expression	{get{return _expression;}}

	/// <summary>
	/// Assigning null forces NO_TARGET, so neither click handler will complete the page; each
	/// non-null assignment adopts the target's expression and adds OnClickTarget to its
	/// CompleteEvent again.
	/// </summary>
	public CSnapShotTutorialTarget	Target
	{
		get{ return _target;}
		set
		{
			_target	= value;
			if(null == value)
			{
				_expression	= SNAP_TUTO_EXPRESSION.NO_TARGET;
			}
			else
			{
				value.CompleteEvent += this.OnClickTarget;
				_expression	= _target.Expression;
			}
		}
	}




	public void CoverScreen()
	{
		// Sets the first child BoxCollider to a 2000 by 2000 area, so touches over that whole area
		// hit this page.
		this.gameObject.GetComponentInChildren<BoxCollider>().size	= CUtil.GetVector3(2000f, 2000f, 0f);
	}



	public void Init(SNAP_TUTO_PAGE page
	                 , SNAP_TUTO_EXPRESSION expression
	                 , CSnapShotTutorial.PageComplete finishCallBack
	                 , CTouchMasking mask
	                 )
	{
		// The parent is taken so that the whole pointer group is moved or destroyed, not only the
		// image inside it.
		_clickImage	= m_objClickImage.transform.parent.gameObject;
		if(expression == SNAP_TUTO_EXPRESSION.TARGET_ONLY)
		{
			MonoBehaviour.Destroy(_clickImage.gameObject);
			
			m_objLightImage.SetActive(true);
			_clickImage					= m_objLightImage;
			// Moving the light image under the UI camera takes it out of this page's hierarchy,
			// which is why DestroyPage has to destroy it on its own.
			m_objLightImage.transform.parent	= UICamera.mainCamera.transform;
		}
		else
		{
			MonoBehaviour.Destroy(m_objLightImage.gameObject);
		}
	
		// On CAPTURING and INITIATE pages the pointer is tilted 50 degrees around Z.
		if(page == SNAP_TUTO_PAGE.CAPTURING || page == SNAP_TUTO_PAGE.INITIATE)
		{
			_clickImage.transform.localRotation	= Quaternion.Euler(CUtil.GetVector3(0,0,50));
		}
		
		_cMask					= mask;
		_page					= page;
		_finishCallBack			= finishCallBack;
		_expression				= expression;

		_widget					= this.gameObject.GetComponentInChildren<UIWidget>();
		_content				= this.gameObject.GetComponentInChildren<UILabel>();

		// The label key is the prefix plus the enum name, e.g. page CAPTURING gives
		// "ID_SnapShot_Tuto_CAPTURING"; TARGET_ONLY pages skip this step.
		if(expression != SNAP_TUTO_EXPRESSION.TARGET_ONLY)
		{
			StringBuilder	sb	= CUtil.GetStringBuilder();
			sb.Append("ID_SnapShot_Tuto_").Append(_page.ToString());
			CLocalizeManager.LocalizeLabel(_content, sb.ToString());
		}

		// The page waits inactive; activating it later runs OnEnable, which starts the follow
		// coroutines.
		this.gameObject.SetActive(false);
		CTweenDeviceOrientation[] clickImages = this.GetComponentsInChildren<CTweenDeviceOrientation>();
		foreach(CTweenDeviceOrientation image in clickImages)
			image.RotationUpdate();
	}
	


	void HideBackground()
	{
		m_objBackground.SetActive(false);
	}
	
	

	/// <summary>
	/// Unity stops a component's coroutines when its object is deactivated, so each activation
	/// starts fresh ones.
	/// </summary>
	void OnEnable()
	{
		StartCoroutine(CorMoveClickImageToTarget());
		StartCoroutine(CorMoveMaskToTarget());
		CTweenDeviceOrientation[] clickImages = this.GetComponentsInChildren<CTweenDeviceOrientation>();
		foreach(CTweenDeviceOrientation image in clickImages)
			image.RotationUpdate();
	}




	IEnumerator CorMoveMaskToTarget()
	{
		// Runs until the target or the mask is null or destroyed, moving the mask once per frame.
		while(null != _target && null != _cMask)
		{
			 _cMask.transform.position	= _target.transform.position;
			yield return null;
		}
	}




	IEnumerator CorMoveClickImageToTarget()
	{
		while(null != _target && null != _clickImage)
		{
			_clickImage.transform.position	= _target.transform.position;
			
			yield return null;
		}
	}






	/// <summary>
	/// For a page with no target, passing null through the setter switches the expression to
	/// NO_TARGET.
	/// </summary>
	public void PlayPage()
	{
		if(_expression == SNAP_TUTO_EXPRESSION.TARGET_ONLY)
		{
			HideBackground();
		}

		if(null == Target)
		{
			Target	= null;
		}
	}





	public void OnClickTalkBox()
	{
		if(SNAP_TUTO_EXPRESSION.ONLY_TALK	== _expression)
		{
			PageComplete(_page);
		}
	}




	public void OnClickTarget(SNAP_TUTO_PAGE page)
	{
		if(SNAP_TUTO_EXPRESSION.CLICK_SOME_BUTTON == _expression || SNAP_TUTO_EXPRESSION.TARGET_ONLY == _expression)
		{
			PageComplete(page);
		}
	}




	/// <summary>
	/// Calls the callback with no null check, so Init must have run first.
	/// </summary>
	public void PageComplete(SNAP_TUTO_PAGE page)
	{
		_finishCallBack(page);
	}






	/// <summary>
	/// The light image lives under the UI camera after Init, so destroying the page alone does not
	/// remove it.
	/// </summary>
	public void DestroyPage()
	{
		if(null != m_objLightImage)
			MonoBehaviour.Destroy(m_objLightImage.gameObject);
	}
}
