/*
 * Builds and runs the queue of popups shown at start-up, using its own CPopupController separate
 * from CPopupManager's. StartPopup fills the queue through SortPopup and runs the first callback.
 * Each NextPopup call dequeues and runs one more, and an empty queue runs nothing. SortPopup reads
 * flags on the CMainSceneManager and CFileManger singletons to choose what to enqueue, and some
 * Add methods clear their flag after enqueuing. The queue is not cleared here, so entries left
 * from an earlier pass stay ahead of new ones.
 */
using UnityEngine;
using System;

public class CStartPopupManager
{
    // 시작 팝업 컨트롤러
    static CPopupController popupController = new CPopupController();

    //****************************************************************************************
    // 루프에서 사용함.
    //****************************************************************************************
    /// <summary>
    /// 팝업 시작하기
    /// </summary>
    public static void StartPopup()
    {
        // Sorting must come first because the controller's StartPopup returns false and runs
        // nothing when the queue is empty.
        SortPopup();

        popupController.StartPopup();
    }

    /// <summary>
    /// 다음 팝업 시작하기
    /// </summary>
    public static void NextPopup()
    {
        popupController.StartPopup();
    }
    /// <summary>
    /// 팝업 정렬하기
    /// </summary>
    public static void SortPopup()
    {
		// A missing key reads as 0, so a first launch still on stage 1 takes this branch and
		// queues no popups.
		if( CEncPlayerPreData.GetEncInt(Singleton<MyGameInfo>.Instance.mcd_playerPreKeys.strKey_FirstOneStageStart, 0) == 0 && 
            CFileManger.mcd_userInfo.iStage_max ==1)
        {
            // 팝업리스트 비워준다
            SingletonNotCreate<CMainSceneManager>.Instance.m_ListLoopPopup.Clear();
            // The string -1 is the value AddNoticePopup treats as no notice.
            SingletonNotCreate<CMainSceneManager>.Instance.m_strNoticePop = "-1";
            SingletonNotCreate<CMainSceneManager>.Instance.m_bShowUpdateReward = false;
            SingletonNotCreate<CFileManger>.Instance.m_nItemRewardType = 0;
            SingletonNotCreate<CMainSceneManager>.Instance.m_nTheHallOfFameGuest = 0;
            PlayerPrefs.SetInt("OnlyFirstTalk", 1);
        }
        else
        {
            // 루프 팝업 적재.
            if (SingletonNotCreate<CMainSceneManager>.Instance.m_ListLoopPopup.Count > 0)
            {
                for (int i = 0; i < SingletonNotCreate<CMainSceneManager>.Instance.m_ListLoopPopup.Count; ++i)
                {
                    // A -1 at index 0 stops the loop at once, so [-1, DAILY] queues nothing. Only
                    // index 0 is checked this way, and later entries that match none of the types
                    // below are skipped.
                    if (SingletonNotCreate<CMainSceneManager>.Instance.m_ListLoopPopup[0] == -1) break;
                    // Entries are enqueued in list order, which is the order they run. ACHIEVEMENT
                    // maps to an empty method and queues nothing.
                    if (SingletonNotCreate<CMainSceneManager>.Instance.m_ListLoopPopup[i] == (int)POPUP_TYPE.DAILY) AddDailyPopup();
                    else if (SingletonNotCreate<CMainSceneManager>.Instance.m_ListLoopPopup[i] == (int)POPUP_TYPE.MAIN_EVENT ) AddMainEventPopup();
                    else if (SingletonNotCreate<CMainSceneManager>.Instance.m_ListLoopPopup[i] == (int)POPUP_TYPE.ACHIEVEMENT) AddAchievementPopup();
                    else if (SingletonNotCreate<CMainSceneManager>.Instance.m_ListLoopPopup[i] == (int)POPUP_TYPE.HALL_OF_FAME) AddHellOfFramePopup();
                    else if (SingletonNotCreate<CMainSceneManager>.Instance.m_ListLoopPopup[i] == (int)POPUP_TYPE.INVITE) AddInvitePopup();
                    else if (SingletonNotCreate<CMainSceneManager>.Instance.m_ListLoopPopup[i] == (int)POPUP_TYPE.ADD_BUDDY) AddFriendPopup();
                }
            }
            // 공지사항 팝업 적재
            AddNoticePopup();
            // Update reward, monthly item and guest hall-of-fame popups queue after the loop
            // popups and the notice, in this order.
            AddUpdateRewardPopup();
            AddMonthlyEventItemPopup();
            AddTheHellOfFrameGuestPopup();
            AddFirstTalkPopup();
        }
    }


    //****************************************************************************************
    // 각 팝업 적재 호출부.
    //****************************************************************************************

    /// <summary>
    /// 메인 이벤트 팝업 적재.
    /// </summary>
    public static void AddMainEventPopup()
    {
        // The method group binds to the CMainSceneManager instance that exists at enqueue time,
        // not when the popup runs.
        popupController.EnqueuePopupCallback(SingletonNotCreate<CMainSceneManager>.Instance.Create_PopupMainEvent);
    }

