using UnityEngine;

/// <summary>
/// SDK 테스트 화면의 IMGUI 도우미: buttons, boxes and labels sized to the screen, for the SDK
/// test controllers' OnGUI. Update is called at the start of each OnGUI pass and sizes the
/// controls for the current screen.
/// </summary>
public class UIManager
{
	private static UIManager _instance;
	public static UIManager Instance
	{
		get
		{
			if (_instance == null)
				_instance = new UIManager();
			return _instance;
		}
	}

	private float m_fButtonHeight = 60f;

	public void Update()
	{
		// 화면 높이의 1/12, 최소 40.
		m_fButtonHeight = Mathf.Max(40f, Screen.height / 12f);
	}

	public bool AutoButton(string strText)
	{
		return GUILayout.Button(strText, GUILayout.Height(m_fButtonHeight));
	}

	public void AutoBox(string strText)
	{
		GUILayout.Box(strText, GUILayout.Height(m_fButtonHeight));
	}

	public void AutoLabel(string strText)
	{
		GUILayout.Label(strText);
	}
}
