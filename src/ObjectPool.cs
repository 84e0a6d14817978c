using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// 프리팹 하나의 오브젝트 풀.
/// 만들 때 poolSize 개를 미리 복제해 두고, Spawn 은 쉬고 있는 것을 꺼내 켠다(모자라면 새로 복제).
/// Destroy 는 오브젝트를 끄고 풀로 돌려 놓는다. Reset 은 나가 있는 것을 모두 돌려 놓는다.
/// 복제하거나 돌려 놓을 때마다 onPooled 를 불러 풀 자리에 세운다 (ObjectPoolsInitializers 참고).
/// </summary>
public class ObjectPool
{
	private GameObject m_objPrefab;
	private Action<GameObject> m_onPooled;
	private Stack<GameObject> m_stackIdle = new Stack<GameObject>();
	private List<GameObject> m_listActive = new List<GameObject>();

	public ObjectPool(GameObject objPrefab, int nPoolSize, Action<GameObject> onPooled)
	{
		m_objPrefab = objPrefab;
		m_onPooled = onPooled;

		for (int i = 0; i < nPoolSize; i++)
		{
			GameObject go = CreateObject();
			if (go == null)
				break;
			m_stackIdle.Push(go);
		}
	}

	/// <summary>
	/// 풀에서 하나 꺼내 위치와 회전을 주고 켠다.
	/// </summary>
	public GameObject Spawn(Vector3 vPosition, Quaternion qRotation)
	{
		GameObject go = null;
		// 씬 전환 등으로 밖에서 지워진 것은 건너뛴다.
		while (m_stackIdle.Count > 0 && go == null)
			go = m_stackIdle.Pop();

		if (go == null)
			go = CreateObject();
		if (go == null)
			return null;

		go.transform.position = vPosition;
		go.transform.rotation = qRotation;
		go.SetActive(true);
		m_listActive.Add(go);
		return go;
	}

	/// <summary>
	/// 풀로 돌려 놓는다. 이 풀의 것이 아니면 그냥 지운다.
	/// </summary>
	public void Destroy(GameObject go)
	{
		if (go == null)
			return;

		if (!m_listActive.Remove(go))
		{
			if (m_stackIdle.Contains(go))
				return;
			UnityEngine.Object.Destroy(go);
			return;
		}
		ReturnObject(go);
	}

	/// <summary>
	/// 나가 있는 오브젝트를 모두 풀로 돌려 놓는다.
	/// </summary>
	public void Reset()
	{
		List<GameObject> listActive = new List<GameObject>(m_listActive);
		m_listActive.Clear();
		for (int i = 0; i < listActive.Count; i++)
		{
			if (listActive[i] != null)
				ReturnObject(listActive[i]);
		}
	}

	private GameObject CreateObject()
	{
		if (m_objPrefab == null)
			return null;

		GameObject go = UnityEngine.Object.Instantiate(m_objPrefab) as GameObject;
		if (m_onPooled != null)
			m_onPooled(go);
		go.SetActive(false);
		return go;
	}

	private void ReturnObject(GameObject go)
	{
		go.SetActive(false);
		if (m_onPooled != null)
			m_onPooled(go);
		m_stackIdle.Push(go);
	}
}
