using UnityEngine;
using Xunit;

namespace Game.Tests
{
	// The board's layers, as the board code uses them.
	public class BoardAndMapTests
	{
		// A 9x12 board with one registered slot at (2, 3), cells 0.72 apart from the origin.
		static CSlot MakeBoard()
		{
			MyGameInfo.EndGamePlay();
			MyGameInfo.StartGamePlay();
			CGameManager game = EngineHost.CreateSceneObject("CGameManager", typeof(CGameManager)).GetComponent<CGameManager>();
			game.BlockMoveSize = 0.72f;
			EngineHost.CreateSceneObject("CStageManger", typeof(CStageManger));
			CSlotManager slots = EngineHost.CreateSceneObject("CSlotManager", typeof(CSlotManager)).GetComponent<CSlotManager>();
			System.Collections.IEnumerator start = slots.CorStart();
			while (start.MoveNext())
			{
			}
			CSlot slot = new CSlot();
			slot.m_nX = 2;
			slot.m_nY = 3;
			slots.AddSlotData(slot);
			return slot;
		}

		static CLayer MakeLayer(emBlockLayer1Kind kind, int hp)
		{
			GameObject go = new GameObject("Layer1");
			go.AddComponent<SpriteRenderer>();
			CLayer layer = go.AddComponent<CLayer>();
			layer.LayerIndex = 1;
			layer.emLayer1Kind = kind;
			layer.hp = hp;
			layer.m_sprHp = new Sprite[] { new Sprite(), new Sprite() };
			go.transform.position = new Vector3(2 * 0.72f, -3 * 0.72f, 0f);
			layer.SetXY();
			SingletonNotCreate<CStageManger>.Instance.listCLayer.Add(layer);
			return layer;
		}

		[Fact]
		public void LayerTakesOneHpAHitAndLeavesItsSlotWhenBroken()
		{
			TestHost.Fresh();
			CSlot slot = MakeBoard();
			CLayer layer = MakeLayer(emBlockLayer1Kind.emBlockLayer1Kind_Secret, 2);
			EngineHost.Step();

			// SetXY puts the layer in the cell under it.
			Assert.Equal(2, layer.m_nX);
			Assert.Equal(3, layer.m_nY);
			Assert.Same(layer, slot.m_scrLayer1);
			Assert.Same(slot, layer.m_scrSlot);
			Assert.Same(layer.m_sprHp[1], layer.mySR.sprite);

			// One hit: one hp and the picture for it; a second hit of the same match is ignored.
			layer.StartDestory(emBlockDestoryType.emBlockDestoryType_Macthed);
			layer.StartDestory(emBlockDestoryType.emBlockDestoryType_Macthed);
			Assert.Equal(1, layer.hp);
			Assert.Equal(emLayerState.emLayerState_HpDowning, layer.emState);
			Assert.Same(layer.m_sprHp[0], layer.mySR.sprite);
			Assert.True(EngineHost.RunUntil(() => layer.emState == emLayerState.emLayerState_Idle, 10));

			// The last hit breaks it: out of the slot and the stage's list, then gone.
			layer.StartDestory(emBlockDestoryType.emBlockDestoryType_Macthed);
			Assert.Equal(emLayerState.emLayerState_Destorying, layer.emState);
			Assert.True(EngineHost.RunUntil(() => layer == null, 20));
			Assert.Null(slot.m_scrLayer1);
			Assert.Empty(SingletonNotCreate<CStageManger>.Instance.listCLayer);
		}
	}
}
