using UnityEngine;

/// <summary>
/// 사진 모드의 스티커 고르기 창.
/// </summary>
public class CSnapShotStickerCategory : MonoBehaviour
{
}
