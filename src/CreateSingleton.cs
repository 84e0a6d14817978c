using UnityEngine;

/// <summary>
/// 타이틀이 끝난 뒤 게임 전체에서 쓰는 싱글톤을 미리 만든다.
/// </summary>
public class CreateSingleton : SingletonNotCreate<CreateSingleton>
{
	public void Start_CreateSingleton()
	{
		// ToString is called only to make each singleton exist now.
		Singleton<MyGameInfo>.Instance.ToString();
		Singleton<MyInfo>.Instance.ToString();
		Singleton<CDataManager>.Instance.ToString();
		Singleton<CWWWManager>.Instance.ToString();
		Singleton<MyUtil>.Instance.ToString();
		Singleton<CEventItemManager>.Instance.ToString();
	}
}
