using System.Collections.Generic;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	// The map job.
	public class PlayerTests
	{
		// The map job's start: a returning user's way to the map through the commands (a new user's map
		// goes on to stage 1 by itself), then a swipe down the screen scrolls the map up (the map camera's
		// height, in the map's pixels).
		[Fact]
		public void SwipeOnTheMapScrollsIt()
		{
			TestHost.Fresh();
			TestHost.WithServer(() =>
			{
				Program.Run(60, new List<string> { "wait MapScene" });
				EngineHost.Reset();
				Program.Run(60, new List<string> { "wait MapScene", "swipe 300 800 300 300" });
				Assert.Equal("MapScene", Application.loadedLevelName);
				Assert.True(SingletonNotCreate<CMapManager>.Instance.m_MapCamera.transform.localPosition.y > 100f);
			});
		}
	}
}
