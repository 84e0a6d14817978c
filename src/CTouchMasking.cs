/*
 * Blocks touches everywhere except a rectangular hole. Four 2000x2000 box colliders on this object
 * are placed along the left, right, top and bottom edges of a target collider. Awake adds four
 * colliders if there are none, maps them to directions in component order and deactivates the
 * object. SetMask moves the object onto the target and surrounds the target's bounds with the four
 * colliders.
 */
using UnityEngine;
using System.Collections.Generic;



// 터치차단 콜라이더
public class CTouchMasking : MonoBehaviour
{
	enum DIRECTION
	{
		LEFT = 0,
		RIGHT,
		UP,
		DOWN,
		TYPE_MAX,
	}

	Dictionary<DIRECTION, BoxCollider> _dicColliders;

	/// <summary>
	/// The half value must stay half of the size, so that each collider's inner edge lands on the
	/// hole's border.
	/// </summary>
	float	_fMaskSize			= 2000f;
	float	_fMaskSizeHalf		= 1000f;



	public void Awake()
	{
		var cols	= this.GetComponents<BoxCollider>();
		if(null == cols || 0 == cols.Length)
		{
			for(int i = 0; i < (int)DIRECTION.TYPE_MAX; ++i)
				this.gameObject.AddComponent<BoxCollider>();

			cols	= this.GetComponents<BoxCollider>();
		}

		_dicColliders	= new Dictionary<DIRECTION, BoxCollider>((int)DIRECTION.TYPE_MAX);
		// Colliders that already exist are mapped to directions in the order GetComponents returns
		// them.
		for(int i = 0; i < cols.Length; ++i)
		{
			cols[i].size	= CUtil.GetVector3(_fMaskSize, _fMaskSize, 0f);
			_dicColliders.Add( (DIRECTION)i, cols[i] );
		}

		this.gameObject.SetActive(false);
	}



	/// <summary>
	/// Example: a 200x100 collider centered at (0, 0) places LEFT at x -1100, covering -2100 to
	/// -100, RIGHT at x 1100, UP at y 1050 and DOWN at y -1050.
	/// </summary>
	public void SetMask(BoxCollider col)
	{
		this.transform.position	= col.gameObject.transform.position;

		float left	= col.size.x * 0.5f;
		float right	= col.size.x * 0.5f;
		float up	= col.size.y * 0.5f;
		float down	= col.size.y * 0.5f;

		SetMaskPosition(-left + col.center.x, right + col.center.x,
					    up + col.center.y, -down + col.center.y);
	}

	void SetMaskPosition(float left, float right, float up, float down)
	{
		_dicColliders[ DIRECTION.LEFT ].center	= CUtil.GetVector2(left - _fMaskSizeHalf, 0f);
		_dicColliders[ DIRECTION.RIGHT ].center	= CUtil.GetVector2(right + _fMaskSizeHalf, 0f);
		// The top and bottom colliders are centered at x 0 and are 2000 wide, so they also cover
		// the corners.
		_dicColliders[ DIRECTION.UP ].center	= CUtil.GetVector2(0f, up + _fMaskSizeHalf);
		_dicColliders[ DIRECTION.DOWN ].center	= CUtil.GetVector2(0f, down - _fMaskSizeHalf);		
	}
}
