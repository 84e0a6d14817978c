using UnityEngine;

/// <summary>
/// 새 블럭 뒤에 깔리는 바탕 조각. 2x2 묶음에서 몇 번째 자리인지 기억한다.
/// </summary>
public class CMybg : MonoBehaviour
{
	public emBgShellPosition Grid_index = emBgShellPosition.emBgShellPosition_1;
}
