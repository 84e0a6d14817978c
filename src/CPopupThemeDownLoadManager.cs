/*
 * Shows download progress for either a story bundle or the next theme. Init_Popup sets the labels,
 * hides the buttons while the download is unfinished and slides the board in; the slide's finish
 * callback starts corDownLoadTheme, which chooses the index on the main scene manager and runs the
 * data manager's download coroutine. LoadingProgress drives the gauge and text. m_bDownLoadFinish,
 * set by LoadingProgress (theme downloads only), Show_OkButton or DownLoadFailed, gates every
 * close path. Closing slides the board out and then asks the scene manager to destroy the popup.
 */
using UnityEngine;
using System.Collections;

public class CPopupThemeDownLoadManager : CBasePopup {

	public GameObject m_ButtonOk;
	public GameObject m_ButtonClose;
	public UGUI_CustomText m_UITextTitle;
	public UGUI_CustomText m_UITextDownloadText;
	public UGUI_CustomText m_UITextPersentText;
	public UGUI_CustomText m_UITextButton;
	public UnityEngine.UI.Image m_ImageDownloadGuage;

	bool m_bChange;
	/// <summary>
	/// While false, Click_Cancel, Close_Popup and the closing branch of Move_LargeBoard return
	/// without doing anything.
	/// </summary>
	public bool m_bDownLoadFinish;

	public override void OnInit()
	{
	}
	public override void OnRenewal()
	{
	}
	public override void Callback_ClosePopup()
	{
	}
	public override void OnScreenChange( emOrientation type )
	{		
	}

	void OnDestroy()
	{
		m_ButtonOk = null;
		m_ButtonClose = null;
		m_UITextTitle = null;
		m_UITextDownloadText = null;
		m_UITextButton = null;
		m_ImageDownloadGuage = null;
	}
	
	void Awake( )
	{
		m_ImageDownloadGuage.fillAmount = 0f;
	}
	// Use this for initialization
	void Start () 
	{
		
	}
	public void Click_Cancel()
	{
		if( m_bDownLoadFinish == false )
			return;

		CCommonSoundManager.instance.PlayOneShot(CCommonSoundManager.EFFECT_SOUND.Button_Close);	//Popup닫힘 효과음
		m_bChange = false;			
		Move_LargeBoard( true );
	}

	// Set the Download Result as a Failure.
	public void DownLoadFailed()	// If the underlying download failed, in case the occurrence of such a mistake,
	{
		// The flag is set first because Move_LargeBoard(true) returns early while it is still
		// false.
		m_bDownLoadFinish = true;
		CCommonSoundManager.instance.PlayOneShot(CCommonSoundManager.EFFECT_SOUND.Button_Close);	//Popup닫힘 효과음
		m_bChange = false;
		Move_LargeBoard( true );
	}

	public void Close_Popup()
	{
		if( m_bDownLoadFinish == false )
			return;
		m_bChange = false;	
		Move_LargeBoard( true );
	}
	
	void Destroy_Popup()
	{
		SingletonNotCreate<CMainSceneManager>.Instance.Destroy_PopupThemeDownLoad();
	}
	
	//isClose가 true면 닫는 애니매이션 
	//false면 여는 애니매이션
	public void Move_LargeBoard(bool isClose)
	{
		if( isClose == false )	// 화면 열기.
		{
			transform.localPosition = Vector3.zero;

			TweenPosition tp = null;
			// An existing TweenPosition is reused or one is added, so repeated opens do not stack
			// components.
			if( _objMainBoard.GetComponent<TweenPosition>() == null )	
			{
				tp = _objMainBoard.AddComponent<TweenPosition>();					
			}
			else
			{	
				tp = _objMainBoard.GetComponent<TweenPosition>();
			}
			
			tp.ResetToBeginning();

			// The curve reaches 1.05 at 0.7 of the 0.5 s, which puts the board at y = 2000 -
			// 2000*1.05 = -100, just past rest, before it settles at 0.
			tp.from = new Vector3(0f, 2000f, 0f);
			tp.to = new Vector3(0f, 0f, 0f);
			tp.duration = 0.5f;
			tp.ignoreTimeScale = false;
			tp.animationCurve = 
			new AnimationCurve(new Keyframe(0F, 0F, 0F, 0F), new Keyframe(0.7f, 1.05F, 0F, 0F),new Keyframe(1F, 1F, 0F, 0F));
			
			EventDelegate ed = new EventDelegate();
			// The download starts only after the slide-in ends, through the coroutine starter
			// named here as a string.
			ed.Set( gameObject.GetComponent<CPopupThemeDownLoadManager>(), "Start_CorDownLoadTheme");
			tp.SetOnFinished( ed );
			
			tp.Play();
		}
		else
		{
			if( m_bDownLoadFinish == false )	// Not Clickable because it did not download finished
				return;
				
			TweenPosition tp = null;
			if( _objMainBoard.GetComponent<TweenPosition>() == null )	
			{
				tp = _objMainBoard.AddComponent<TweenPosition>();					
			}
			else
			{	
				tp = _objMainBoard.GetComponent<TweenPosition>();
			}
			
			tp.ResetToBeginning();

			// The tween factor goes 1, then 1.05 at 0.3, then 0: the board starts at y 0, rises to
			// y 100 (-2000 + 2000*1.05), then drops to -2000, off the screen.
			tp.from = new Vector3(0f, -2000f, 0f);
			tp.to = new Vector3(0f, 0f, 0f);
			tp.duration = 0.5f;
			tp.ignoreTimeScale = false;
			tp.animationCurve = 
			new AnimationCurve(new Keyframe(0F, 1F, 0F, 0F), new Keyframe(0.3f, 1.05F, 0F, 0F),new Keyframe(1F, 0F, 0F, 0F));
			
			EventDelegate ed = new EventDelegate();
			ed.Set( gameObject.GetComponent<CPopupThemeDownLoadManager>(), "Destroy_Popup");
			tp.SetOnFinished( ed );
			tp.Play();

			CCommonSoundManager.instance.PlayOneShot(CCommonSoundManager.EFFECT_SOUND.PopupUp_Close );	//Popup닫힘 효과음
		}
	}

