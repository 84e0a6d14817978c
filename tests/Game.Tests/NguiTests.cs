using UnityEngine;
using Xunit;

namespace Game.Tests
{
	// The NGUI stand-in as the popups and effects chain on it: a tween moves its value over its
	// duration, then its onFinished delegates carry the flow on.
	public class NguiTests
	{
		[Fact]
		public void PopupOpensWithItsScaleTweenAndDestroysItselfWhenTheCloseTweenEnds()
		{
			TestHost.Fresh();
			GameObject goPopup = EngineHost.CreateSceneObject("PopupSnapShotReward", typeof(CPopupSnapShotRewardManager));
			CPopupSnapShotRewardManager popup = goPopup.GetComponent<CPopupSnapShotRewardManager>();
			GameObject board = popup.m_MainBoard;
			board.transform.localScale = new Vector3(0.6f, 0.6f, 0.6f);

			popup.Move_LargeBoard(false);
			EngineHost.Run(3);
			Assert.InRange(board.transform.localScale.x, 0.6f, 0.999f);
			EngineHost.Run(15);
			Assert.Equal(1f, board.transform.localScale.x, 3);

			popup.Move_LargeBoard(true);
			EngineHost.Run(2);
			// It stays while the board shrinks, and goes once the shrink has ended.
			Assert.True(popup != null);
			Assert.InRange(board.transform.localScale.x, 0.601f, 0.999f);
			Assert.True(EngineHost.RunUntil(() => popup == null, 10));
			Assert.True(board == null);
		}

		[Fact]
		public void PlusItemEffectMovesInTwoTweensThenLeavesItsSpineEffectAtTheTarget()
		{
			TestHost.Fresh();
			GameObject layer = new GameObject("Layer");
			GameObject spinePrefab = new GameObject("PlusFx");
			GameObject offset = new GameObject("Offset");
			offset.transform.parent = spinePrefab.transform;
			GameObject ani = new GameObject("Ani");
			ani.transform.parent = offset.transform;
			ani.AddComponent<SkeletonAnimation>();

			GameObject goEffect = new GameObject("PlusItem");
			goEffect.transform.parent = layer.transform;
			GameObject goRot = new GameObject("Icon");
			goRot.transform.parent = goEffect.transform;
			CPlusItemEffect effect = goEffect.AddComponent<CPlusItemEffect>();
			effect.m_childTweenRot = goRot.AddComponent<TweenRotation>();
			effect.m_SpineEffect = spinePrefab;

			Vector3 vFirst = new Vector3(100f, 0f, 0f);
			Vector3 vTarget = new Vector3(100f, 300f, 0f);
			effect.Initialization(vFirst, vTarget, 0.5f);
			EngineHost.Run(4);
			Assert.InRange(goEffect.transform.localPosition.x, 1f, 99f);

			// The first tween's onFinished (a method named on the effect) stops the spin.
			Assert.True(EngineHost.RunUntil(() => !effect.m_childTweenRot.enabled, 20));
			Assert.Equal(vFirst, goEffect.transform.localPosition);
			EngineHost.Run(10);
			// It rests there for its 0.5 s wait.
			Assert.Equal(vFirst, goEffect.transform.localPosition);
			Assert.False(effect.m_childTweenRot.enabled);

			// The second tween's onFinished was swapped to FinishAnimation: the effect goes and its
			// Spine effect is left where it ended.
			Assert.True(EngineHost.RunUntil(() => effect == null, 30));
			Assert.Equal(1, layer.transform.childCount);
			Transform clone = layer.transform.GetChild(0);
			Assert.Equal(vTarget, clone.localPosition);
			SkeletonAnimation skel = clone.FindChild("Offset").GetChild(0).GetComponent<SkeletonAnimation>();
			Spine.TrackEntry entry = skel.state.GetCurrent(0);
			Assert.Equal("Up", entry.Animation.Name);
			Assert.False(entry.Loop);
		}
	}
}
