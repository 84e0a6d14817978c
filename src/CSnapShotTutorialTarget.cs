/*
 * Ties a scene object to a tutorial page. Init stores the page and expression, connects a child
 * UIButton's click to Complete, keeps that button's BoxCollider for touch masking, and registers
 * the target with the scene manager. Complete raises CompleteEvent only for the SHARE_IN_TOP_RIGHT
 * page.
 */
using UnityEngine;

public class CSnapShotTutorialTarget : MonoBehaviour
{

	SNAP_TUTO_PAGE			_page;
	public SNAP_TUTO_PAGE	Page		{get{return _page;}}

	SNAP_TUTO_EXPRESSION	_expression;
	public SNAP_TUTO_EXPRESSION Expression	{get{return _expression;}}

	public	CSnapShotTutorial.PageComplete	CompleteEvent;

	BoxCollider	_touchArea;
	public BoxCollider TouchArea {
		get { return _touchArea; }
	}

	public void Init(SNAP_TUTO_PAGE page, SNAP_TUTO_EXPRESSION expression)
	{
		_page		= page;
		_expression	= expression;
		_touchArea = null;

		if(SNAP_TUTO_EXPRESSION.NO_TARGET	!= Expression)
		{
			// The object is switched on for a moment so GetComponentInChildren can find the
			// button, which it skips on inactive objects, and then it is returned to its earlier
			// state.
			bool	bActive	= this.gameObject.activeSelf;
			if(false == bActive)
				this.gameObject.SetActive(true);

			UIButton	btn = this.gameObject.GetComponentInChildren<UIButton>();
			if(null != btn)
			{
				EventDelegate	func	= new EventDelegate(this.Complete);
				btn.onClick.Add(func);

				// get box collider for touch lock masking
				BoxCollider box = (BoxCollider)btn.GetComponent<Collider>();
				if (box != null)
					_touchArea = box;
			}

			this.gameObject.SetActive(bActive);
		}

		// Registration happens for every expression, including NO_TARGET.
		CSnapShotSceneManager.Instance.EnlistTutorialTarget(this);
	}




	/// <summary>
	/// Clicks on any page other than SHARE_IN_TOP_RIGHT are ignored.
	/// </summary>
	public void Complete()
	{
		if(Page == SNAP_TUTO_PAGE.SHARE_IN_TOP_RIGHT)
		{
			if(null != CompleteEvent)
				 CompleteEvent(_page);
		}
	}	
}
