/*
 * Groups the child objects of this transform into nine lists by a digit in each child's name, then
 * hides every group outside a requested inclusive range.
 */
using UnityEngine;
using System.Collections.Generic;

public class CMapShortcutAtlasManager : MonoBehaviour
{
	List< GameObject >[] _listShortcut = new List<GameObject>[ 9 ];

	void Awake()
	{
		for ( int i=0; i<this.transform.childCount; ++i )
		{
			// The sixth character of the child name must be a digit from 1 to 9; it becomes a
			// zero-based slot, so a child named with '3' in that position goes into list 2.
			int atlas_index = ( int.Parse((this.transform.GetChild (i).name).Substring(5,1) ) ) - 1;

			if( _listShortcut[ atlas_index ] == null )
				_listShortcut[ atlas_index ] = new List<GameObject>();
			
			_listShortcut[ atlas_index ].Add( this.transform.GetChild (i).gameObject );
		}
	}

	/// <summary>
	/// nStart and nEnd are one-based and inclusive: with nStart 2 and nEnd 3, lists 1 and 2 stay as
	/// they are and every other list is deactivated.
	/// </summary>
	public void InitShortCut( int nStart, int nEnd )
	{
		for( int i=0; i<_listShortcut.Length; ++i )
		{
			if( i >= nStart - 1 && i <= nEnd - 1 )
				continue;

			for( int j=0; j<_listShortcut[i].Count; ++j )
			{
				_listShortcut[i][j].SetActive( false );
			}
		}
	}
}
