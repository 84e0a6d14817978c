using UnityEngine;

/// <summary>
/// 맵 가이드 캐릭터(동물 모양)의 터치 영역. CMapCharacterManager 가 켜고 "Sprite_" + 이름으로 바꿔 주며,
/// 누르면 이벤트 애니메이션과 이름에 맞는 목소리를 낸다.
/// </summary>
public class CTouchMapAnimalManager : MonoBehaviour
{
	void OnClick()
	{
		if (!enabled)
			return;
		if (SingletonNotCreate<CMapCharacterManager>.Instance == null)
			return;
		// 팝업이 떠 있으면 맵 캐릭터는 반응하지 않는다.
		if (SingletonNotCreate<CMainSceneManager>.Instance != null && SingletonNotCreate<CMainSceneManager>.Instance.Check_ActivePopup())
			return;

		var spineManager = SingletonNotCreate<CMapCharacterManager>.Instance.m_cAnimalManager;
		if (spineManager == null || !spineManager.enabled)
			return;
		spineManager.Show_AnimalAniAndSound(Map_Define.emSpineMapAnimalAniType.emSpineMapAnimalAniType_EVENT, gameObject.name);
	}
}
