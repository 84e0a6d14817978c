/*
 * Loads one skin theme's sprites from Unity's Resources folder and keeps them in public fields
 * that other code reads. When bMakeData is set, Start keeps the object alive across scene loads
 * and calls LoadSkinImageDataAsset. That method first gives the array fields fresh empty arrays
 * and the single sprites fresh placeholders, and clears the sheave and rail sprites. It then sorts
 * each loaded sprite into a field by the suffix of its name, taking array slots from a digit in
 * the name. OnDestroy drops every reference.
 */
using UnityEngine;
using System;

public class CSkinChangeAssetManager : MonoBehaviour {
    /// <summary>
    /// When true, Start loads the skin once and marks this object to survive scene changes; when
    /// false, the fields keep whatever the Inspector assigned.
    /// </summary>
    public bool bMakeData;
    /// <summary>
    /// Appended directly to the theme folder name, so skin type 3 loads from
    /// "Images/PlayGameScene/Theme3".
    /// </summary>
    public int nMySkinType;

    public Sprite m_sprSheave_land_left;
    public Sprite m_sprSheave_land_center;
    public Sprite m_sprSheave_land_right;
    public Sprite m_sprSheave_Shadow;

    public Sprite m_sprSheave_wheel;

    public Sprite m_sprRailHammer;
    public Sprite m_sprRailHammer_c;
    public Sprite m_sprRailOther;


    /// <summary>
    /// Array sizes come from ResetDefaltData: two backgrounds, three lines, four star backgrounds
    /// and two stars, indexed by the digit at the end of each sprite name.
    /// </summary>
    public Sprite[] m_sprBg;
    public Sprite[] m_sprLine;
    public Sprite m_SprDeadLine;
    public Sprite[] m_SprStarBg;
    public Sprite m_SprStateBarBg;
    public Sprite m_SprMenu;
    public Sprite m_SprManabar;
    public Sprite[] m_SprStar;
    public Sprite m_SprItemCover;
    
    string strSkinBaseFileName = "Theme";
    /// <summary>
    /// Sprites whose names begin with this prefix are skipped during loading.
    /// </summary>
    string strDelkey = "DELETED_";

    /// <summary>
    /// Clears every sprite field and array reference when the component is destroyed.
    /// </summary>
    void OnDestroy()
    {
        m_sprBg = null;
        m_sprLine = null;
        m_SprDeadLine = null;
        m_SprStarBg = null;
        m_SprStateBarBg = null;
        m_SprMenu = null;
        m_SprManabar = null;
        m_SprStar = null;
        m_SprItemCover = null;

        m_sprSheave_land_left = null;
        m_sprSheave_land_center = null;
        m_sprSheave_land_right = null;
        m_sprSheave_wheel = null;
        m_sprSheave_Shadow = null;
        m_sprRailHammer = null;
        m_sprRailHammer_c = null;
        m_sprRailOther = null;
    }

/// <summary>
/// Called before each load, so sprites from an earlier skin never linger. The array fields get new
/// arrays of null slots, the single UI sprites get new placeholder sprites, and the sheave and rail
/// sprites go back to null.
/// </summary>
void ResetDefaltData()
    {
        m_sprLine = null;

        m_sprBg = new Sprite[2];
        m_sprLine = new Sprite[3];
        m_SprDeadLine = new Sprite();
        m_SprStarBg = new Sprite[4];
        m_SprStateBarBg = new Sprite();
        m_SprMenu = new Sprite();
        m_SprManabar = new Sprite();
        m_SprStar = new Sprite[2];
        m_SprItemCover = new Sprite();

        m_sprSheave_land_left = null;
        m_sprSheave_land_center = null;
        m_sprSheave_land_right = null;
        m_sprSheave_wheel = null;
        m_sprSheave_Shadow = null;
        m_sprRailHammer = null;
        m_sprRailHammer_c = null;
        m_sprRailOther = null;
    }

