using UnityEngine;


/// <summary>
/// Shows the message counter on the map by handing a string to the shared label formatter.
/// </summary>
public class CMapMessageCountManager : MonoBehaviour 
{
	#region public member variable

	public UILabel m_MessageCount;

	#endregion

	#region MonoBehaviour
	// Use this for initialization
	void Start () 
	{

	}

	// Update is called once per frame
	void Update () 
	{

	}
	#endregion

	#region public member methods

	public void Change_Text(string mStr)
	{
		// Entry 304 of the label data is passed along as the format for the counter text.
		SingletonNotCreate<CMainSceneManager>.Instance.CommonTextLabel( m_MessageCount, mStr, Singleton<CLocalizeManager>.Instance.LABELDATA.dataArray[304] );
	}

	#endregion
}
