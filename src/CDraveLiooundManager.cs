/*
 * Plays one sound effect through a lazily created manager. The first read of instance loads a
 * prefab from Resources and instantiates it, and Awake registers the new component. OnDestroy
 * clears the static, so the next read builds a fresh manager. PlayFenreto stays silent when the
 * saved BGM setting is 0.
 */
using UnityEngine;

public class CDraveLiooundManager : MonoBehaviour 
{

	public AudioSource SoundSource;
	public AudioClip SE_Fenreto;
	

	private static CDraveLiooundManager s_instance = null;
	public static CDraveLiooundManager instance
	{
		get
		{
			if (null == s_instance)
			{
				GameObject pref = (GameObject)Resources.Load("Prefabs/Common/DraveLiooundManager");
				GameObject managerObj=  Instantiate(pref,pref.transform.position,Quaternion.identity) as GameObject;
				
				managerObj.name = "DraveLiooundManager";
				s_instance = managerObj.GetComponent<CDraveLiooundManager>();
				
				pref = null;
			}
			return s_instance;
		}						
	}

	void OnDestroy()
	{
		s_instance = null;
		SoundSource = null;
		SE_Fenreto = null;
		Resources.UnloadUnusedAssets ();
	}

	void Awake()
	{
		s_instance = this;
	}

	// Use this for initialization
	void Start()
	{
		SoundSource = GetComponent<AudioSource>();
	}
	
	// Update is called once per frame
	void Update () 
	{
	}

	public void PlayFenreto()
	{
		if (Singleton<MyPlayerPrefManager>.Instance.Get_SetupBGM () == 0) 
		{
			return;
		}

		SoundSource.PlayOneShot(SE_Fenreto);
	}
}
