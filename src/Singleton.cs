using UnityEngine;

/// <summary>
/// 씬에 하나만 있는 매니저의 베이스. Instance 를 처음 부를 때 씬에서 찾고,
/// 없으면 타입 이름의 GameObject 를 새로 만들어 컴포넌트를 붙인다.
/// 씬이 바뀔 때 남기려면 하위 클래스가 직접 DontDestroyOnLoad 를 부른다.
/// </summary>
public class Singleton<T> : MonoBehaviour where T : MonoBehaviour
{
	private static T m_Instance = null;

	public static T Instance
	{
		get
		{
			// 파괴된 인스턴스도 null 로 본다.
			if (m_Instance == null)
			{
				m_Instance = FindObjectOfType(typeof(T)) as T;
				if (m_Instance == null)
				{
					GameObject obj = new GameObject(typeof(T).ToString());
					m_Instance = obj.AddComponent<T>();
				}
			}
			return m_Instance;
		}
	}

	/// <summary>
	/// 자기 Awake 가 없는 하위 클래스는 여기서 인스턴스로 등록된다.
	/// </summary>
	protected virtual void Awake()
	{
		if (m_Instance == null)
			m_Instance = this as T;
	}

	/// <summary>
	/// 등록된 인스턴스가 파괴되면 참조를 지운다.
	/// </summary>
	protected virtual void OnDestroy()
	{
		if (m_Instance == this)
			m_Instance = null;
	}

	/// <summary>
	/// 인스턴스 참조를 지운다. 다음 Instance 호출 때 다시 찾거나 만든다.
	/// </summary>
	protected void nullInstance()
	{
		m_Instance = null;
	}
}
