/*
 * Runs a five-page prolog. Each page fades in by lowering the alpha of an overlay sprite, and Next
 * or Skip is only accepted once that fade ends. Next then fades the overlay back to opaque, clears
 * the label text, hides the current page and shows the next one. Each page exists twice, in
 * m_Prolog and m_PrologGaro: the one not in use is moved to y = 10000 and the one in use to y = 0.
 * Init_Screen and the orientation branches in Update set camera size, back board scale and label
 * placement to match. The last page (index 4) relabels the button, and Next on it loads the title
 * scene.
 */
using UnityEngine;
using System.Collections;
using LitJson;

public class CPrologManager : MonoBehaviour
{

 
    public UILabel m_LabelText;
    public UILabel m_LabelButtonText;

    public GameObject m_ButtonNext;

    public GameObject m_BlackBoard;
    public GameObject m_BackBoard;

    public GameObject m_TextBoard;

	public UISprite Sprite_AlphaBoard;

    public UISprite Sprite_Button;


    /// <summary>
    /// One object per page, indexed by m_nIndex from 0 to 4; this set is placed at y = 0 for
    /// portrait layouts.
    /// </summary>
    public GameObject[] m_Prolog;


    /// <summary>
    /// Counterpart of m_Prolog at the same index, placed at y = 0 for landscape layouts; both
    /// arrays need at least five entries because Update indexes up to 4.
    /// </summary>
    public GameObject[] m_PrologGaro;

    public Camera EffectCamera;

    /// <summary>
    /// Current page, 0 to 4. It is advanced only in Update, after a fade-out reaches full opacity.
    /// </summary>
    private int m_nIndex;

    /// <summary>
    /// While true, Update lowers the overlay alpha each frame until it reaches 0 and input is
    /// enabled.
    /// </summary>
    private bool m_bAlphaStart;

    /// <summary>
    /// While true, Update raises the overlay alpha to 1, then swaps to the next page and restarts
    /// the fade-in.
    /// </summary>
    private bool m_bNoAlphaStart;

    /// <summary>
    /// Gate for Next and Skip. It is set only when a fade-in ends, and cleared during a fade-out
    /// and when leaving for the title scene, so clicks mid-fade do nothing except play the click
    /// sound.
    /// </summary>
    private bool m_bTouchPassible;

    private static CPrologManager s_instance = null;
    public static CPrologManager instance
    {
        get
        {
            if (null == s_instance)
            {
             
            }

            return s_instance;
        }
    }


    /// <summary>
    /// Sets the static instance in Awake, so other objects can reach it from their Start; instance
    /// returns null before this runs.
    /// </summary>
    void Awake()
    {
       
        s_instance = this;
        SingletonNotCreate<CAccelerometerManager>.Instance.Change_Orientation(true);
    }

    /// <summary>
    /// Lays out the current page. true gives the values Update also uses for Landscape and
    /// LandscapeRight: camera size 384, back board scale 1.61, m_PrologGaro at y = 0 and m_Prolog
    /// at y = 10000. false gives the portrait values: size 620, scale 1 and the reverse placement.
    /// The text board is resized only while it is active.
    /// </summary>
    public void Init_Screen( bool isGaro )
    {
        if( isGaro )
        {
            EffectCamera.orthographicSize = 384;

            m_BackBoard.transform.localScale = new Vector3( 1.61f, 1.61f, 1.0f );
            m_Prolog[m_nIndex].transform.localPosition = new Vector3( m_Prolog[m_nIndex].transform.localPosition.x, 10000,m_Prolog[m_nIndex].transform.localPosition.z );
            m_PrologGaro[m_nIndex].transform.localPosition = new Vector3(m_PrologGaro[m_nIndex].transform.localPosition.x, 0, m_Prolog[m_nIndex].transform.localPosition.z);

            if (m_TextBoard.activeSelf)
            {
                m_TextBoard.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
                m_TextBoard.transform.localPosition = new Vector3(-320, 160, m_TextBoard.transform.localPosition.z);
            }

            // Update hides the text board on page 4, so the label on that page takes its own
            // position.
            if( m_nIndex == 4 )
            {
                m_LabelText.transform.localPosition = new Vector3(-200, 30, m_LabelText.transform.localPosition.z);
            }
            else
            {
                m_LabelText.transform.localPosition = new Vector3(-320, 170, m_LabelText.transform.localPosition.z);
            }
        }
        else
        {
            EffectCamera.orthographicSize = 620;

            m_BackBoard.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
            m_Prolog[m_nIndex].transform.localPosition = new Vector3(m_Prolog[m_nIndex].transform.localPosition.x, 0, m_Prolog[m_nIndex].transform.localPosition.z);
            m_PrologGaro[m_nIndex].transform.localPosition = new Vector3(m_PrologGaro[m_nIndex].transform.localPosition.x, 10000, m_Prolog[m_nIndex].transform.localPosition.z);

            if (m_TextBoard.activeSelf)
            {
                m_TextBoard.transform.localScale = new Vector3(1.1f, 1.1f, 1.0f);
                m_TextBoard.transform.localPosition = new Vector3(0, 300, m_TextBoard.transform.localPosition.z);
            }

            if (m_nIndex == 4)
            {
                m_LabelText.transform.localPosition = new Vector3(0, 250, m_LabelText.transform.localPosition.z);
            }
            else
            {
                m_LabelText.transform.localPosition = new Vector3(0, 310, m_LabelText.transform.localPosition.z);
            }
        }
    }

