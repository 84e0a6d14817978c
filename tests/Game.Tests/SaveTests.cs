/*
 * Saves an int and a string through CEncPlayerPreData and resets the engine before reading both
 * back. It then checks that the raw pref under the same key is not the plain "7".
 */
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	public class SaveTests
	{
		[Fact]
		public void EncryptedPrefsRoundTripThroughTheSaveFile()
		{
			TestHost.Fresh();
			CEncPlayerPreData.SetEncInt("nHeart", 7);
			CEncPlayerPreData.SetEncString("strNick", "abc");
			PlayerPrefs.Save();
			EngineHost.Reset();
			Assert.Equal(7, CEncPlayerPreData.GetEncInt("nHeart", 0));
			Assert.Equal("abc", CEncPlayerPreData.GetEncString("strNick", ""));
			Assert.NotEqual("7", PlayerPrefs.GetString("nHeart", "7"));
		}
	}
}
