/*
 * Labels the support popup's four buttons. Start waits a frame, then for each of CCText, HTPText,
 * FAQText and PolicyText it finds the child named QDefine.strLabel plus its number. It passes the
 * Text on that child's strButtonText child to GetText.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// HTPText and FAQText follow CCText implicitly as 95 and 96; PolicyText stands apart at 365.
/// </summary>
public enum emCSupportManagerLabel
{
	CCText = 94,
	HTPText,
	FAQText,
	Title = 349,
	PolicyText = 365,
}

public enum emCSupportManagerTextData
{
    FAQ = 38,
	AskQuestion = 149,
	GameGuide = 150,
	Title = 384,
	Policy = 413
}

public class CSupportManager : CTextManager
{
	#region Methods

	#region Callbacks

	// Use this for initialization
	IEnumerator Start()
	{
		yield return null;

		GetText((int)emCSupportManagerTextData.AskQuestion, transform.Find(QDefine.strLabel + (int)emCSupportManagerLabel.CCText).Find(QDefine.strButtonText).GetComponent<Text>());
		GetText((int)emCSupportManagerTextData.GameGuide, transform.Find(QDefine.strLabel + (int)emCSupportManagerLabel.HTPText).Find(QDefine.strButtonText).GetComponent<Text>());
        GetText((int)emCSupportManagerTextData.FAQ, transform.Find(QDefine.strLabel + (int)emCSupportManagerLabel.FAQText).Find(QDefine.strButtonText).GetComponent<Text>());
        GetText((int)emCSupportManagerTextData.Policy, transform.Find(QDefine.strLabel + (int)emCSupportManagerLabel.PolicyText).Find(QDefine.strButtonText).GetComponent<Text>());
        


        yield break;
	}



	#endregion
	#endregion
}