	// Use this for initialization
	void Start ()
    {
        // Starts the first page's fade-in; clicks stay ignored until the overlay alpha reaches 0.
        m_bAlphaStart = true;

	}

    /// <summary>
    /// Dispatches on the clicked object's name. On pages 0 to 3, Next starts the fade-out that
    /// leads to the next page; on page 4 Next, and Skip on any page, load the title scene.
    /// </summary>
    private void On_Click(GameObject mObj)
    {
        if( mObj.name.Equals("Button_Next") )
        {
            CCommonSoundManager.instance.PlayOneShot(CCommonSoundManager.EFFECT_SOUND.CommonButton_Click);

            if( m_bTouchPassible )
            {
                if( m_nIndex == 4 )
                {

                    StartCoroutine(Go_TitleScene());
                }
                else
                {
                    // Stops any fade-in and starts the fade-out; Update makes the actual page
                    // change when alpha reaches 1.
                    m_bAlphaStart = false;

                    m_bNoAlphaStart = true;
                }
            }
           

        }
        else if( mObj.name.Equals("Button_Skip") )
        {
            CCommonSoundManager.instance.PlayOneShot(CCommonSoundManager.EFFECT_SOUND.CommonButton_Click);

            if (m_bTouchPassible)
            {
                StartCoroutine(Go_TitleScene());    
            }
        }
    }

    /// <summary>
    /// Turns input off first so further clicks cannot start this again, shows the main scene's
    /// indicator, then waits 0.1 s before switching scenes.
    /// </summary>
    IEnumerator Go_TitleScene()
    {
        m_bTouchPassible = false;

        SingletonNotCreate<CMainSceneManager>.Instance.Show_Indicator(true, false);
        yield return new WaitForSeconds(0.1f);
        SceneManager.SwitchScene(SceneManager.strSceneNameTitleScene);
        yield return 0;
    }

