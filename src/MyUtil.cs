using System;
using UnityEngine;

/// <summary>
/// 공용 도우미: 카메라 좌표 변환, 유닉스 시간, 버튼 색, 아이템 이름.
/// The main camera is the game board camera (Camera.main); the UI camera is CGameManager.uiCam.
/// </summary>
public class MyUtil : Singleton<MyUtil>
{
	private static readonly DateTime UnixEpoch = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);

	#region 카메라 좌표

	private Camera MainCam
	{
		get { return Camera.main; }
	}

	private Camera UICam
	{
		get
		{
			CGameManager gm = SingletonNotCreate<CGameManager>.Instance;
			if (gm != null && gm.uiCam != null)
				return gm.uiCam;
			return Camera.main;
		}
	}

	/// <summary>
	/// 메인 카메라의 월드 좌표 -> 같은 화면 위치의 UI 카메라 월드 좌표.
	/// </summary>
	public Vector3 GetPosMainCamToUICam(Vector3 pos)
	{
		return GetPosSameScreenPoint(pos, MainCam, UICam);
	}

	/// <summary>
	/// UI 카메라의 월드 좌표 -> 같은 화면 위치의 메인 카메라 월드 좌표.
	/// </summary>
	public Vector3 GetPosUICamToMainCam(Vector3 pos)
	{
		return GetPosSameScreenPoint(pos, UICam, MainCam);
	}

	// from 카메라의 월드 좌표가 화면에서 놓인 자리의 to 카메라 월드 좌표 (z 는 그대로).
	private Vector3 GetPosSameScreenPoint(Vector3 pos, Camera from, Camera to)
	{
		if (from == null || to == null)
			return pos;

		Vector3 result = to.ScreenToWorldPoint(from.WorldToScreenPoint(pos));
		result.z = pos.z;
		return result;
	}

	public Vector3 GetPosMainCamScreenPointToWorldPoint(Vector3 screenPos)
	{
		Camera main = MainCam;
		return main != null ? main.ScreenToWorldPoint(screenPos) : screenPos;
	}

	public Vector3 GetPosMainCamWoldPointToScreenPoint(Vector3 worldPos)
	{
		Camera main = MainCam;
		return main != null ? main.WorldToScreenPoint(worldPos) : worldPos;
	}

	#endregion

	#region 시간

	public double ConvertToUnixTimestampSeconds(DateTime date)
	{
		return Math.Floor((date.ToUniversalTime() - UnixEpoch).TotalSeconds);
	}

	public double ConvertToUnixTimestampMilliseconds(DateTime date)
	{
		return Math.Floor((date.ToUniversalTime() - UnixEpoch).TotalMilliseconds);
	}

	/// <summary>
	/// 초 -> "HH:MM:SS"; with tick false the colons blink off as spaces ("HH MM SS").
	/// </summary>
	public static string GetTimeHourMinSec(float fTime, bool tick)
	{
		if (fTime < 0)
			fTime = 0;
		long nTotal = (long)fTime;
		long nHour = nTotal / 3600;
		long nMin = (nTotal % 3600) / 60;
		long nSec = nTotal % 60;
		string strSep = tick ? ":" : " ";
		return nHour.ToString("00") + strSep + nMin.ToString("00") + strSep + nSec.ToString("00");
	}

	#endregion

	/// <summary>
	/// 한 판의 플레이 키: user number, time and a random GUID, so every play gets its own key.
	/// </summary>
	public string GetGUID(string strUserNo)
	{
		return strUserNo + "_" + (long)ConvertToUnixTimestampMilliseconds(DateTime.UtcNow) + "_" + Guid.NewGuid().ToString("N");
	}

	/// <summary>
	/// 버튼 배경과 글자 색을 바꾼다: sprite "btn_&lt;color&gt;" and the matching label colors.
	/// </summary>
	public void Set_ButtonColor(emButtonColor color, PackerSpriteChanger button, UGUI_CustomText label)
	{
		if (button != null)
			button.SetSprite("btn_" + color.ToString().ToLowerInvariant());

		if (label != null)
		{
			if (color == emButtonColor.GRAY)
			{
				label.mOriginColor = new Color32(239, 232, 216, 255);
				label.mOutlineColor = Map_Define.COLOR_BTN_LABEL_DISABLE_OUTLINE;
			}
			else
			{
				label.mOriginColor = new Color32(255, 255, 255, 255);
				label.mOutlineColor = Map_Define.COLOR_BTN_LABEL_ENABLE_OUTLINE;
			}
		}
	}

	/// <summary>
	/// 메일 아이템 종류의 표시 이름 (localized text "ID_MailItem_&lt;type&gt;").
	/// </summary>
	public static string GetItemName(int nItemType)
	{
		return CLocalizeManager.GetLocalizeText("ID_MailItem_" + ((emMailItemType)nItemType).ToString());
	}

	/// <summary>
	/// 내려받기에 실패한 이미지: no texture, or the 8x8 placeholder Unity gives for data that is not
	/// an image.
	/// </summary>
	public static bool isErrorImage(Texture2D img)
	{
		if (img == null)
			return true;
		return img.width == 8 && img.height == 8;
	}
}
