using UnityEngine;

/// <summary>
/// UIReuseGrid 가 재사용하는 셀의 바탕. 셀이 다른 데이터 줄에 다시 쓰일 때마다 UpdateData 가 불린다.
/// </summary>
public class UIReuseScrollViewCell : MonoBehaviour
{
	public virtual void UpdateData( IReuseCellData CellData )
	{
	}
}