    /// <summary>
    /// Unlike ResetDefaltData, this keeps any array or UI sprite that is already set and only fills
    /// in the null ones. Because m_sprLine is cleared first, it always ends up as a new three-slot
    /// array. The sheave and rail sprites are still cleared.
    /// </summary>
    void SetDefaultData()
    {
        m_sprLine = null;
        if (m_sprBg == null)
        {
            m_sprBg = new Sprite[2];
        }

        if (m_sprLine == null)
        {
            m_sprLine = new Sprite[3];
        }

        if (m_SprDeadLine == null)
        {
            m_SprDeadLine = new Sprite();
        }

        if (m_SprStarBg == null)
        {
            m_SprStarBg = new Sprite[4];
        }

        if (m_SprStateBarBg == null)
        {
            m_SprStateBarBg = new Sprite();
        }

        if (m_SprMenu == null)
        {
            m_SprMenu = new Sprite();
        }

        if (m_SprManabar == null)
        {
            m_SprManabar = new Sprite();
        }

        if (m_SprStar == null)
        {
            m_SprStar = new Sprite[2];
        }

        if (m_SprItemCover == null)
        {
            m_SprItemCover = new Sprite();
        }

        m_sprSheave_land_left = null;
        m_sprSheave_land_center = null;
        m_sprSheave_land_right = null;
        m_sprSheave_wheel = null;
        m_sprSheave_Shadow = null;
        m_sprRailHammer = null;
        m_sprRailHammer_c = null;
        m_sprRailOther = null;
    }


    void Start () {

        if (bMakeData)
        {
            // Passing the component keeps its whole GameObject across scene loads, so the loaded
            // sprites stay available in later scenes.
            DontDestroyOnLoad(this);
            LoadSkinImageDataAsset();
        }
		   
	}