    // Update is called once per frame
    void Update()
    {
        // Fade-in: alpha drops by deltaTime each frame, so a full fade from 1 takes about one
        // second; once alpha is no longer above 0 it is set to exactly 0 and clicks are accepted.
        if( m_bAlphaStart )
        {
			if( Sprite_AlphaBoard.color.a > 0 )
			{
				Sprite_AlphaBoard.color = new Color( 1, 1, 1, Sprite_AlphaBoard.color.a - Time.deltaTime );
			}
			else
			{
                m_bTouchPassible = true;

				m_bAlphaStart = false;
				Sprite_AlphaBoard.color = new Color( 1, 1, 1, 0);
				
			}
        }

        // Fade-out: the reverse of the fade-in up to alpha 1, with input kept off throughout; then
        // the current page is retired.
        if (m_bNoAlphaStart)
        {
            m_bTouchPassible = false;

            if (Sprite_AlphaBoard.color.a < 1.0f)
            {
                Sprite_AlphaBoard.color = new Color(1, 1, 1, Sprite_AlphaBoard.color.a + Time.deltaTime);
            }
            else
            {
                // Clears the typed text while the overlay is fully opaque, before the next page
                // appears.
                m_LabelText.GetComponent<CTextMaker>().Delete_Text();

                m_bNoAlphaStart = false;
                Sprite_AlphaBoard.color = new Color(1, 1, 1, 1);
                m_Prolog[m_nIndex].SetActive(false);
                m_PrologGaro[m_nIndex].SetActive(false);


                // Reaching index 1 hides the black board, so it shows only on page 0. Index 4 is
                // the last page: the button reads GAME START and the text board is hidden.
                m_nIndex++;
                if (m_nIndex == 1)
                {
                    m_BlackBoard.SetActive(false);
                }
                else if (m_nIndex == 4)
                {
                    m_LabelButtonText.text = "GAME\nSTART";
                    m_LabelText.transform.localPosition = new Vector3(m_LabelText.transform.localPosition.x, 250, m_LabelText.transform.localPosition.z);
                    m_TextBoard.SetActive(false);
                }

                // Guards the array access; On_Click never starts a fade-out on page 4, so the
                // index stays at most 4.
                if (m_nIndex < 5)
                {
                    m_Prolog[m_nIndex].SetActive(true);
                    m_PrologGaro[m_nIndex].SetActive(true);

                    // Applies the same portrait or landscape layout as Init_Screen to the new
                    // page, based on the current screen orientation; any orientation value not
                    // matched here skips the relayout.
                    if (Screen.orientation == ScreenOrientation.Portrait)
                    {
                        if (m_nIndex == 4)
                        {
                            m_LabelText.transform.localPosition = new Vector3(0, 250, m_LabelText.transform.localPosition.z);
                        }
                        else
                        {
                            m_LabelText.transform.localPosition = new Vector3(0, 310, m_LabelText.transform.localPosition.z);
                        }


                        m_BackBoard.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
                        m_Prolog[m_nIndex].transform.localPosition = new Vector3(m_Prolog[m_nIndex].transform.localPosition.x, 0, m_Prolog[m_nIndex].transform.localPosition.z);
                        m_PrologGaro[m_nIndex].transform.localPosition = new Vector3(m_PrologGaro[m_nIndex].transform.localPosition.x, 10000, m_Prolog[m_nIndex].transform.localPosition.z);
                    }
                    else if (Screen.orientation == ScreenOrientation.PortraitUpsideDown)
                    {
                        if (m_nIndex == 4)
                        {
                            m_LabelText.transform.localPosition = new Vector3(0, 250, m_LabelText.transform.localPosition.z);
                        }
                        else
                        {
                            m_LabelText.transform.localPosition = new Vector3(0, 310, m_LabelText.transform.localPosition.z);
                        }

                        m_BackBoard.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
                        m_Prolog[m_nIndex].transform.localPosition = new Vector3(m_Prolog[m_nIndex].transform.localPosition.x, 0, m_Prolog[m_nIndex].transform.localPosition.z);
                        m_PrologGaro[m_nIndex].transform.localPosition = new Vector3(m_PrologGaro[m_nIndex].transform.localPosition.x, 10000, m_Prolog[m_nIndex].transform.localPosition.z);
                    }
                    else if (Screen.orientation == ScreenOrientation.Landscape)
                    {
                        if (m_nIndex == 4)
                        {
                            m_LabelText.transform.localPosition = new Vector3(-200, 30, m_LabelText.transform.localPosition.z);
                        }
                        else
                        {
                            m_LabelText.transform.localPosition = new Vector3(-320, 170, m_LabelText.transform.localPosition.z);
                        }

                        m_BackBoard.transform.localScale = new Vector3(1.61f, 1.61f, 1.0f);
                        m_Prolog[m_nIndex].transform.localPosition = new Vector3(m_Prolog[m_nIndex].transform.localPosition.x, 10000, m_Prolog[m_nIndex].transform.localPosition.z);
                        m_PrologGaro[m_nIndex].transform.localPosition = new Vector3(m_PrologGaro[m_nIndex].transform.localPosition.x, 0, m_Prolog[m_nIndex].transform.localPosition.z);
                    }
                    else if (Screen.orientation == ScreenOrientation.LandscapeRight)
                    {
                        if (m_nIndex == 4)
                        {
                            m_LabelText.transform.localPosition = new Vector3(-200, 30, m_LabelText.transform.localPosition.z);
                        }
                        else
                        {
                            m_LabelText.transform.localPosition = new Vector3(-320, 170, m_LabelText.transform.localPosition.z);
                        }

                        m_BackBoard.transform.localScale = new Vector3(1.61f, 1.61f, 1.0f);
                        m_Prolog[m_nIndex].transform.localPosition = new Vector3(m_Prolog[m_nIndex].transform.localPosition.x, 10000, m_Prolog[m_nIndex].transform.localPosition.z);
                        m_PrologGaro[m_nIndex].transform.localPosition = new Vector3(m_PrologGaro[m_nIndex].transform.localPosition.x, 0, m_Prolog[m_nIndex].transform.localPosition.z);
                    }
                }

                // Starts the fade-in that turns input back on for the new page.
                m_bAlphaStart = true;
            }
        }
	}
}