    /// <summary>
    /// 일일 출석 팝업 적재.
    /// </summary>
    static void AddDailyPopup()
    {
        popupController.EnqueuePopupCallback(SingletonNotCreate<CMainSceneManager>.Instance.Create_PopupAttend);
    }

    /// <summary>
    /// 친구 추가 팝업 적재.
    /// </summary>
    static void AddFriendPopup()
    {
        // Queued only when online and logged in through Facebook. Friend-add and invite share
        // Create_PopupSocial and differ only in the bool: false here, true below.
        if (Singleton<MyInfo>.Instance.isOnline && SingletonNotCreate<CLoginWrapper>.Instance.isFBLogin)
            popupController.EnqueuePopupCallback(SingletonNotCreate<CMainSceneManager>.Instance.Create_PopupSocial, false);
    }

    /// <summary>
    /// 친구 초대 팝업 적재.
    /// </summary>
    static void AddInvitePopup()
    {
        if (Singleton<MyInfo>.Instance.isOnline && SingletonNotCreate<CLoginWrapper>.Instance.isFBLogin)
            popupController.EnqueuePopupCallback(SingletonNotCreate<CMainSceneManager>.Instance.Create_PopupSocial, true);
    }

    /// <summary>
    /// 명예의 전당 팝업 적재.
    /// </summary>
    static void AddHellOfFramePopup()
    {
        popupController.EnqueuePopupCallback(SingletonNotCreate<CMainSceneManager>.Instance.Create_PopupRanking, emListRankingType.FRIEND);
    }

    /// <summary>
    /// 명예의 전당 팝업 적재.
    /// </summary>
    static void AddTheHellOfFrameGuestPopup()
    {
        if (SingletonNotCreate<CMainSceneManager>.Instance.m_nTheHallOfFameGuest == 1)
        {
            // The flag is cleared before enqueuing, so the guest popup is queued once until the
            // flag is set to 1 again.
            SingletonNotCreate<CMainSceneManager>.Instance.m_nTheHallOfFameGuest = 0;

            popupController.EnqueuePopupCallback(SingletonNotCreate<CMainSceneManager>.Instance.Create_PopupHellOfFrame);
        }
    }

    /// <summary>
    /// 업적 팝업 적재(미사용).
    /// </summary>
    static void AddAchievementPopup()
    {
    }

    /// <summary>
    /// 턴 어게인 대화    
    /// </summary>
    public static void AddFirstTalkPopup()
    {        
        // Only sets the preference to 1; no popup is queued.
        PlayerPrefs.SetInt("OnlyFirstTalk", 1);     
    }

    /// <summary>
    /// 월월 지급 게임머니 아이템 받기
    /// </summary>
    public static void AddMonthlyEventItemPopup()
    {
        
        // Both conditions must hold, so reward type 1 with m_nPackageDay 1 is skipped.
        if (SingletonNotCreate<CFileManger>.Instance.m_nItemRewardType == 1 && SingletonNotCreate<CFileManger>.Instance.m_nPackageDay > 1)
        {
            popupController.EnqueuePopupCallback(SingletonNotCreate<CMainSceneManager>.Instance.Create_PopupEventItemReward);
        }
    }

    /// <summary>
    /// 친구초대보상 팝업 
    /// </summary>
    public static void AddInviteRewardPopup()
    {
        
        // The index is 1-based, so 0 is rejected. The flag is not reset here, so each call while
        // it is set queues another popup.
        if (SingletonNotCreate<CMainSceneManager>.Instance.m_bShowInviteReward == true && 
            SingletonNotCreate<CMainSceneManager>.Instance.m_nShowInviteRewardIndex >= 1)
        {
            popupController.EnqueuePopupCallback(SingletonNotCreate<CMainSceneManager>.Instance.Create_PopupInviteReward, SingletonNotCreate<CMainSceneManager>.Instance.m_nShowInviteRewardIndex);
        }
    }

    /// <summary>
    /// 버전업 보상 
    /// </summary>
    public static void AddUpdateRewardPopup()
    {
        if (SingletonNotCreate<CMainSceneManager>.Instance.m_bShowUpdateReward == true)
        {
            popupController.EnqueuePopupCallback(SingletonNotCreate<CMainSceneManager>.Instance.Create_PopupUpdateReward);
            // Clearing the flag after enqueuing queues the update reward once per setting of the
            // flag.
            SingletonNotCreate<CMainSceneManager>.Instance.m_bShowUpdateReward = false;
        }
    }

    /// <summary>
    /// 공지사항 적재.
    /// </summary>
    public static void AddNoticePopup()
    {
        // m_strNoticePop is not reset here, so each SortPopup pass queues the notice while it
        // differs from -1.
        if (!SingletonNotCreate<CMainSceneManager>.Instance.m_strNoticePop.Equals("-1"))
        {
            popupController.EnqueuePopupCallback(SingletonNotCreate<CMainSceneManager>.Instance.Create_PopupNotice);
        }
    }
}
