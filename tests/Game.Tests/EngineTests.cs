using System.Reflection;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	// The engine stand-in as the game's own classes lean on it: the board's matching finds its
	// neighbours with Physics2D rays, the managers are found or made through the singleton bases,
	// and a scene load keeps only what was kept with DontDestroyOnLoad.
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

		[Fact]
		public void MatchSkipsBlocksTheRaysMustNotSee()
		{
			TestHost.Fresh();
			CGameManager gm = MakeGameManager();
			emBlockColors red = emBlockColors.emBlockColors_RED;
			CBlock a = MakeBlock(0, 0, red);
			CBlock offLayer = MakeBlock(1, 0, red, "Default");
			CBlock newBlock = MakeBlock(-1, 0, red, "play", "newBlock");
			CBlock hidden = MakeBlock(0, 1, red);
			hidden.gameObject.SetActive(false);
			CBlock gone = MakeBlock(0, -1, red);
			Object.Destroy(gone.gameObject);
			EngineHost.Step();

			gm.StartCoroutine(gm.CorMatchBlock(a, false));
			EngineHost.Run(5);

			Assert.NotEqual(a.m_nId, offLayer.m_nMatchIndex);
			Assert.NotEqual(a.m_nId, newBlock.m_nMatchIndex);
			Assert.NotEqual(a.m_nId, hidden.m_nMatchIndex);
			Assert.True(gone == null);

			// Once the block below comes back on the board it is found.
			hidden.gameObject.SetActive(true);
			gm.StartCoroutine(gm.CorMatchBlock(a, false));
			EngineHost.Run(5);
			Assert.Equal(a.m_nId, hidden.m_nMatchIndex);
		}

		[Fact]
		public void SingletonMakesItsManagerButSingletonNotCreateOnlyFindsOne()
		{
			TestHost.Fresh();
			Assert.True(SingletonNotCreate<CGameManager>.Instance == null);
			Assert.Null(Object.FindObjectOfType(typeof(MyUtil)));

			MyUtil util = Singleton<MyUtil>.Instance;
			Assert.True(util != null);
			Assert.Same(util, Singleton<MyUtil>.Instance);
			Assert.Same(util, Object.FindObjectOfType(typeof(MyUtil)));

			GameObject goGm = EngineHost.CreateSceneObject("GameManager", typeof(CGameManager));
			goGm.GetComponent<CGameManager>().enabled = false;
			Assert.Same(goGm.GetComponent<CGameManager>(), SingletonNotCreate<CGameManager>.Instance);

			// A destroyed manager is not handed out; the Singleton kind makes a new one.
			Object.Destroy(goGm);
			Object.Destroy(util.gameObject);
			EngineHost.Step();
			Assert.True(SingletonNotCreate<CGameManager>.Instance == null);
			MyUtil util2 = Singleton<MyUtil>.Instance;
			Assert.True(util2 != null);
			Assert.NotSame(util, util2);
		}

		[Fact]
		public void SceneLoadKeepsOnlyTheManagersKeptWithDontDestroyOnLoad()
		{
			TestHost.Fresh();
			MyGameInfo info = Singleton<MyGameInfo>.Instance;
			MyUtil util = Singleton<MyUtil>.Instance;
			GameObject goGm = EngineHost.CreateSceneObject("GameManager", typeof(CGameManager));
			goGm.GetComponent<CGameManager>().enabled = false;
			// MyGameInfo keeps itself in its Start.
			EngineHost.Step();
			Assert.True(info.isCreated);

			Application.LoadLevel("Map");
			// The load happens at the end of the frame it was asked in.
			Assert.True(goGm != null);
			EngineHost.Step();

			Assert.Equal("Map", Application.loadedLevelName);
			Assert.True(info != null);
			Assert.Same(info, Singleton<MyGameInfo>.Instance);
			Assert.True(util == null);
			Assert.True(goGm == null);
			Assert.True(SingletonNotCreate<CGameManager>.Instance == null);
			Assert.NotSame(util, Singleton<MyUtil>.Instance);
		}
	}
}
