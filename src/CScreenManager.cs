/*
 * On Awake, records the device screen size and sorts it into an emScreen bucket that other code
 * reads through Instance. Each test cross-multiplies width and height against a ratio in both
 * orientations, so portrait and landscape match alike. A run of exact pixel sizes places specific
 * resolutions, and the first branch that matches wins. Three aspect groups also set m_HeightSmall
 * and replace the stored height with a fixed value.
 */
using UnityEngine;
/// <summary>
/// 단말기 해상도에서 가장 비율에 가까운값으로 맞춰주는 클래스
/// </summary>
public class CScreenManager : MonoBehaviour
{
    /// <summary>
    /// Hold Screen.width and Screen.height after Awake, except that the height becomes 960, 853 or
    /// 721 for the 4:3, 3:2 and 71:40 groups.
    /// </summary>
    public float m_MyPhoneScreenW = 0.0f;
	public float m_MyPhoneScreenH = 0.0f;
	
	/// <summary>
	/// Set true only by those three groups; otherwise it keeps its inspector or default value.
	/// </summary>
	public bool m_HeightSmall = false;
	
	/// <summary>
	/// Keeps its current value, Screen16x9 unless set otherwise, when no branch matches.
	/// </summary>
	public emScreen m_ScreenType = emScreen.Screen16x9;
	
	
	// static 인스턴스 생성
    private static CScreenManager s_instance = null;

