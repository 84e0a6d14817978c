// Stand-in for the publisher SDK (NM*): NMResult, the outcome every NM* call reports back, called members only.
using System;

/// <summary>
/// Code 0 is success. Failure codes are grouped by kind in the upper 16 bits (general 0x1,
/// cancel 0x2, channel token/permission 0x3, channel connection 0x5), the same numbers the login
/// classes keep as their own constants (CLoginKaKao: 65538, 131073, 327681 ...), so one code
/// means the same thing to all three login paths.
/// </summary>
public class NMResult
{
	public enum NMResultCode
	{
		SUCCESS = 0,
		GENERAL_ERROR = 0x10002,
		LOGIN_CANCEL = 0x20001,
		INVALID_TOKEN = 0x30001,
		SERVICE_NO_PUBLISH_PERMISSION = 0x30002,
		SERVICE_NO_PUBLISH_ACTION_PERMISSION = 0x30003,
		CUSTOM_SELECT_UNCONNECTED_CHANNEL = 0x50001,
		CUSTOM_SELECT_LOAD_CHANNEL_CONNECTION = 0x50002,
		CUSTOM_SELECT_CREATE_CHANNEL_CONNECTION = 0x50003,
	}

	public const int NMRESULT_CODE_FAIL_BLOCK_USER = 0x10004;
	public const int NMRESULT_CODE_USER_CANCEL = (int)NMResultCode.LOGIN_CANCEL;
	public const int NMRESULT_CODE_FAIL_INVALID_FACEBOOK_ACCESSTOKEN = (int)NMResultCode.INVALID_TOKEN;
	public const int NMRESULT_CODE_FAIL_FACEBOOK_NULL_ACCESSTOKEN = 0x30004;
	public const int NMRESULT_CODE_FAIL_FACEBOOK_ID_NULL = 0x30005;
	public const int NMRESULT_CODE_NEED_SELECT_CHANNEL_CONNECTION = (int)NMResultCode.CUSTOM_SELECT_UNCONNECTED_CHANNEL;
	public const int NMRESULT_CODE_NEED_UPDATE_CHANNEL_CONNECTION = (int)NMResultCode.CUSTOM_SELECT_LOAD_CHANNEL_CONNECTION;

	int m_nCode;
	string m_strMessage;

	internal NMResult(int nCode, string strMessage)
	{
		m_nCode = nCode;
		m_strMessage = strMessage;
	}

	public int Code
	{
		get { return m_nCode; }
	}

	public bool IsSuccess()
	{
		return m_nCode == 0;
	}

	public override string ToString()
	{
		return string.Format("NMResult[Code={0}, Message={1}]", m_nCode, m_strMessage);
	}

	internal static NMResult Success()
	{
		return new NMResult(0, "Success");
	}
}
