/*
 * Types a message into a UGUI_CustomText one character at a time. Start_Text stores the message,
 * applies the localize manager's two fonts when both are loaded, and clears the display. Update
 * then reveals characters at charsPerSecond, with four times the delay after . ! ? and newlines.
 * Show_AllText shows the whole message at once, and Delete_Text clears everything.
 * Get_ShowTextFinish reports 0 when idle, 1 while typing and 2 for the single frame when typing
 * ends; the next Update resets it to 0.
 */
using UnityEngine;
 

public class CTextMaker : MonoBehaviour
{

	private UILabel mLabel;

    private UGUI_CustomText mUGUI_Text;

	private string mText;

	private int mOffset;

	private float mNextChar;

    /// <summary>
    /// Clamped to at least 1 before use, so zero or a negative value types one character per
    /// second.
    /// </summary>
    public int charsPerSecond = 40;

    private bool m_StartText = false;

    private bool m_bProlog = false;

    private int m_nShowTextFinish = 0;
	
    void Start()
    {
	
    }

    public void Delete_Text()
    {

        m_nShowTextFinish = 0;
        m_StartText = false;

        {
            if (mUGUI_Text == null)
            {
                mUGUI_Text = GetComponent<UGUI_CustomText>();
            }
            mUGUI_Text.mText = string.Empty;

            mOffset = 0;
            mNextChar = 0;
        }
    }

    public bool IsCompleteText()
    {
        // True once typing ends or Show_AllText runs. mUGUI_Text must already have been fetched by
        // Start_Text or Delete_Text.
        return string.Equals(mUGUI_Text.mText, mText);
    }

	public void Show_AllText()
	{
        // Stops typing without moving mOffset, so Update does not resume. The finish state then
        // drops to 0 on the next frame instead of reporting 2.
        m_StartText = false;
        mUGUI_Text.mText = mText;

	}

	public void Start_Text( string mMsg )
	{
        m_nShowTextFinish = 0;

        if (Application.loadedLevelName.Equals("PrologScene"))
        {
            m_bProlog = true;
        }

        if( mUGUI_Text == null )
        {
            mUGUI_Text = GetComponent< UGUI_CustomText >();
        }

       

        if( Singleton<CLocalizeManager>.Instance.TextMeshFont != null && Singleton<CLocalizeManager>.Instance.TextMeshFontB != null )
        {
            mUGUI_Text.SetFont(Singleton<CLocalizeManager>.Instance.TextMeshFont, Singleton<CLocalizeManager>.Instance.TextMeshFontB );
        }

        mUGUI_Text.mText = string.Empty;

		mOffset = 0;
		mNextChar = 0;

		mText = mMsg;
		
		m_StartText = true;

	}

    public int Get_ShowTextFinish()
    {
        return m_nShowTextFinish;
    }

	// Update is called once per frame
	void Update()
	{
        

        if( m_StartText )
        {

            if (mUGUI_Text == null)
            {
                mUGUI_Text = GetComponent<UGUI_CustomText>();
            }

            if (mOffset < mText.Length)
            {
                m_nShowTextFinish = 1;
                // Each reveal schedules the next one val seconds later. At 40 chars/s a letter
                // waits 0.025 s and a period waits 0.1 s.
                if (mNextChar <= RealTime.time)
                {
                    charsPerSecond = Mathf.Max(1, charsPerSecond);

                    float val = 1f / charsPerSecond;

                    char c = this.mText[mOffset];

                    // A backslash skips itself and the following character without any delay.
                    if (c == '\\')
                    {
                        mOffset += 2;
                        val = 0f;
                    }
                    if (c == '.' || c == '\n' || c == '!' || c == '?')
                    {
                        val *= 4f;
                    }

                    // Lets NGUI move mOffset past a markup symbol that starts at this position, so
                    // the symbol is revealed whole.
                    NGUIText.ParseSymbol(this.mText, ref this.mOffset);
                    mNextChar = RealTime.time + val;
                   // Adds one to mOffset, capped at the text length, and shows everything up to it.
                   mUGUI_Text.mText = mText.Substring(0, mOffset = Mathf.Min(mOffset + 1, mText.Length));
                }
            }
            else
            {
                // Runs once, on the first Update after the last character; the storybook popup's
                // button changes only if the storybook is in use and not being skipped.
                if (SingletonNotCreate<CMainSceneManager>.Instance.is_UsingStoryBook && !SingletonNotCreate<CPopupStoryBookManager>.Instance.is_Skip )
                {
                    SingletonNotCreate<CPopupStoryBookManager>.Instance.ChangeButton();
                }

                m_nShowTextFinish = 2;
                m_StartText = false;
            }
        }
        else
        {
            m_nShowTextFinish = 0;
        }
	}

}
