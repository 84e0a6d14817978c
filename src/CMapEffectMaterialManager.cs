/*
 * Groups this object's child effects by the number before the first underscore in their names.
 * Then, for a span of episodes, it shows or hides whole groups and asks for material sets to be
 * loaded or unloaded. Awake builds the groups, so InitEpisodeEffect must run after it; that method
 * reads the camera height limit from CMapManager and the player's top stage from CFileManger. The
 * child named "1_Butterfly_Putpet_2" is held in mTempObj and shown by a delayed Set_GameObject,
 * which does nothing if mTempObj was cleared in the meantime.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class CMapEffectMaterialManager : MonoBehaviour
{
	public Material[] m_matEpisode1;
	public Material[] m_matEpisode2;
	public Material[] m_matEpisode3;
	public Material[] m_matEpisode4;

	public string[] m_strEpisode1;
	public string[] m_strEpisode2;
	public string[] m_strEpisode3;
	public string[] m_strEpisode4;
	
	/// <summary>
	/// Eleven groups, indexed by name prefix minus one, so prefixes must run from 1 to 11; a slot
	/// with no children stays null and is skipped later.
	/// </summary>
	private List<GameObject>[] _listEffect = new List<GameObject>[11];
	private bool[] _bLoadMaterial = new bool[4];
	/// <summary>
	/// Setting this to null cancels a pending delayed show, because Set_GameObject checks it before
	/// activating.
	/// </summary>
	private GameObject mTempObj;
	
	void Awake()
	{
		int i = 0;
		
		for(int j = 0; j < transform.childCount; j++)
		{
			// A child named "3_Leaf" lands in group 2. A name starting with "_" gives an empty
			// first part and is skipped, while a non-numeric prefix makes int.Parse throw.
			string[] strName = transform.GetChild(j).name.Split('_');
			
			if(string.IsNullOrEmpty(strName[0]))
			{
				continue;
			}
			
			i = int.Parse(strName[0]) - 1;
			
			if(_listEffect[i] == null)
			{
				_listEffect[i] = new List<GameObject>();
			}
			
			if( transform.GetChild(j).gameObject.name.Equals( "1_Butterfly_Putpet_2" ) )
			{
				mTempObj = transform.GetChild(j).gameObject;
				Invoke("Set_GameObject", 0.5f);
			}
			else
			{
				transform.GetChild(j).gameObject.SetActive(true);
			}

			_listEffect[i].Add(transform.GetChild(j).gameObject);
		}
	}
	
	public void Init()
	{
		
	}
	
	void OnDestroy()
	{
	}
	
	void OnEnable()
	{
		
	}
	
	void OnDisable()
	{
		
	}
	
	public void UnloadMaterial(int nIndex)
	{
	}
		
	public void LoadMaterial(int nIndex)
	{
	}
		
	IEnumerator CorLoadMaterial(int nIndex)
	{
		yield break;
	}
	
	public void InitEpisodeEffect(int nStart, int nEnd)
	{
		int nLoadNum = 0;
		
		// Episodes from nStart-1 to nEnd+1 load their set; the others unload theirs unless it
		// matches the last set loaded so far. Example with nStart 3 and nEnd 4: episodes 2 to 5
		// load sets 2 and 3. Episode 1 unloads set 1 because nLoadNum is still 0, and episode 6
		// unloads set 4.
		for(int i = 1; i <= 9; i++)
		{
			if(i >= nStart - 1 && i <= nEnd + 1)
			{
				nLoadNum = EpisodeToMatNum(i);
			
				LoadMaterial(nLoadNum);
			}
			else
			{
				if(EpisodeToMatNum(i) != nLoadNum)
				{
					UnloadMaterial(EpisodeToMatNum(i));
				}
			}
		}
		
		// Group i holds episode i+1, so groups nStart-1 to nEnd-1 form the visible span and every
		// other group is hidden.
		for(int i = 0; i < _listEffect.Length; i++)
		{
			if(i >= nStart - 1 && i <= nEnd - 1)
			{
				if(_listEffect[i] == null)
				{
					continue;
				}
				else
				{
					for(int j = 0; j < _listEffect[i].Count; j++)
					{
						// Effects lying more than 300 units below m_fMaxCameraHeight are shown and
						// the others are hidden. The exception is group 6, which keeps its first
						// three children while the player's top stage is in episode 8 or lower;
						// that lookup needs iStage_max of at least 1.
						if( _listEffect[i][j].transform.localPosition.y < SingletonNotCreate<CMapManager>.Instance.m_fMaxCameraHeight - 300f )
						{
							if( _listEffect[i][j].name.Equals( "1_Butterfly_Putpet_2" ) )
							{
								mTempObj = _listEffect[i][j];
								Invoke("Set_GameObject", 0.5f);
							}
							else
							{
								_listEffect[i][j].SetActive(true);
							}
						}
						else if( i == 6 && SingletonNotCreate<CFileManger>.Instance.listStageMapInfo[ CFileManger.mcd_userInfo.iStage_max - 1 ].iEpisode_Number <= 8 )
						{
							if( j > 2 )
							{
								if( _listEffect[i][j].name.Equals( "1_Butterfly_Putpet_2" ) )
								{
									mTempObj = null;
								}
								_listEffect[i][j].SetActive(false);
							}
							else
							{
								_listEffect[i][j].SetActive(true);
							}
						}
						else
						{
							if( _listEffect[i][j].name.Equals( "1_Butterfly_Putpet_2" ) )
							{
								mTempObj = null;
							}
							_listEffect[i][j].SetActive(false);
						}
					}
				}
			}
			else
			{
				if(_listEffect[i] == null)
				{
					continue;
				}
				else
				{
					for(int j = 0; j < _listEffect[i].Count; j++)
					{
						if( _listEffect[i][j].name.Equals( "1_Butterfly_Putpet_2" ) )
						{
							mTempObj = null;
						}
						_listEffect[i][j].SetActive(false);
					}
				}
			}
		}
	}
	
	/// <summary>
	/// Makes the same selection as InitEpisodeEffect with three differences: the delayed show waits
	/// 1 second, mTempObj is cleared whenever any object is hidden, and it yields one frame at the
	/// end.
	/// </summary>
	IEnumerator CorInitEpisodeEffect(int nStart, int nEnd)
	{
		int nLoadNum = 0;
		
		for(int i = 1; i <= 9; i++)
		{
			if(i >= nStart - 1 && i <= nEnd + 1)
			{
				nLoadNum = EpisodeToMatNum(i);
			
				LoadMaterial(nLoadNum);
			}
			else
			{
				if(EpisodeToMatNum(i) != nLoadNum)
				{
					UnloadMaterial(EpisodeToMatNum(i));
				}
			}
		}
		
		for(int i = 0; i < _listEffect.Length; i++)
		{
			if(i >= nStart - 1 && i <= nEnd - 1)
			{
				if(_listEffect[i] == null)
				{
					continue;
				}
				else
				{
					for(int j = 0; j < _listEffect[i].Count; j++)
					{
						if( _listEffect[i][j].transform.localPosition.y < SingletonNotCreate<CMapManager>.Instance.m_fMaxCameraHeight - 300f )
						{
							if( _listEffect[i][j].name.Equals( "1_Butterfly_Putpet_2" ) )
							{
								mTempObj = _listEffect[i][j];
								Invoke("Set_GameObject", 1.0f);
							}
							else
							{
								_listEffect[i][j].SetActive(true);
							}
						}
						else if( i == 6 && SingletonNotCreate<CFileManger>.Instance.listStageMapInfo[ CFileManger.mcd_userInfo.iStage_max - 1 ].iEpisode_Number <= 8 )
						{
							if( j > 2 )
							{
								mTempObj = null;
								_listEffect[i][j].SetActive(false);
							}
							else
							{
								_listEffect[i][j].SetActive(true);
							}
						}
						else
						{
							mTempObj = null;
							_listEffect[i][j].SetActive(false);
						}
					}
				}
			}
			else
			{
				if(_listEffect[i] == null)
				{
					continue;
				}
				else
				{
					mTempObj = null;
					
					for(int j = 0; j < _listEffect[i].Count; j++)
					{
						_listEffect[i][j].SetActive(false);
					}
				}
			}
		}
		
		yield return 0;
	}
	
	void Set_GameObject()
	{
		if(mTempObj != null)
		{
			mTempObj.SetActive(true);
		}
	}
	
	/// <summary>
	/// Episode 1 gives 1, 2 to 4 give 2, 5 gives 3, 6 and 7 give 4, 8 and above give 5, and 0 or
	/// below gives 0.
	/// </summary>
	private int EpisodeToMatNum(int nEpisodeNum)
	{
		if(nEpisodeNum > 0 && nEpisodeNum < 2)
		{
			return 1;
		}
		else if(nEpisodeNum >= 2 && nEpisodeNum < 5)
		{
			return 2;
		}
		else if(nEpisodeNum >= 5 && nEpisodeNum < 6)
		{
			return 3;
		}
		else if(nEpisodeNum >= 6 && nEpisodeNum < 8)
		{
			return 4;
		}
		else if(nEpisodeNum >= 8)
		{
			return 5;
		}
		
		return 0;
	}
}
