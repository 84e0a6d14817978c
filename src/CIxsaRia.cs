using UnityEngine;

/// <summary>
/// 우편 팝업이 기다리는 싱글톤. gCAda is the mail popup's data root, set when the popup's data
/// is ready; the popup does nothing until it is.
/// </summary>
public class CIxsaRia : SingletonNotCreate<CIxsaRia>
{
	public GameObject gCAda;
}
