/*
 * Drives a help panel that exists twice, a landscape box (the L fields) and a portrait box (the P
 * fields), each with an image label and a no-image label. Every setter writes to both copies, so
 * either orientation shows the same content. setTexture chooses which label pair is visible, and
 * UpdateLabel sets font, size and text on all four labels. FadeIN and FadeOut show or hide both
 * boxes but tween alpha only on the box matching the current orientation.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CLableMissionEx : Singleton<CLableMissionEx>
{
	public GameObject UISprBox_P;
	public GameObject UISprBox_L;

	public UILabel UIMissonText_P;
	public UILabel UIMissonText_L;

	public UILabel P_imgNull_UIMissonText;
	public UILabel L_imgNull_UIMissonText;

	public UITexture Texture_P;
	public UITexture Texture_L;

	/// <summary>
	/// Applied only when the language is K_TH or K_US; other languages keep whatever size the
	/// labels already have.
	/// </summary>
	int fontSize = 35;

	public void setTexture(Texture2D img)
	{
		// A null image hides and clears both textures and shows the no-image labels instead; a
		// non-null image reverses every one of these switches.
		if (img == null)
		{
			Texture_P.gameObject.SetActive(false);
			Texture_L.gameObject.SetActive(false);
			Texture_P.material.mainTexture = null;
			Texture_L.material.mainTexture = null;

			UIMissonText_L.gameObject.SetActive(false);
			UIMissonText_P.gameObject.SetActive(false);
			P_imgNull_UIMissonText.gameObject.SetActive(true);
			L_imgNull_UIMissonText.gameObject.SetActive(true);
		}
		else
		{
			UIMissonText_L.gameObject.SetActive(true);
			UIMissonText_P.gameObject.SetActive(true);
			P_imgNull_UIMissonText.gameObject.SetActive(false);
			L_imgNull_UIMissonText.gameObject.SetActive(false);
			Texture_P.material.mainTexture = img;
			Texture_L.material.mainTexture = img;
			Texture_P.gameObject.SetActive(true);
			Texture_L.gameObject.SetActive(true);
		}
	}

	public void UpdateLabel(string text)
	{
		UIMissonText_L.trueTypeFont = Singleton<CLocalizeManager>.Instance.DynamicFont;
		UIMissonText_P.trueTypeFont = Singleton<CLocalizeManager>.Instance.DynamicFont;
		P_imgNull_UIMissonText.trueTypeFont = Singleton<CLocalizeManager>.Instance.DynamicFont;
		L_imgNull_UIMissonText.trueTypeFont = Singleton<CLocalizeManager>.Instance.DynamicFont;

		// Both branches set the same size.
		if (CMainSceneManager.Instance.m_stSetup.nLanguage == (int)ELanguage.K_TH )
		{
			UIMissonText_L.fontSize = fontSize;
			UIMissonText_P.fontSize = fontSize;
			P_imgNull_UIMissonText.fontSize = fontSize;
			L_imgNull_UIMissonText.fontSize = fontSize;
		}
		else if (CMainSceneManager.Instance.m_stSetup.nLanguage == (int)ELanguage.K_US )
		{
			UIMissonText_L.fontSize = fontSize;
			UIMissonText_P.fontSize = fontSize;
			P_imgNull_UIMissonText.fontSize = fontSize;
			L_imgNull_UIMissonText.fontSize = fontSize;
		}

		CCommonSoundManager.instance.PlayOneShot(CCommonSoundManager.EFFECT_SOUND.Help_effect);
		
		// All four labels receive the text, visible or not, so a later setTexture switch still
		// shows the current message.
		UIMissonText_L.text = text;
		UIMissonText_P.text = text;
		P_imgNull_UIMissonText.text = text;
		L_imgNull_UIMissonText.text = text;
	}

	public void NoHelper()
	{
		// Hides the boxes at once, with no tween or sound.
		UISprBox_L.gameObject.SetActive(false);
		UISprBox_P.gameObject.SetActive(false);
	}

	public void FadeOut()
	{
		StartCoroutine (corFadeOut());
	}

	/// <summary>
	/// If both boxes are active, they are handled one after the other, L then P, for 0.6 s in
	/// total. The off-orientation box is not tweened but still waits 0.3 s before it is hidden.
	/// </summary>
	IEnumerator corFadeOut()
	{
		if (UISprBox_L != null && UISprBox_L.gameObject.activeSelf)
		{
			if (CUIManager.Instance.isLandscapeMode)
			{
				TweenAlpha.Begin(UISprBox_L.gameObject, 0.3f, 0f);
			}
			yield return new WaitForSeconds(0.3f);
			UISprBox_L.gameObject.SetActive(false);
		}
		
		if (UISprBox_P != null && UISprBox_P.gameObject.activeSelf)
		{
			if (!CUIManager.Instance.isLandscapeMode)
			{
				TweenAlpha.Begin(UISprBox_P.gameObject, 0.3f, 0f);
			}
			yield return new WaitForSeconds(0.3f);
			UISprBox_P.gameObject.SetActive(false);
		}
	}

	public void FadeIN()
	{
		CCommonSoundManager.instance.PlayOneShot(CCommonSoundManager.EFFECT_SOUND.Help_effect);
		
		// Each box is activated even when not tweened.
		if (UISprBox_L != null)
		{
			UISprBox_L.gameObject.SetActive(true);
			if (CUIManager.Instance.isLandscapeMode)
			{
				TweenAlpha.Begin(UISprBox_L.gameObject, 0.3f, 1f);
			}
		}
		
		if (UISprBox_P != null)
		{
			UISprBox_P.gameObject.SetActive(true);
			if (!CUIManager.Instance.isLandscapeMode)
			{
				TweenAlpha.Begin(UISprBox_P.gameObject, 0.3f, 1f);
			}
		}
	}
}
