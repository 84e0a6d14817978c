using System.Collections;
using UnityEngine;

/// <summary>
/// 씬이 바뀌어도 남는 코루틴 실행기: coroutines of objects that are deactivated or destroyed
/// before the coroutine ends are run here.
/// </summary>
public class StaticCoroutine : SingletonNotCreate<StaticCoroutine>
{
	protected override void Awake()
	{
		base.Awake();
		DontDestroyOnLoad(gameObject);
	}

	public Coroutine DoCoroutine(IEnumerator routine)
	{
		return StartCoroutine(routine);
	}
}
