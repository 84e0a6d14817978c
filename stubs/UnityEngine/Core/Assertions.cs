// Stand-in for Unity 5 (engine): namespace UnityEngine.Assertions. CFileManger.StageInfoData.cs imports it
// but calls nothing in it; Assert only gives the namespace a member.
using System;

namespace UnityEngine.Assertions
{
	public static class Assert
	{
	}
}
