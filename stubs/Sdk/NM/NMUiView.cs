// Stand-in for the publisher SDK (NM*): NMUiView, the publisher's web views (notices, promotions, coupons, review, customer support), called members only.
using System;
using UnityEngine;

/// <summary>
/// There is no web view here: each view reports OPENED and then, on a later frame, CLOSED, as a
/// view the player closes without doing anything. REWARDED never comes (only a test's own call may
/// set RewardNext, for the next view: OPENED, REWARDED, CLOSED, as a coupon entered in it).
/// </summary>
public static class NMUiView
{
	public static bool RewardNext;

	public delegate void ViewDelegate(NMUiViewState viewState);

	public static void ShowNoticeView(int nLocation, ViewDelegate onView)
	{
		Show("NoticeView " + nLocation, onView);
	}

	public static void ShowPromotionView(int nLocation, bool bForce, ViewDelegate onView)
	{
		Show("PromotionView " + nLocation, onView);
	}

	public static void ShowCouponView(ViewDelegate onView)
	{
		Show("CouponView", onView);
	}

	public static void ShowGameReviewView(ViewDelegate onView)
	{
		Show("GameReviewView", onView);
	}

	public static void ShowCustomerSupportView(NMCustomerSupportPage page, ViewDelegate onView)
	{
		Show("CustomerSupportView " + page, onView);
	}

	static void Show(string strView, ViewDelegate onView)
	{
		Debug.Log("[NMUiView] " + strView);
		if (onView == null)
			return;

		SdkCallbackRunner.Post(delegate
		{
			onView(NMUiViewState.OPENED);
			if (RewardNext)
			{
				RewardNext = false;
				onView(NMUiViewState.REWARDED);
			}
			SdkCallbackRunner.Post(delegate { onView(NMUiViewState.CLOSED); });
		});
	}
}
