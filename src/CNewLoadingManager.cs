/*
 * Animates a loading screen. Update lights and then unlights dots at mFPS steps per second, and
 * Change_Scene shows one of four animal objects, picked by Check_Character from the player's stage
 * progress.
 */
using UnityEngine;

public class CNewLoadingManager : MonoBehaviour 
{
	private bool m_MoveScene = true;

	public GameObject m_ObjCharBar;

	public GameObject []m_Dot;
	public GameObject []m_Animal;
	public int mFPS = 10;
	
	private float mDelta;
	private int mIndex;
	private bool m_bOn;
	private int m_nCharIndex;

	// Use this for initialization
	void Start () 
	{
		mDelta = 0f;
		mIndex = 0;
		m_bOn = true;
	}
	
	// Update is called once per frame
	void Update () 
	{
		mDelta += RealTime.deltaTime;
		float rate = 1f / mFPS;
		
		if (rate < mDelta) 
		{
			// Subtracting the step instead of zeroing keeps leftover time, so the average pace
			// stays at mFPS. With mFPS at 10, a step happens every 0.1 seconds.
			mDelta = (rate > 0f) ? mDelta - rate : 0f;

			// Trace from mIndex 0: dots 0, 1 and 2 turn on as the index climbs to 3. The index
			// then steps back to 2, 1 and 0, turning those dots off, so only elements 0 to 2 are
			// touched.
			if (m_bOn) 
			{
				if (m_Dot[mIndex] != null)
				{
					m_Dot[mIndex].SetActive (true);
				}
				
				if (mIndex < 3)
				{
					mIndex++;
				}
				
				if (mIndex == 3)
				{
					m_bOn = false;
				}
			} 
			else 
			{
				if (mIndex > 0)
				{
					mIndex--;
				}
				
				if (mIndex == 0)
				{
					m_bOn = true;
				}
				
				if (m_Dot[mIndex] != null)
				{
					m_Dot[mIndex].SetActive (false);
				}
			}
		}
	}

	public void Change_Scene(bool misMoveScene)
	{
		m_MoveScene = misMoveScene;

		//동물 변경
		Check_Character ();
		// Exactly the selected animal among elements 0 to 3 is activated, and null slots are
		// skipped.
		for (int i=0; i < 4; i++) 
		{
			if( m_nCharIndex == i )
			{
				if( m_Animal[i] != null )
				{
					m_Animal[i].SetActive(true);
				}
			}
			else
			{
				if( m_Animal[i] != null )
				{
					m_Animal[i].SetActive(false);
				}
			}
		}

		int label = UnityEngine.Random.Range (0, 20);
	}

	private void Check_Character()
	{
		if (Application.loadedLevelName.Equals (SceneManager.strSceneNameTitleScene))
		{
			m_nCharIndex = 0;
			return;
		}

		// Stage bands pick the animal: below 46 checks entry 44, 46-75 checks entry 74, and 76-105
		// checks entry 104; a cleared entry moves to the next animal. Example: iStage_max 60 with
		// entry 74 uncleared gives 1.
		int stageNum = CFileManger.mcd_userInfo.iStage_max;
		if( SingletonNotCreate<CFileManger>.Instance.listStageMapInfo == null || SingletonNotCreate<CFileManger>.Instance.listStageMapInfo.Count == 0 )
		{
			m_nCharIndex = 0;
			return;
		}
		
		if( stageNum < 46 )
		{
			if( SingletonNotCreate<CFileManger>.Instance.listStageMapInfo[44] != null )
			{
				if( SingletonNotCreate<CFileManger>.Instance.listStageMapInfo[44].iStage_ClearCount >= 1 )
				{
					m_nCharIndex = 1;
				}
				else
				{
					m_nCharIndex = 0;
				}
			}
			else
			{
				m_nCharIndex = 0;
			}
		}
		else if( stageNum > 45 && stageNum < 76 )
		{
			if( SingletonNotCreate<CFileManger>.Instance.listStageMapInfo[74] != null )
			{
				if( SingletonNotCreate<CFileManger>.Instance.listStageMapInfo[74].iStage_ClearCount >= 1 )
				{
					m_nCharIndex = 2;
				}
				else
				{
					m_nCharIndex = 1;
				}
			}
			else
			{
				m_nCharIndex = 1;
			}
		}
		else if( stageNum > 75 && stageNum < 106 )
		{
			if( SingletonNotCreate<CFileManger>.Instance.listStageMapInfo[104] != null )
			{
				if( SingletonNotCreate<CFileManger>.Instance.listStageMapInfo[104].iStage_ClearCount >= 1 )
				{
					m_nCharIndex = 3;
				}
				else
				{
					m_nCharIndex = 2;
				}
			}
			else
			{
				m_nCharIndex = 2;
			}
		}
		else if( stageNum > 105 && stageNum < 136 )
		{
			// From stage 106 upward, every path yields 3.
			if( stageNum == 135 )
			{
				if( SingletonNotCreate<CFileManger>.Instance.listStageMapInfo[134] != null )
				{
					if( SingletonNotCreate<CFileManger>.Instance.listStageMapInfo[134].iStage_ClearCount >= 1 )
					{
						m_nCharIndex = 3;
					}
					else
					{
						m_nCharIndex = 3;
					}
				}
				else
				{
					m_nCharIndex = 3;
				}
			}
			else
			{
				m_nCharIndex = 3;
			}
		}
		else
		{
			m_nCharIndex = 3;
		}
	}
}
