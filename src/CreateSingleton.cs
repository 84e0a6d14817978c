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

		// 싱글톤이 준비되면 로그인을 시작한다 (CDN 결과는 CorStartLogin 이 CheckBreak 로 기다린다).
		SingletonNotCreate<CLoginGlobal>.Instance.StartLogin();
	}
}
