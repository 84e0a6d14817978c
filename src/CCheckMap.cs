using UnityEngine;

/// <summary>
/// 맵 조각마다 하나씩 놓이는 체크 영역. 맵 카메라 판이 이 조각 높이에 들어오면 CMapManager 에 맵 조각을 바꾸라고 알린다.
/// </summary>
public class CCheckMap : MonoBehaviour
{
	private int			_nMapIndex = -1;			// 이 체크 영역이 맡은 맵 조각 번호
	private GameObject	_objCameraPanel;			// 맵 카메라 판 (이 오브젝트가 들어오면 알린다)

	public void Init(int nMapIndex, GameObject objCameraPanel)
	{
		_nMapIndex = nMapIndex;
		_objCameraPanel = objCameraPanel;
	}

	void OnTriggerEnter(Collider other)
	{
		CheckEnter(other.gameObject);
	}

	void OnTriggerEnter2D(Collider2D other)
	{
		CheckEnter(other.gameObject);
	}

	private void CheckEnter(GameObject obj)
	{
		if (_nMapIndex < 0 || _objCameraPanel == null)
			return;
		if (obj != _objCameraPanel && !obj.transform.IsChildOf(_objCameraPanel.transform))
			return;
		if (SingletonNotCreate<CMapManager>.Instance == null)
			return;
		SingletonNotCreate<CMapManager>.Instance.Change_Map(_nMapIndex, true);
	}
}
