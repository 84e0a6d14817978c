// Stand-in for the Facebook SDK for Unity (legacy FB.API): FBResult, the answer of a Facebook request, called members only.
using System;

/// <summary>
/// Error is null when the request succeeded.
/// </summary>
public class FBResult
{
	public string Error { get; private set; }
}
