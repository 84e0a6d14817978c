/*
 * Runs the end-of-game flow. StartGameEnd picks one of three paths: the continue purchase popup,
 * the retry path when the main scene's fail index is 3, or the normal path. The normal path
 * (Check_AfterGame) records the result, starts the upload, waits for the clear animation, then
 * hands off to Check_GameAfter for the result popup. The retry path does the same recording and
 * upload without waiting, then calls Check_GameRetryAfter to reopen the stage-ready popup.
 * m_corAfterGame holds the running wait coroutine so Check_GameAfter can stop it.
 */
using UnityEngine;
using System.Collections;

public class CEndGamePopup : SingletonNotCreate<CEndGamePopup>
{
	public bool m_bStopLoadingTimer;
	
	private Coroutine m_corAfterGame;
	
	public CEndGamePopup(){}
	
	public void StartGameEnd( bool isContinue, bool isCountBoom )
	{
		if ( isContinue )
		{
			if ( Check_Continue() )
			{
				// When a continue is allowed, isCountBoom true does nothing here, and false opens
				// the block continue purchase popup.
				if ( isCountBoom )
				{
					
				}
				else
				{
					SingletonNotCreate< CMainSceneManager >.Instance.Show_BuyItemPopupRoot1( Map_Define.emBuyItemPopupType.emBuyItemPopupType_Continue, Map_Define.emBuyItemType.emBuyItemType_Block );
				}
			}
			else
			{
				m_corAfterGame = StartCoroutine( Check_AfterGame( false ) );
			}
		}
		else
		{
			if ( SingletonNotCreate< CMainSceneManager >.Instance.m_nTempResultFailIndex == 3 )
			{
				// The retry coroutine is not stored in m_corAfterGame, but it does all its work
				// before its first yield.
				StartCoroutine( Check_AfterGameRetry() );
			}
			else
			{
				m_corAfterGame = StartCoroutine( Check_AfterGame( false ) );
			}
		}
	}
	
	private bool Check_Continue()
	{
		return true;
	}
	
	public void Check_GameAfter()
	{
		// Stops the wait loop before the result popup starts, so it does not run a second end
		// sequence; the result upload keeps running.
		if ( m_corAfterGame != null )
		{
			StopCoroutine( m_corAfterGame );
			m_corAfterGame = null;
		}
		StartCoroutine( SingletonNotCreate< CMainSceneManager >.Instance.Show_ResultPopup() );
	}
	
	public IEnumerator Check_AfterGame( bool isFromContinueGamePopup )
	{
		// True skips result recording and only starts the continue-close coroutine on
		// CGameManager.
		if ( isFromContinueGamePopup )
		{
			StartCoroutine( SingletonNotCreate< CGameManager >.Instance.CorContinueClose() );
			
			yield break;
		}
		
		Singleton< CDataManager >.Instance.Set_GameResult();
		StartCoroutine( CorShowLoadingTimer() );
		SingletonNotCreate< CTBotManager >.Instance.CombineLogActionAndFish();
		StartCoroutine( Singleton< CDataManager >.Instance.SendKakaoGameDataToServer( false, true ) );
		
		float currentTime = 0f;
		// Each pass adds 0.1, so the wait ends after roughly 100 polls (about 10 s), even if the
		// clear animation flag stays set.
		float maxTime = 10f;
		while (SingletonNotCreate<SAniManager>.Instance.isPlayingInCorGameClear )
		{
			currentTime += 0.1f;
			if ( currentTime > maxTime) break;
			
			yield return new WaitForSeconds(0.1f);
		}
		
		yield return new WaitForSeconds(0.3f);
		
		CGameSoundManager.instance.PlayBGM( CGameSoundManager.BGM.NoBGM );
		// From StartGameEnd, m_corAfterGame refers to this coroutine, so Check_GameAfter stops it
		// here; the popup is still started because Check_GameAfter goes on after the stop.
		SingletonNotCreate< CEndGamePopup >.Instance.Check_GameAfter();
	}
	
	private IEnumerator CorShowLoadingTimer()
	{
		yield return 0;
	}
	
	public IEnumerator Check_AfterGameRetry()
	{
		Singleton< CDataManager >.Instance.Set_GameResult();
		SingletonNotCreate< CTBotManager >.Instance.CombineLogActionAndFish();
		StartCoroutine( Singleton< CDataManager >.Instance.SendKakaoGameDataToServer( false, true ) );
		
		CGameSoundManager.instance.PlayBGM( CGameSoundManager.BGM.NoBGM );
		SingletonNotCreate< CEndGamePopup >.Instance.Check_GameRetryAfter();
		
		yield return 0;
	}
	
	public void Check_GameRetryAfter()
	{
		bool bGoHome = false;
		// bGoHome is set in both inner branches, so nothing is reset unless isBeforGameScene is
		// true. A stage-clean value of 1 also saves the stage map file first.
		if ( Singleton<MyGameInfo>.Instance.isBeforGameScene )
		{
			if ( SingletonNotCreate<CFileManger>.Instance.mcd_gameResultnew.iStage_clean == 1 )
			{
				SingletonNotCreate<CFileManger>.Instance.SaveStageMapInfoFile();   
				bGoHome = true;
			}
			else
			{
				bGoHome = true;
			}
		}
		
		if ( bGoHome )
		{
			Singleton<MyInfo>.Instance.iResult_Index = 0;
			SingletonNotCreate< CMainSceneManager >.Instance.m_bShowMapEffect = false;
			SingletonNotCreate< CMainSceneManager >.Instance.m_nPrevStageCurrent = CFileManger.mcd_userInfo.iStage_current;
			// Clearing the fail index means a later StartGameEnd without continue takes the normal
			// path unless the index is set to 3 again.
			SingletonNotCreate< CMainSceneManager >.Instance.m_nTempResultFailIndex = 0;
			int nReturnStage = CFileManger.mcd_userInfo.iStage_current;
			SingletonNotCreate< CMainSceneManager >.Instance.ShowPopupStageReady_Cor( nReturnStage, true, false );
		}
	}
}
