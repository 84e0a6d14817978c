using UnityEngine;

/// <summary>
/// 씬에 놓여 있는 매니저의 베이스. Instance 는 씬에서 찾기만 하고 만들지 않으므로,
/// 그 오브젝트가 없으면 null 이다.
/// </summary>
public class SingletonNotCreate<T> : MonoBehaviour where T : MonoBehaviour
{
	private static T m_Instance = null;

	public static T Instance
	{
		get
		{
			// 파괴된 인스턴스도 null 로 보고 다시 찾는다.
			if (m_Instance == null)
				m_Instance = FindObjectOfType(typeof(T)) as T;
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
	/// 인스턴스 참조를 지운다. 다음 Instance 호출 때 씬에서 다시 찾는다.
	/// </summary>
	protected void nullInstance()
	{
		m_Instance = null;
	}
}