    /// <summary>
    /// Returns the last instance whose Awake ran, or null before any has run.
    /// </summary>
    public static CScreenManager Instance
    {
        get
        {
            if (null == s_instance)
            {
				return null;
            }

            return s_instance;
        }
    }
	void Awake()
	{
		// Each Awake overwrites the static instance, and the object persists across scene loads.
		s_instance = this;
		DontDestroyOnLoad(this);
		m_MyPhoneScreenW = (float)Screen.width;
		m_MyPhoneScreenH = (float)Screen.height;
		
		// The tests use exact float equality on whole pixel counts. 2048x1536 matches 4:3 because
		// 1536*4 = 2048*3 = 6144, while a size one pixel off falls through to later branches.
		if( m_MyPhoneScreenW*4==m_MyPhoneScreenH*3 || m_MyPhoneScreenH*4==m_MyPhoneScreenW*3 )
		{
			m_ScreenType = emScreen.Screen4x3;	
			m_HeightSmall = true;
			m_MyPhoneScreenH = 960.0f; 
		}
		else if( m_MyPhoneScreenW*3==m_MyPhoneScreenH*2 || m_MyPhoneScreenH*3==m_MyPhoneScreenW*2 )
		{
			m_ScreenType = emScreen.Screen3x2;	
			m_HeightSmall = true;
			m_MyPhoneScreenH = 853.0f; 
		}
		else if( m_MyPhoneScreenW*40==m_MyPhoneScreenH*71 || m_MyPhoneScreenH*40==m_MyPhoneScreenW*71 )
		{
			m_ScreenType = emScreen.Screen71x40;		
			m_HeightSmall = true;
			m_MyPhoneScreenH = 721.0f; 
		}
		else if( m_MyPhoneScreenW*10==m_MyPhoneScreenH*16 || m_MyPhoneScreenH*10==m_MyPhoneScreenW*16 )
		{
			m_ScreenType = emScreen.Screen16x10;			
		}		
		else if( m_MyPhoneScreenW*5==m_MyPhoneScreenH*3 || m_MyPhoneScreenH*5==m_MyPhoneScreenW*3 )
		{
			m_ScreenType = emScreen.Screen5x3;
		}
		else if( m_MyPhoneScreenW*16==m_MyPhoneScreenH*9 || m_MyPhoneScreenH*16==m_MyPhoneScreenW*9 )
		{
			// 1920x1080 lands here because 1080*16 equals 1920*9.
			m_ScreenType = emScreen.Screen16x9;
		}
		else if( m_MyPhoneScreenW*8==m_MyPhoneScreenH*5 || m_MyPhoneScreenH*8==m_MyPhoneScreenW*5 )
		{
			m_ScreenType = emScreen.Screen8x5;
		}
		else if( (m_MyPhoneScreenW==1280f && m_MyPhoneScreenH==752f) || 
						(m_MyPhoneScreenH==1280f && m_MyPhoneScreenW==752f) )
		{
			m_ScreenType = emScreen.Screen1232x800;
		}
		else if( (m_MyPhoneScreenW==897f && m_MyPhoneScreenH==540f) || 
						(m_MyPhoneScreenH==897f && m_MyPhoneScreenW==540f) )
		{
			m_ScreenType = emScreen.Screen74x45;
		}
		else if( (m_MyPhoneScreenW==888f && m_MyPhoneScreenH==540f) || 
						(m_MyPhoneScreenH==888f && m_MyPhoneScreenW==540f) )
		{
			m_ScreenType = emScreen.Screen74x45;
		}
		else if( (m_MyPhoneScreenW==1196f && m_MyPhoneScreenH==720f) || 
						(m_MyPhoneScreenH==1196f && m_MyPhoneScreenW==720f) )
		{
			m_ScreenType = emScreen.Screen74x45;
		}
		else if( (m_MyPhoneScreenW==1184f && m_MyPhoneScreenH==720f) || 
						(m_MyPhoneScreenH==1184f && m_MyPhoneScreenW==720f) )
		{
			m_ScreenType = emScreen.Screen74x45;
		}
		else if( (m_MyPhoneScreenW==1776f && m_MyPhoneScreenH==1080f) || 
						(m_MyPhoneScreenH==1776f && m_MyPhoneScreenW==1080f) )
		{
			m_ScreenType = emScreen.Screen74x45;
		}
		else if( (m_MyPhoneScreenW==1794f && m_MyPhoneScreenH==1080f) || 
						(m_MyPhoneScreenH==1794f && m_MyPhoneScreenW==1080f) )
		{
			m_ScreenType = emScreen.Screen74x45;
		}
		else if( (m_MyPhoneScreenW==1920f && m_MyPhoneScreenH==1128f) || 
						(m_MyPhoneScreenH==1920f && m_MyPhoneScreenW==1128f) )
		{
			m_ScreenType = emScreen.Screen1920x1128;
		}
		else if( (m_MyPhoneScreenW==1848f && m_MyPhoneScreenH==1200f) || 
						(m_MyPhoneScreenH==1848f && m_MyPhoneScreenW==1200f) )
		{
			m_ScreenType = emScreen.Screen1920x1128;
		}
		else if( m_MyPhoneScreenW*80==m_MyPhoneScreenH*47 || m_MyPhoneScreenH*80==m_MyPhoneScreenW*47 )
		{
			m_ScreenType = emScreen.Screen80x47;
		}
		else if( m_MyPhoneScreenW*74==m_MyPhoneScreenH*45 || m_MyPhoneScreenH*74==m_MyPhoneScreenW*45 )
		{
			m_ScreenType = emScreen.Screen74x45;
		}		
		else if( (m_MyPhoneScreenW==1280f && m_MyPhoneScreenH==736f) || 
						(m_MyPhoneScreenH==1280f && m_MyPhoneScreenW==736f) )
		{
			m_ScreenType = emScreen.Screen800x1205;
		}
		else if( (m_MyPhoneScreenW==800f && m_MyPhoneScreenH==1205f) || 
						(m_MyPhoneScreenH==800f && m_MyPhoneScreenW==1205f) )
		{
			m_ScreenType = emScreen.Screen800x1205;
		}
		else if( (m_MyPhoneScreenW==1080f && m_MyPhoneScreenH==1803f) || 
						(m_MyPhoneScreenH==1080f && m_MyPhoneScreenW==1803f) )
		{
			m_ScreenType = emScreen.Screen1080x1803;
		}
		else if( (m_MyPhoneScreenW==1080f && m_MyPhoneScreenH==1776f) || 
						(m_MyPhoneScreenH==1080f && m_MyPhoneScreenW==1776f) )
		{
			m_ScreenType = emScreen.Screen1080x1776;
		}
		else if( (m_MyPhoneScreenW==1104f && m_MyPhoneScreenH==1920f) || 
						(m_MyPhoneScreenH==1104f && m_MyPhoneScreenW==1920f) )
		{
			m_ScreenType = emScreen.Screen1200x1824;
		}
		else if( (m_MyPhoneScreenW==1200f && m_MyPhoneScreenH==1824f) || 
						(m_MyPhoneScreenH==1200f && m_MyPhoneScreenW==1824f) )
		{
			m_ScreenType = emScreen.Screen1200x1824;
		}
		else if( (m_MyPhoneScreenW==1440f && m_MyPhoneScreenH==2392f) || 
						(m_MyPhoneScreenH==1440f && m_MyPhoneScreenW==2392f) )
		{
			m_ScreenType = emScreen.Screen1440x2392;
		}
		else if( (m_MyPhoneScreenW==1184f && m_MyPhoneScreenH==768f) || 
						(m_MyPhoneScreenH==1184f && m_MyPhoneScreenW==768f) )
		{
			m_ScreenType = emScreen.Screen1184x768;
		}
		else if( (m_MyPhoneScreenW==1232f && m_MyPhoneScreenH==800f) || 
						(m_MyPhoneScreenH==1232f && m_MyPhoneScreenW==800f) )
		{
			m_ScreenType = emScreen.Screen1232x800;
		}
		else if( (m_MyPhoneScreenW==1532f && m_MyPhoneScreenH==2560f) || 
						(m_MyPhoneScreenH==1532f && m_MyPhoneScreenW==2560f) )
		{
			m_ScreenType = emScreen.Screen1532x2560;
		}
		else if( (m_MyPhoneScreenW==480f && m_MyPhoneScreenH==782f) || 
						(m_MyPhoneScreenH==480f && m_MyPhoneScreenW==782f) )
		{
			m_ScreenType = emScreen.Screen782x480;
		}
	}
}
