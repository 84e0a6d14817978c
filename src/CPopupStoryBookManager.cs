/*
 * Plays a sequence of story book pages in a sliding pop-up. Init_Popup collects the rows whose
 * StoryBookType is 10000 into tmplist, slides the board in from x = -1500, and starts
 * PlayStoryImage. PlayStoryImage loads the texture for CMainSceneManager's shared storyBook_Index,
 * positions text and image, and starts the page text. The arrow button toggles between two states:
 * the first press reveals all of the text, and the next press advances the shared index and
 * cross-fades to the following page. It slides the board out instead when the list ends or a row
 * of type -1 is reached. Closing clears tmplist, and once the slide-out finishes Destroy_Popup
 * unloads the texture and passes destruction back to CMainSceneManager.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class CPopupStoryBookManager : SingletonNotCreate<CPopupStoryBookManager>
{
	public bool is_Skip;

	/// <summary>
	/// Set when PlayStoryImage finds no texture; Init_Popup reads it to skip the slide-in, because
	/// the board is already closing.
	/// </summary>
	private bool rightnow_Out;

	public StoryBookData storyBookData;

	public string story_Str = string.Empty;

	/// <summary>
	/// Rows for the current session, indexed by CMainSceneManager.storyBook_Index; that index must
	/// be below Count whenever a page is shown.
	/// </summary>
	public List<StoryBookData> tmplist = new List<StoryBookData>();

	private float start_TouchPosX;

	private float end_TouchPosX;

	private Texture storyTexture;

	/// <summary>
	/// Button state for Change_Button: "Button_Skip" reveals the rest of the page, and
	/// "Button_Next" moves to the next row.
	/// </summary>
	private string _strButtonName = "Button_Skip";

	public GameObject _objMainBoard;

	public GameObject m_ObjStoryBookArrow;

	public GameObject m_ObjStoryBookImage;

	public UGUI_CustomText m_UITextStoryBook;

	/// <summary>
	/// Counts the rows added by Init_Popup. Nothing shown resets it, so repeated Init_Popup calls
	/// keep adding to the count.
	/// </summary>
	private int nAllCount;

	private void Awake()
	{
		m_UITextStoryBook.mText = string.Empty;
		SingletonNotCreate<CMainSceneManager>.Instance.AIFontSelectOfIndex(m_UITextStoryBook, 0);
	}

	private void OnDestroy()
	{
		storyTexture = null;
		_objMainBoard = null;
		m_ObjStoryBookArrow = null;
		m_ObjStoryBookImage = null;
		m_UITextStoryBook = null;
	}

	private void Start()
	{
	}

	private void Update()
	{
	}

	/// <summary>
	/// Places the text above the image for layout type 0 and below it for type 1; any other type
	/// leaves the positions unchanged. Uses whatever storyBookData holds when called, because
	/// PlayStoryImage assigns that field later.
	/// </summary>
	private void ScreenSet()
	{
		if (storyBookData.StoryBookUpDownType == 0)
		{
			m_UITextStoryBook.gameObject.transform.localPosition = new Vector3(5f, 100f, 0f);
			m_ObjStoryBookImage.transform.localPosition = new Vector3(5f, -180f, 0f);
		}
		else if (storyBookData.StoryBookUpDownType == 1)
		{
			m_UITextStoryBook.gameObject.transform.localPosition = new Vector3(5f, -220f, 0f);
			m_ObjStoryBookImage.transform.localPosition = new Vector3(5f, 180f, 0f);
		}
	}

	public IEnumerator PlayStoryImage()
	{
		m_ObjStoryBookImage.GetComponent<RawImage>().texture = null;
		int nBookIndex = SingletonNotCreate<CMainSceneManager>.Instance.storyBook_Index;
		storyTexture = Singleton<MyInfo>.Instance.GetStoryBundleTexture(nBookIndex, SingletonNotCreate<CMainSceneManager>.Instance.storyBook_BundleIndex);
		// With no texture the pop-up closes at once. Setting rightnow_Out here lets Init_Popup,
		// which is still running the synchronous part of this coroutine, skip its slide-in.
		if (storyTexture == null)
		{
			rightnow_Out = true;
			tmplist.Clear();
			Move_LargeBoard(true);
			yield break;
		}
		m_ObjStoryBookImage.SetActive(true);
		m_ObjStoryBookImage.GetComponent<RectTransform>().sizeDelta = new Vector2(storyTexture.width, storyTexture.height);
		m_UITextStoryBook.mText = string.Empty;
		// Read in the same frame as nBookIndex from the same storyBook_Index, so the texture and
		// the text come from the same row.
		storyBookData = tmplist[SingletonNotCreate<CMainSceneManager>.Instance.storyBook_Index];
		if (storyBookData.StoryBookUpDownType == 0)
		{
			m_UITextStoryBook.gameObject.transform.localPosition = new Vector3(5f, 100f, 0f);
			m_ObjStoryBookImage.transform.localPosition = new Vector3(5f, -180f, 0f);
		}
		else if (storyBookData.StoryBookUpDownType == 1)
		{
			// Row index 19 in layout 1 gets its own offsets, lowering the text to y = -310 and the
			// image to y = 150.
			if (nBookIndex == 19)
			{
				m_UITextStoryBook.gameObject.transform.localPosition = new Vector3(5f, -310f, 0f);
				m_ObjStoryBookImage.transform.localPosition = new Vector3(5f, 150f, 0f);
			}
			else
			{
				m_UITextStoryBook.gameObject.transform.localPosition = new Vector3(5f, -220f, 0f);
				m_ObjStoryBookImage.transform.localPosition = new Vector3(5f, 180f, 0f);
			}
		}
		story_Str = storyBookData.Text;
		// Starts the page text on CTextMaker; the skip branches call Show_AllText on the same
		// component to display all of it immediately.
		m_UITextStoryBook.GetComponent<CTextMaker>().Start_Text(story_Str);
		m_ObjStoryBookImage.GetComponent<RawImage>().texture = storyTexture;
		yield return null;
	}

	private void Destroy_Popup()
	{
		// Reached only through the close tween's finish callback, so the texture stays loaded
		// until the slide-out ends.
		SingletonNotCreate<CMainSceneManager>.Instance.is_UsingStoryBook = false;
		Resources.UnloadAsset(storyTexture);
		storyTexture = null;
		SingletonNotCreate<CMainSceneManager>.Instance.Destroy_PopupStoryBook();
	}

	public void ChangeButton()
	{
		// Renames both the arrow object and the state string, so Click_SkipButton and
		// Change_Button both treat the next press as Next.
		m_ObjStoryBookArrow.transform.name = "Button_Next";
		_strButtonName = "Button_Next";
	}

	public void Click_CloseButton()
	{
		CCommonSoundManager.instance.PlayOneShot(CCommonSoundManager.EFFECT_SOUND.Button_Close);
		tmplist.Clear();
		Move_LargeBoard(true);
	}

	public void Click_Button()
	{
		StartCoroutine(Change_Button());
	}

	private IEnumerator Change_Button()
	{
		// Skip only shows the full text and shortens the image fade to 0.1 seconds; the page
		// itself does not change until the next press.
		if (_strButtonName.Equals("Button_Skip"))
		{
			is_Skip = true;
			m_UITextStoryBook.GetComponent<CTextMaker>().Show_AllText();
			m_ObjStoryBookImage.GetComponent<TweenAlpha>().duration = 0.1f;
			_strButtonName = "Button_Next";
			CCommonSoundManager.instance.PlayOneShot(CCommonSoundManager.EFFECT_SOUND.CommonButton_Click);
		}
		else if (_strButtonName.Equals("Button_Next"))
		{
			// The shared index advances before the bounds check, so reaching the end leaves
			// storyBook_Index equal to tmplist.Count.
			SingletonNotCreate<CMainSceneManager>.Instance.storyBook_Index++;
			if (tmplist.Count <= SingletonNotCreate<CMainSceneManager>.Instance.storyBook_Index)
			{
				tmplist.Clear();
				CCommonSoundManager.instance.PlayOneShot(CCommonSoundManager.EFFECT_SOUND.Button_Close);
				Move_LargeBoard(true);
				yield break;
			}
			if (tmplist[SingletonNotCreate<CMainSceneManager>.Instance.storyBook_Index].StoryBookObjectType == 0)
			{
				is_Skip = false;
				// Set to Skip before the waits, so a press during the 0.4-second cross-fade goes
				// to the skip branch for the incoming page.
				_strButtonName = "Button_Skip";
				m_UITextStoryBook.mText = string.Empty;
				m_ObjStoryBookImage.GetComponent<TweenAlpha>().from = 1f;
				m_ObjStoryBookImage.GetComponent<TweenAlpha>().to = 0f;
				m_ObjStoryBookImage.GetComponent<TweenAlpha>().duration = 0.2f;
				m_ObjStoryBookImage.GetComponent<TweenAlpha>().ResetToBeginning();
				m_ObjStoryBookImage.GetComponent<TweenAlpha>().enabled = true;
				yield return new WaitForSeconds(0.2f);
				Resources.UnloadAsset(storyTexture);
				storyTexture = null;
				m_ObjStoryBookImage.GetComponent<RawImage>().texture = null;
				// PlayStoryImage runs synchronously up to its first yield, so the new texture is
				// already in place while the image is transparent; the fade-in then reveals it. A
				// page change takes 0.2 s to fade out, waits 0.2 s, then fades in over 1.5 s,
				// about 1.9 s in all.
				StartCoroutine(PlayStoryImage());
				yield return new WaitForSeconds(0.2f);
				m_ObjStoryBookImage.GetComponent<TweenAlpha>().from = 0f;
				m_ObjStoryBookImage.GetComponent<TweenAlpha>().to = 1f;
				m_ObjStoryBookImage.GetComponent<TweenAlpha>().duration = 1.5f;
				m_ObjStoryBookImage.GetComponent<TweenAlpha>().ResetToBeginning();
				m_ObjStoryBookImage.GetComponent<TweenAlpha>().enabled = true;
				_strButtonName = "Button_Skip";
				CCommonSoundManager.instance.PlayOneShot(CCommonSoundManager.EFFECT_SOUND.CommonButton_Click);
			}
			else if (tmplist[SingletonNotCreate<CMainSceneManager>.Instance.storyBook_Index].StoryBookObjectType == -1)
			{
				// Type -1 ends the book early and closes the same way as running past the last
				// row. Rows of any type other than 0 or -1 advance the index with no visible
				// change.
				tmplist.Clear();
				CCommonSoundManager.instance.PlayOneShot(CCommonSoundManager.EFFECT_SOUND.Button_Close);
				Move_LargeBoard(true);
			}
		}
		yield return null;
	}

	/// <summary>
	/// Uses the arrow object's name as the state instead of _strButtonName; moving past the last
	/// row closes the pop-up.
	/// </summary>
	public IEnumerator Click_SkipButton(GameObject mObj)
	{
		if (mObj.name.Equals("Button_Skip"))
		{
			is_Skip = true;
			m_UITextStoryBook.GetComponent<CTextMaker>().Show_AllText();
			m_ObjStoryBookImage.GetComponent<TweenAlpha>().duration = 0.1f;
			// This path tracks state only through the arrow's name, leaves _strButtonName
			// unchanged, and plays no click sound.
			m_ObjStoryBookArrow.transform.name = "Button_Next";
		}
		else if (mObj.name.Equals("Button_Next"))
		{
			SingletonNotCreate<CMainSceneManager>.Instance.storyBook_Index++;
			if (tmplist.Count <= SingletonNotCreate<CMainSceneManager>.Instance.storyBook_Index)
			{
				tmplist.Clear();
				CCommonSoundManager.instance.PlayOneShot(CCommonSoundManager.EFFECT_SOUND.Button_Close);
				Move_LargeBoard(true);
				yield break;
			}
			if (tmplist[SingletonNotCreate<CMainSceneManager>.Instance.storyBook_Index].StoryBookObjectType == 0)
			{
				is_Skip = false;
				m_ObjStoryBookArrow.transform.name = "Button_Skip";
				m_UITextStoryBook.mText = string.Empty;
				m_ObjStoryBookImage.GetComponent<TweenAlpha>().from = 1f;
				m_ObjStoryBookImage.GetComponent<TweenAlpha>().to = 0f;
				m_ObjStoryBookImage.GetComponent<TweenAlpha>().duration = 0.2f;
				m_ObjStoryBookImage.GetComponent<TweenAlpha>().ResetToBeginning();
				m_ObjStoryBookImage.GetComponent<TweenAlpha>().enabled = true;
				yield return new WaitForSeconds(0.2f);
				Resources.UnloadAsset(storyTexture);
				storyTexture = null;
				m_ObjStoryBookImage.GetComponent<RawImage>().texture = null;
				StartCoroutine(PlayStoryImage());
				yield return new WaitForSeconds(0.2f);
				m_ObjStoryBookImage.GetComponent<TweenAlpha>().from = 0f;
				m_ObjStoryBookImage.GetComponent<TweenAlpha>().to = 1f;
				m_ObjStoryBookImage.GetComponent<TweenAlpha>().duration = 1.5f;
				m_ObjStoryBookImage.GetComponent<TweenAlpha>().ResetToBeginning();
				m_ObjStoryBookImage.GetComponent<TweenAlpha>().enabled = true;
				m_ObjStoryBookArrow.transform.name = "Button_Skip";
			}
			else if (tmplist[SingletonNotCreate<CMainSceneManager>.Instance.storyBook_Index].StoryBookObjectType == -1)
			{
				CCommonSoundManager.instance.PlayOneShot(CCommonSoundManager.EFFECT_SOUND.Button_Close);
				tmplist.Clear();
				Move_LargeBoard(true);
			}
		}
		yield return null;
	}

	public void Move_LargeBoard(bool isClose)
	{
		if (!isClose)
		{
			base.transform.localPosition = Vector3.zero;
			TweenPosition tweenPosition = null;
			// Reuses an existing TweenPosition or adds one, so repeated opens and closes share a
			// single tween component.
			if (_objMainBoard.GetComponent<TweenPosition>() == null)
			{
				tweenPosition = _objMainBoard.AddComponent<TweenPosition>();
			}
			else
			{
				tweenPosition = _objMainBoard.GetComponent<TweenPosition>();
			}
			tweenPosition.ResetToBeginning();
			tweenPosition.from = new Vector3(-1500f, 0f, 0f);
			tweenPosition.to = new Vector3(0f, 0f, 0f);
			tweenPosition.duration = 0.5f;
			tweenPosition.ignoreTimeScale = false;
			// The curve value is the interpolation factor from -1500 to 0. It reaches 1.05 at 70%
			// of the half second, overshooting to x = 75, then settles at 0.
			tweenPosition.animationCurve = new AnimationCurve(new Keyframe(0f, 0f, 0f, 0f), new Keyframe(0.7f, 1.05f, 0f, 0f), new Keyframe(1f, 1f, 0f, 0f));
			tweenPosition.Play();
		}
		else
		{
			TweenPosition tweenPosition2 = null;
			if (_objMainBoard.GetComponent<TweenPosition>() == null)
			{
				tweenPosition2 = _objMainBoard.AddComponent<TweenPosition>();
			}
			else
			{
				tweenPosition2 = _objMainBoard.GetComponent<TweenPosition>();
			}
			tweenPosition2.ResetToBeginning();
			tweenPosition2.from = new Vector3(-1500f, 0f, 0f);
			tweenPosition2.to = new Vector3(0f, 0f, 0f);
			tweenPosition2.duration = 0.5f;
			tweenPosition2.ignoreTimeScale = false;
			// Same endpoints with the curve reversed: it starts at factor 1 (x = 0), bounces to x
			// = 75 at 30%, and ends at factor 0, back at x = -1500 off screen.
			tweenPosition2.animationCurve = new AnimationCurve(new Keyframe(0f, 1f, 0f, 0f), new Keyframe(0.3f, 1.05f, 0f, 0f), new Keyframe(1f, 0f, 0f, 0f));
			EventDelegate eventDelegate2 = new EventDelegate();
			// The callback is bound by method name as a string, so renaming Destroy_Popup breaks
			// the teardown after the slide-out.
			eventDelegate2.Set(base.gameObject.GetComponent<CPopupStoryBookManager>(), "Destroy_Popup");
			tweenPosition2.SetOnFinished(eventDelegate2);
			tweenPosition2.Play();
			CCommonSoundManager.instance.PlayOneShot(CCommonSoundManager.EFFECT_SOUND.PopupUp_Close);
		}
	}

	public void Init_Popup()
	{
		// Placed off screen first, so nothing shows if the slide-in is skipped.
		_objMainBoard.transform.localPosition = new Vector3(-1500f, 0f, 0f);
		if (rightnow_Out)
		{
			rightnow_Out = false;
		}
		// Only rows whose StoryBookType equals 10000 are played, in dataArray order.
		IEnumerable<StoryBookData> source = Singleton<CLocalizeManager>.Instance.STORYBOOKDATA.dataArray.Where((StoryBookData data) => data.StoryBookType == 10000);
		if (tmplist == null)
		{
			tmplist = new List<StoryBookData>();
		}
		// Rows are appended without clearing, so a second Init_Popup depends on a close path
		// having emptied tmplist first.
		foreach (StoryBookData item in source)
		{
			nAllCount++;
			tmplist.Add(item);
		}
		ScreenSet();
		StartCoroutine(PlayStoryImage());
		// rightnow_Out can only be true here if the PlayStoryImage call just above found no
		// texture, since it was reset to false at the start of this method.
		if (!rightnow_Out)
		{
			Move_LargeBoard(false);
		}
	}
}