    void LoadSkinImageDataAsset()
    {
        ResetDefaltData();

        // If the folder holds no sprites, the array is empty and the loop below does nothing,
        // leaving empty slots and placeholders in place.
        Sprite[] sprAry = Resources.LoadAll<Sprite>("Images/PlayGameScene/" + strSkinBaseFileName + nMySkinType);

        int nNum = 0;


        // Each pattern is anchored only at the end, so any name that ends with the suffix matches,
        // whatever comes before it.
        System.Text.RegularExpressions.Regex patternFindBg =
            new System.Text.RegularExpressions.Regex("in_bg_(\\d)$");

        System.Text.RegularExpressions.Regex patternFindLine =
            new System.Text.RegularExpressions.Regex("in_line_(\\d)$");

        System.Text.RegularExpressions.Regex patternFindDeadLine =
            new System.Text.RegularExpressions.Regex("in_deadline$");

        
        System.Text.RegularExpressions.Regex patternFindStarBg =
            new System.Text.RegularExpressions.Regex("in_star_bg_(\\d)$");

        System.Text.RegularExpressions.Regex patternFindStateBarBg =
            new System.Text.RegularExpressions.Regex("in_uibg_(\\d)$");

        System.Text.RegularExpressions.Regex patternFindMenu =
            new System.Text.RegularExpressions.Regex("in_menu$");

        System.Text.RegularExpressions.Regex patternFindManabar =
            new System.Text.RegularExpressions.Regex("in_manabar_(\\d)$");

        System.Text.RegularExpressions.Regex patternFindStar =
            new System.Text.RegularExpressions.Regex("in_star_(\\d)$");

        System.Text.RegularExpressions.Regex patternFindManalock =
            new System.Text.RegularExpressions.Regex("in_manalock$");

        System.Text.RegularExpressions.Regex patternFindItemCover =
            new System.Text.RegularExpressions.Regex("in_item_cover$");

        System.Text.RegularExpressions.Regex patternFindFx =
            new System.Text.RegularExpressions.Regex("in_fx_(\\d)$");

        System.Text.RegularExpressions.Regex patternFindObj =
            new System.Text.RegularExpressions.Regex("in_obj_(\\d)$");

        System.Text.RegularExpressions.Regex patternFindCell =
            new System.Text.RegularExpressions.Regex("in_cell$");

        System.Text.RegularExpressions.Regex patternSheave0 =
            new System.Text.RegularExpressions.Regex("bar_0_1$");

        System.Text.RegularExpressions.Regex patternSheave1 =
            new System.Text.RegularExpressions.Regex("bar_0_2$");

        System.Text.RegularExpressions.Regex patternSheave2 =
            new System.Text.RegularExpressions.Regex("bar_0_3$");

        System.Text.RegularExpressions.Regex patternSheaveshadow =
            new System.Text.RegularExpressions.Regex("bar_0_shadow$");

        System.Text.RegularExpressions.Regex patternSheavewheel =
            new System.Text.RegularExpressions.Regex("sheave_(\\d)$");

        System.Text.RegularExpressions.Regex patternRailHammer =
            new System.Text.RegularExpressions.Regex("pang_1$");

        System.Text.RegularExpressions.Regex patternRailHammer_c =
            new System.Text.RegularExpressions.Regex("pang_0$");

        System.Text.RegularExpressions.Regex patternRailOther =
            new System.Text.RegularExpressions.Regex("rail_2_2$");


        // Each pattern is tested in a separate if, so one name can fill several fields. When two
        // sprites match the same single field, the one later in the loaded array wins.
        foreach (Sprite spr in sprAry)
        {
            if (spr.name.StartsWith(strDelkey))
            {
                continue;
            }

            if (patternFindBg.IsMatch(spr.name) == true)
            {
                // For a sprite named "in_bg_1", group 1 is "1", so it goes to m_sprBg[1]. A digit
                // at or beyond the array length (2 here) throws IndexOutOfRangeException.
                nNum = Convert.ToInt16(patternFindBg.Matches(spr.name)[0].Groups[1].Value);
                m_sprBg[nNum] = spr;
            }

            if (patternFindLine.IsMatch(spr.name) == true)
            {
                nNum = Convert.ToInt16(patternFindLine.Matches(spr.name)[0].Groups[1].Value);
                m_sprLine[nNum] = spr;
            }

            if (patternFindDeadLine.IsMatch(spr.name) == true)
            {
                m_SprDeadLine = spr;
            }

            if (patternFindStarBg.IsMatch(spr.name) == true)
            {
                nNum = Convert.ToInt16(patternFindStarBg.Matches(spr.name)[0].Groups[1].Value);
                m_SprStarBg[nNum] = spr;
            }

            if (patternFindStateBarBg.IsMatch(spr.name) == true)
            {
                nNum = Convert.ToInt16(patternFindStateBarBg.Matches(spr.name)[0].Groups[1].Value);
                // The parsed digit is not used for a slot here. Every "in_uibg_N" sprite writes
                // the same field, and the last one loaded is kept.
                m_SprStateBarBg = spr;
            }

            if (patternFindMenu.IsMatch(spr.name) == true)
            {
                m_SprMenu = spr;
            }

            if (patternFindManabar.IsMatch(spr.name) == true)
            {
                nNum = Convert.ToInt16(patternFindManabar.Matches(spr.name)[0].Groups[1].Value);
                // Like the status bar background, any "in_manabar_N" sprite fills this single
                // field, whatever N is.
                m_SprManabar = spr;
            }

            if (patternFindStar.IsMatch(spr.name) == true)
            {
                nNum = Convert.ToInt16(patternFindStar.Matches(spr.name)[0].Groups[1].Value);
                // "in_star_bg_N" does not match here, because the digit must directly follow
                // "in_star_". Stars fill m_SprStar[0] and [1].
                m_SprStar[nNum] = spr;
            }

          

            if (patternFindItemCover.IsMatch(spr.name) == true)
            {
                m_SprItemCover = spr;
            }

            if (patternSheave0.IsMatch(spr.name) == true)
            {
                m_sprSheave_land_left = spr;
            }

            if (patternSheave1.IsMatch(spr.name) == true)
            {
                m_sprSheave_land_center = spr;
            }

            if (patternSheave2.IsMatch(spr.name) == true)
            {
                m_sprSheave_land_right = spr;
            }

            // Any "sheave_N" digit matches, and all of them share one field.
            if (patternSheavewheel.IsMatch(spr.name) == true)
            {
                m_sprSheave_wheel = spr;
            }

            if (patternSheaveshadow.IsMatch(spr.name) == true)
            {
                m_sprSheave_Shadow = spr;
            }

            if (patternRailHammer.IsMatch(spr.name) == true)
            {
                m_sprRailHammer = spr;
            }

            // "pang_0" fills the _c hammer sprite and "pang_1" fills the plain one.
            if (patternRailHammer_c.IsMatch(spr.name) == true)
            {
                m_sprRailHammer_c = spr;
            }


            if (patternRailOther.IsMatch(spr.name) == true)
            {
                m_sprRailOther = spr;
            }
        }

        // Drops the local reference to the loaded array; the sprites stay referenced by the
        // fields.
        sprAry = null;
    }
}