	void Start_CorDownLoadTheme()
	{
		StartCoroutine(corDownLoadTheme());
	}

	/// <summary>
	/// Lets outside code mark the download as done; only the first call acts.
	/// </summary>
	public void Show_OkButton()
	{
		if( m_bDownLoadFinish == false )
		{
			m_bDownLoadFinish = true;
			m_ButtonOk.SetActive(true);
			m_ButtonClose.SetActive(true);
		}
	}
	IEnumerator corDownLoadTheme()
	{
		// Waits 0.7 s after the slide-in has ended before choosing what to download.
		yield return new WaitForSeconds(0.7f);

		// Check the path StoryBook
		if(SingletonNotCreate<CMainSceneManager>.Instance.is_UsingStoryBook)
		{
			if(SingletonNotCreate<CMainSceneManager>.Instance.is_HumanClick)
			{
				SingletonNotCreate<CMainSceneManager>.Instance.m_nStoryIndex = SingletonNotCreate<CMainSceneManager>.Instance.storyBook_BundleIndex;
				yield return StartCoroutine(Singleton<CDataManager>.Instance.Cor_StoryDownLoad(SingletonNotCreate<CMainSceneManager>.Instance.m_nStoryIndex, false));
			}
			else
			{
				// Integer division, so a boss index of 5 gives story index 2.
				SingletonNotCreate<CMainSceneManager>.Instance.m_nStoryIndex = SingletonNotCreate<CMapManager>.Instance._nFinishBossIndex / 2;
				yield return StartCoroutine(Singleton<CDataManager>.Instance.Cor_StoryDownLoad(SingletonNotCreate<CMainSceneManager>.Instance.m_nStoryIndex, false));						
			}
		}
		else
		{
			// The shared theme index moves one step further on every run before the download
			// starts.
			SingletonNotCreate<CMainSceneManager>.Instance.m_nThemeIndex = SingletonNotCreate<CMainSceneManager>.Instance.m_nThemeIndex + 1;				
			yield return StartCoroutine(Singleton<CDataManager>.Instance.cor_ThemeDownLoad(SingletonNotCreate<CMainSceneManager>.Instance.m_nThemeIndex));	
		}

	}
	public void Init_Popup()
	{
		//처음 시작은 원래 위치에서 벗어난 곳에서부터 시작해.
		//여는 애니매이션은 튕기는 듯한 연출을 넣기 때문에
		//원래 위치보다 한 번 더 높이 올라간다(Y)
		_objMainBoard.transform.localPosition = new Vector3(0f, 2000f, 0f);
						
		if(SingletonNotCreate<CMainSceneManager>.Instance.is_UsingStoryBook)
		{
			CLocalizeManager.LocalizeLabel(m_UITextTitle, "ID_PopupStoryDownload_Title" );
			CLocalizeManager.LocalizeLabel(m_UITextButton, "ID_PopupThemeDownLoad_Confirm" );
		}
		else
		{
			CLocalizeManager.LocalizeLabel(m_UITextTitle, "ID_PopupThemeDownLoad_Theme" );
			CLocalizeManager.LocalizeLabel(m_UITextButton, "ID_PopupThemeDownLoad_Confirm" );
		}

		// 처음 팝업이 뜨기 전까진 다운로드의 완료가 이루어지지 않았기에 보이지 않는다.
		if( m_bDownLoadFinish == false )
		{
			m_ButtonOk.SetActive(false);
			m_ButtonClose.SetActive(false);
		}
		Move_LargeBoard( false );
	}
	
	public void LoadingProgress(float value, int nFocus)	//다운로드 진행 상황.
	{
		// The counter always reads "[1/1]"; nFocus does not change it.
		CLocalizeManager.LocalizeLabel(m_UITextDownloadText, "ID_PopupThemeDownLoad_DownloadText", "[" + 1 + "/1]" );
		// The cast truncates, so 0.999 shows as 99%.
		int nPercentage = (int)(value * 100f);
		CLocalizeManager.LocalizeLabel(m_UITextPersentText, "ID_PopupThemeDownLoad_PersentText", nPercentage + "%" );
		m_ImageDownloadGuage.fillAmount = value;
		
		//100이 딱 맞아떨어지지 않아서 만들어진 예외 처리.
		if(m_ImageDownloadGuage.fillAmount >= 0.999f)
		{
			if( SingletonNotCreate<CMainSceneManager>.Instance.is_UsingStoryBook == false && !m_bDownLoadFinish)
			{
				m_bDownLoadFinish = true;
				m_ButtonOk.SetActive(true);
				m_ButtonClose.SetActive(true);
			}
		}
	}
}
