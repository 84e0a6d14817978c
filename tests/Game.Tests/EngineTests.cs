using System.Reflection;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	// The engine stand-in as the game's own classes lean on it: the board's matching finds its
	// neighbours with Physics2D rays; uTools' tweens move with the frames.
	public class EngineTests
	{
		static int s_nNextId = 100;

		// A board block as the play prefab holds it: pivot at its top-left corner, a one-unit box
		// below and right of it, on the "play" layer.
		static CBlock MakeBlock(int x, int y, emBlockColors color, string strLayer = "play", string strTag = "block")
		{
			GameObject go = new GameObject("block" + x + "_" + y);
			BoxCollider2D box = go.AddComponent<BoxCollider2D>();
			box.size = new Vector2(1f, 1f);
			box.offset = new Vector2(0.5f, -0.5f);
			CBlock block = go.AddComponent<CBlock>();
			// Its Start dresses the block from the prefab's art, which is not here; the match only
			// reads what is set below.
			block.enabled = false;
			go.layer = LayerMask.NameToLayer(strLayer);
			go.tag = strTag;
			go.transform.position = new Vector3(x, y, 0f);
			block.m_nX = x + 3;
			block.m_nY = y + 3;
			block.BlockColor = color;
			block.m_nId = block.m_nMatchIndex = ++s_nNextId;
			return block;
		}

		static CGameManager MakeGameManager()
		{
			MyGameInfo.StartGamePlay();
			Singleton<MyGameInfo>.Instance.ToString();
			EngineHost.Step();
			CGameManager gm = EngineHost.CreateSceneObject("GameManager", typeof(CGameManager)).GetComponent<CGameManager>();
			// Its Update reads the play UI, which this test does not build; its coroutines still run.
			gm.enabled = false;
			gm.BlockMoveSize = 1f;
			typeof(CGameManager).GetMethod("initGameManager", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(gm, null);
			return gm;
		}

		[Fact]
		public void MatchGroupsTheTouchingSameColourBlocksFoundByRays()
		{
			TestHost.Fresh();
			CGameManager gm = MakeGameManager();
			emBlockColors red = emBlockColors.emBlockColors_RED;
			CBlock a = MakeBlock(0, 0, red);
			CBlock b = MakeBlock(1, 0, red);
			CBlock c = MakeBlock(1, -1, red);
			CBlock d = MakeBlock(2, -1, red);
			CBlock other = MakeBlock(0, -1, emBlockColors.emBlockColors_BLUE);
			CBlock apart = MakeBlock(3, 0, red);

			gm.StartCoroutine(gm.CorMatchBlock(a, false));
			EngineHost.Run(5);

			// a -> b (right) -> c (down) -> d (right): the group carries the seed's id.
			Assert.Equal(a.m_nId, b.m_nMatchIndex);
			Assert.Equal(a.m_nId, c.m_nMatchIndex);
			Assert.Equal(a.m_nId, d.m_nMatchIndex);
			Assert.NotEqual(a.m_nId, other.m_nMatchIndex);
			Assert.NotEqual(a.m_nId, apart.m_nMatchIndex);
		}

		// uTools' tweens apply the eased value in OnUpdate: this one keeps it.
		sealed class ValueTween : uTools.uTweener
		{
			public float m_fValue = -1f;
			protected override void OnUpdate(float _factor, bool _isFinished) { m_fValue = _factor; }
		}

		// A looping tween of one second played in reverse runs down from its end and starts again there each time it
		// passes its start: half-way down after a second and a half.
		[Fact]
		public void LoopTweenPlayedInReverseStartsAgainAtItsEnd()
		{
			TestHost.Fresh();
			ValueTween tween = uTools.uTweener.Begin<ValueTween>(new GameObject("tween"), 1f);
			tween.loopStyle = uTools.LoopStyle.Loop;
			tween.Play(uTools.PlayDirection.Reverse);
			EngineHost.Run(45);
			Assert.InRange(tween.m_fValue, 0.4f, 0.6f);
		}
	}
}
