/*
 * Tracks every board object on a grid of cells, so other code can ask what occupies a cell and
 * keep those answers current as objects are added, moved or removed. CSlot is one cell: it holds
 * one reference per kind of object, and each of its property setters links the assigned object
 * back to the cell through m_scrSlot. CSlotManager owns the 2D array of CSlot, a master list of
 * every CSlotBase and per-kind lists, plus running "bottom row" marks that only grow until reset.
 * The intended order is CorStart to allocate, AddSlotData for cells, AddSlotBaseData and
 * ChageDataSlotBase for objects, and CorDestroy to reset.
 */
using System;

using UnityEngine;

using System.Collections;
using System.Collections.Generic;
using System.Linq;



/// <summary>
/// One board cell: the objects stacked on it, its world position and its grid coordinates.
/// </summary>
[Serializable]
public class CSlot 
{

	/// <summary>
	/// Top-left corner of the cell in world space; GetCenterPos offsets from it.
	/// </summary>
	public Vector3 m_vecPos;
    [SerializeField]
    CDOil _scrBgLayer1;
    [SerializeField]
    CBear _scrBgLayer2;
    [SerializeField]
    CLayer _scrBgLayer3;

    [SerializeField]
    CBlock _scrBlock;
    /// <summary>
    /// Public field with no setter, so assigning it does not link the factory back to this cell.
    /// </summary>
    public CFactory  m_scrFactory;
    [SerializeField]
    CLayer  _scrLayer1;
    [SerializeField]
    CLayer  _scrLayer2;

    [SerializeField]
    CHoneyBlock _scrHoneyBlock;

    [SerializeField]
    CBlockMake _scrBlockMake;

    [SerializeField]
    CStatue _scrStatue;

    [SerializeField]
    CWater _scrWater;

    /// <summary>
    /// Assigned directly like m_scrFactory, so the oil and oil factory also get no back-link to
    /// this cell.
    /// </summary>
    public COil m_scrOil;
    public COilFactory m_scrOilFactory;

    //스왑 백업용
    public int  m_nX=-999 , m_nY=-999;

    public CSlot( )
    {
        Init();
    }

    /// <summary>
    /// Moves right and down by half a cell, so y falls as rows go down; with m_vecPos (2,-3) and a
    /// half size of 0.5 this gives (2.5,-3.5).
    /// </summary>
    public Vector3 GetCenterPos()
    {
        return new Vector3(m_vecPos.x + MyGameInfo.Instance.moveHalfSize, m_vecPos.y - MyGameInfo.Instance.moveHalfSize, 0);
    }

    /// <summary>
    /// Every property below follows one pattern: store the value, then point its m_scrSlot at this
    /// cell, skipping the link when the value is null.
    /// </summary>
    public CDOil m_scrBgLayer1
    {
        get { return _scrBgLayer1; }
        set
        {
            _scrBgLayer1 = value;
            if (_scrBgLayer1 != null)
            {
                _scrBgLayer1.m_scrSlot = this;
            }
        }
    }

    public CBear m_scrBgLayer2
    {
        get { return _scrBgLayer2; }
        set
        {
            _scrBgLayer2 = value;
            if (_scrBgLayer2 != null)
            {
                _scrBgLayer2.m_scrSlot = this;
            }
        }
    }

    public CLayer m_scrBgLayer3
    {
        get { return _scrBgLayer3; }
        set
        {
            _scrBgLayer3 = value;
            if (_scrBgLayer3 != null)
            {
                _scrBgLayer3.m_scrSlot = this;
            }
        }
    }

    public CBlock m_scrBlock
    {
        get { return _scrBlock; }
        set
        {
            _scrBlock = value;
            if (_scrBlock != null)
            {
                _scrBlock.m_scrSlot = this;
            }
        }
    }

    public CLayer m_scrLayer1
    {
        get { return _scrLayer1; }
        set
        {
            _scrLayer1 = value;
            if (_scrLayer1 != null )
            {
                _scrLayer1.m_scrSlot = this;
            }
        }
    }

    public CLayer m_scrLayer2
    {
        get { return _scrLayer2; }
        set
        {
            _scrLayer2 = value;
            if (_scrLayer2 != null)
            {
                _scrLayer2.m_scrSlot = this;
            }
        }
    }

    public CHoneyBlock m_scrHoneyBlock
    {
        get { return _scrHoneyBlock; }
        set
        {
            _scrHoneyBlock = value;
            if (_scrHoneyBlock != null)
            {
                _scrHoneyBlock.m_scrSlot = this;
            }
        }
    }

    public CBlockMake m_scrBlockMake
    {
        get { return _scrBlockMake; }
        set
        {
            _scrBlockMake = value;
            if (_scrBlockMake != null)
            {
                _scrBlockMake.m_scrSlot = this;
            }
        }
    }

    public CStatue m_scrStatue
    {
        get { return _scrStatue; }
        set
        {
            _scrStatue = value;
            if (_scrStatue != null)
            {
                _scrStatue.m_scrSlot = this;
            }
        }
    }

    public CWater m_scrWater
    {
        get { return _scrWater; }
        set
        {
            _scrWater = value;
            if (_scrWater != null)
            {
                _scrWater.m_scrSlot = this;
            }
        }
    }

    /// <summary>
    /// A cell counts as placed only when both coordinates have left the -999 sentinel that Init
    /// sets; AddSlotData uses the same test.
    /// </summary>
    public bool IsInPool()
    {
        if ( m_nX == -999 || m_nY == -999)
        {
            return false;
        }

        return true;
    }

    /// <summary>
    /// Goes through the properties for Layer1, Layer2 and HoneyBlock, but a null value makes their
    /// setters skip the back-link, so the result matches a plain field write.
    /// </summary>
    private void Init()
    {
        m_nX = -999;
        m_nY = -999;

        m_vecPos = new Vector3(0f, 0f, 0f);
        _scrBlock = null;
        m_scrFactory = null;
        m_scrLayer1 = null;
        m_scrLayer2 = null;
        m_scrOil = null;
        m_scrOilFactory = null;
        m_scrHoneyBlock = null;
        _scrBlockMake = null;
        _scrStatue = null;
    }

    /// <summary>
    /// True if any of twelve references is set: the three background layers, block, factory, both
    /// layers, oil, oil factory, honey block, block maker and statue; m_scrWater is not checked.
    /// </summary>
    public bool IsObjectExists()
    {
        bool bRe = false;
        if ( m_scrBgLayer1 != null )
        {
            bRe = true;
        }

        if (m_scrBgLayer2 != null) 
        {
            bRe = true;
        }

        if (m_scrBgLayer3 != null)
        {
            bRe = true;
        }

        if ( _scrBlock != null )
        {
            bRe = true;
        }

        if (m_scrFactory != null)
        {
            bRe = true;
        }
        if (m_scrLayer1 != null)
        {
            bRe = true;
        }
        if (m_scrLayer2 != null)
        {
            bRe = true;
        }
        if (m_scrOil != null)
        {
            bRe = true;
        }
        if (m_scrOilFactory != null)
        {
            bRe = true;
        }
        if (m_scrHoneyBlock != null )
        {
            bRe = true;
        }
        if (m_scrBlockMake != null)
        {
            bRe = true;
        }

        if (m_scrStatue != null)
        {
            bRe = true;
        }

        return bRe;
    }

    /// <summary>
    /// Same test as IsObjectExists, except that it leaves out both m_scrBgLayer1 and m_scrBgLayer2.
    /// </summary>
    public bool IsObjectExistsExclusionDOil()
    {
        bool bRe = false;
        if (m_scrBgLayer3 != null)
        {
            bRe = true;
        } 

        if (_scrBlock != null)
        {
            bRe = true;
        }

        if (m_scrFactory != null)
        {
            bRe = true;
        }
        if (m_scrLayer1 != null)
        {
            bRe = true;
        }
        if (m_scrLayer2 != null)
        {
            bRe = true;
        }
        if (m_scrOil != null)
        {
            bRe = true;
        }
        if (m_scrOilFactory != null)
        {
            bRe = true;
        }
        if (m_scrHoneyBlock != null)
        {
            bRe = true;
        }
        if (m_scrBlockMake != null)
        {
            bRe = true;
        }

        if (m_scrStatue != null)
        {
            bRe = true;
        }

        return bRe;
    }

    public bool IsExistsSpideWeb()
    {
        // Only Layer1 is checked for the spider-web kind; Layer2 is not consulted here.
        if (m_scrLayer1 != null && m_scrLayer1.emLayer1Kind == emBlockLayer1Kind.emBlockLayer1Kind_SpiderWeb)
        {
            return true;
        }

        return false;
    }

    public bool IsExistsDimensionOil()
    {
        if (m_scrBgLayer1 != null)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Either layer can carry the ChoCo kind, so both are checked, and the first match returns.
    /// </summary>
    public bool IsExistsWoodBox()
    {
        if (m_scrLayer1 != null && m_scrLayer1.emLayer1Kind == emBlockLayer1Kind.emBlockLayer1Kind_ChoCo)
        {
            return true;
        }

        if (m_scrLayer2 != null && m_scrLayer2.emLayer2Kind == emBlockLayer2Kind.emBlockLayer2Kind_ChoCo)
        {
            return true;
        }

        return false;
    }

    public bool IsExistsHoneyBlock()
    {
        if (m_scrHoneyBlock != null)
        {
            return true;
        }

        return false;
    }
    
    /// <summary>
    /// Only the block and the statue count here; layers, oil and the other kinds do not.
    /// </summary>
    public bool IsExistsMoveBlock()
    {
        if (_scrBlock != null)
        {
            return true;
        }

        if (m_scrStatue != null)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Checks background layer 1, block, factory, oil, oil factory, honey block, block maker and
    /// statue; layers 1 and 2, background layers 2 and 3, and water do not count.
    /// </summary>
    public bool IsExistsMoveFailBlock()
    {
        bool bRe = false;
 
        if (m_scrBgLayer1 != null)
        {
            bRe = true;
        } 

        if (_scrBlock != null)
        {
            bRe = true;
        }

        if (m_scrFactory != null)
        {
            bRe = true;
        }
   
        if (m_scrOil != null)
        {
            bRe = true;
        }
        if (m_scrOilFactory != null)
        {
            bRe = true;
        }
        if (m_scrHoneyBlock != null)
        {
            bRe = true;
        }
        if (m_scrBlockMake != null)
        {
            bRe = true;
        }

        if (m_scrStatue != null)
        {
            bRe = true;
        }

        return bRe;
    }

    /// <summary>
    /// Runs the same checks in the same order as IsExistsMoveFailBlock, but each later match
    /// overwrites the earlier one, so the last kind present wins. With a block and a honey block it
    /// returns the honey block; with a statue it always returns the statue. Returns null when none
    /// is set.
    /// </summary>
    public CSlotBase GetExistsMoveFailBlockInfo()
    {
        CSlotBase slotBase = null;

        if (m_scrBgLayer1 != null)
        {
            slotBase = m_scrBgLayer1;
        } 

        if (_scrBlock != null)
        {
            slotBase = _scrBlock;
        }

        if (m_scrFactory != null)
        {
            slotBase = m_scrFactory;
        }
   
        if (m_scrOil != null)
        {
            slotBase = m_scrOil;
        }
        if (m_scrOilFactory != null)
        {
            slotBase = m_scrOilFactory;
        }
        if (m_scrHoneyBlock != null)
        {
            slotBase = m_scrHoneyBlock;
        }
        if (m_scrBlockMake != null)
        {
            slotBase = m_scrBlockMake;
        }

        if (m_scrStatue != null)
        {
            slotBase = m_scrStatue;
        }

        return slotBase;
    }

}

/// <summary>
/// Singleton that owns the cell grid and the object lists for the current board.
/// </summary>
public class CSlotManager : SingletonNotCreate<CSlotManager>
{
    /// <summary>
    /// Per-position integer maps, sized nX_Max by nY_Max in CorStart, so they are larger than
    /// m_slots when the extra line-3 area is bigger.
    /// </summary>
    public int[,]   m_nBesrs;
    public int[,]   m_nIces;
    public int[,]   m_nDOils;
    public int[,]   m_nTiles;

	/// <summary>
	/// Indexed [x, y] with size nX by nY; entries stay null until AddSlotData fills them.
	/// </summary>
	public CSlot[,] m_slots;
 	/// <summary>
 	/// Master list of every registered object in insertion order; SelectSlotBaseData searches it
 	/// linearly.
 	/// </summary>
 	public List<CSlotBase> m_listCSlotBase = new List<CSlotBase>();
    public List<CBear> m_listCBear         = new List<CBear>();
	public List<CDOil> m_listCDOil         = new List<CDOil>();
    public List<CLayer> m_listIce          = new List<CLayer>();
    public List<CTile> m_listTile          = new List<CTile>();
    public List<CBlockMake> m_listBlockMake = new List<CBlockMake>();

	/// <summary>
	/// Size of m_slots; OutOfRangeSlots and OutOfRangeX test against these, not against nX_Max and
	/// nY_Max.
	/// </summary>
	int nX , nY;
    public int nX_Max , nY_Max;

    /// <summary>
    /// Row marks that only grow: nNowBottomY follows objects, nNow2BottomY follows cells, and
    /// nMaxBottomY takes nNow2BottomY when asked; -1 means nothing recorded yet.
    /// </summary>
    public int  nBeforeBottomY  = -1;
    public int  nNow2BottomY    = -1;
    public int  nNowBottomY     = -1;
    public int  nMaxBottomY     = -1;

    public List<CSlotBase> m_listMultiModeBoardStartSlot = new List<CSlotBase>();
    private int nMultiModeSetCount = 0;


    /// <summary>
    /// Reads the board size from the play info and allocates all grids; it yields once, so callers
    /// can run it as a coroutine step.
    /// </summary>
    public IEnumerator CorStart()
    {
        nMultiModeSetCount = 0;
        nX = MyGameInfo.mcd_playInfo.m_nBaseX;
        nY = MyGameInfo.mcd_playInfo.m_nBaseY;
        nNow2BottomY = -1;
        nNowBottomY = -1;
        nBeforeBottomY = -1;
        // Starts at 0, not -1 like the other marks, so SetBeforToMaxBottomY only raises it for
        // rows above zero.
        nMaxBottomY = 0;
		
		m_slots = new CSlot[nX , nY];
		
		// The array was just allocated, so every entry is already null; this only matters for the
		// loop bounds.
		InitSlots();


        // With a base of 9x10, a line-3 width of 11 and a line-3 height of 4, the maps become 11
        // wide and 14 tall.
        nX_Max = Mathf.Max(MyGameInfo.mcd_playInfo.m_nBaseX, MyGameInfo.mcd_playInfo.m_nLine3Width);
        nY_Max = MyGameInfo.mcd_playInfo.m_nBaseY + MyGameInfo.mcd_playInfo.m_nLine3Height;

		// The bear map is allocated only when the stage has bears, so m_nBesrs stays null
		// otherwise, for example after CorDestroy.
		if(MyGameInfo.mcd_playInfo.m_nBearCount > 0) m_nBesrs = new int[nX_Max , nY_Max];
       
        m_nDOils = new int[nX_Max, nY_Max];
        m_nIces = new int[nX_Max, nY_Max];
        m_nTiles = new int[nX_Max, nY_Max];


        yield return 0;
    }

    /// <summary>
    /// Clears every list and drops the arrays; nX and nY keep their values, so InitSlots runs
    /// before m_slots is set to null and still has valid bounds.
    /// </summary>
    public IEnumerator CorDestroy()
    {
        nNow2BottomY = -1;
        nNowBottomY = -1;
        nBeforeBottomY = -1;
        nMaxBottomY = 0;
        m_listCSlotBase.Clear();
		
		
		InitSlots();
        m_slots = null;
		
		m_nBesrs    = null;
		m_nDOils    = null;
		m_nIces     = null;
		m_nTiles    = null;
		
        m_listCBear.Clear();
        m_listCDOil.Clear();
        m_listIce.Clear();
        m_listTile.Clear();
        m_listBlockMake.Clear();
        m_listMultiModeBoardStartSlot.Clear();

        yield return 0;
    }

	void InitSlots()
	{
        for (int x = 0; x < nX; x++)
        {
            for (int y = 0; y < nY;  y++)
            {
                m_slots[x, y] = null;
            }
        }
	}

	/// <summary>
	/// No bounds check: callers must pass coordinates that OutOfRangeSlots accepts, and must handle
	/// null for cells that were never added.
	/// </summary>
	public CSlot SelectSlotData(int x, int y)
	{
		return m_slots[x , y];
	}
     
    /// <summary>
    /// Several objects can share a cell, for example a block and a layer, so this returns the
    /// earliest one registered at (x, y), or null if there is none.
    /// </summary>
    public CSlotBase SelectSlotBaseData(int x, int y)
    {
        CSlotBase goRe = null;

        var info = from data in m_listCSlotBase
                   where (data.m_nX == x && data.m_nY == y)
                   select data;
        foreach (CSlotBase var in info)
        {
            goRe = var;

            break;
        }

        return goRe;
    }

	/// <summary>
	/// Registers an object in the lists and raises nNowBottomY; it does not place the object into
	/// m_slots, which ChageDataSlotBase does. Adding the same object twice leaves two entries.
	/// </summary>
	public void AddSlotBaseData(CSlotBase slotBase)
	{
        if (slotBase == null)
        {
            return;
        }

        // In new stage type 3, a tile or dimension oil in column 0 on row 24, 48 and so on marks
        // where a stacked board section starts; row 0 is excluded.
        if (  MyGameInfo.mcd_playInfo.m_nNewStageType == 3)
        {
            if (slotBase.m_nY != 0 && slotBase.m_nX == 0 && slotBase.m_nY % 24 == 0)
            { 
                if (slotBase.m_emSlotType == emSlotType.emSlotTypeCTile || slotBase.m_emSlotType == emSlotType.emSlotTypeCDOil)
                {
                    nMultiModeSetCount++;

                    CSlotManager.Instance.m_listMultiModeBoardStartSlot.Add(slotBase);
                }
            }
        }

		m_listCSlotBase.Add(slotBase);

        if (slotBase.m_emSlotType == emSlotType.emSlotTypeCBear)
        {
            m_listCBear.Add((CBear)slotBase);
        }

        if (slotBase.m_emSlotType == emSlotType.emSlotTypeCDOil)
        {
            m_listCDOil.Add((CDOil)slotBase);
        }

        if (slotBase.m_emSlotType == emSlotType.emSlotTypeCLayer)
        {
            CLayer slotLayer = (CLayer)slotBase;
            // Only index-3 layers go into the ice list, matching the m_scrBgLayer3 slot that
            // SetSlotData uses for them.
            if (slotLayer.LayerIndex == 3)
            {
                m_listIce.Add((CLayer)slotBase);
            }
        }

        if (slotBase.m_emSlotType == emSlotType.emSlotTypeCBlockMake)
        {
            m_listBlockMake.Add((CBlockMake)slotBase);
        }

        if (slotBase.m_emSlotType == emSlotType.emSlotTypeCTile)
        {
            m_listTile.Add((CTile)slotBase);
        }

        SetNowBottomY(slotBase.m_nY);
	}

	/// <summary>
	/// Slots that still have the -999 sentinel, or that fall outside the grid, are ignored without
	/// any error.
	/// </summary>
	public void AddSlotData(CSlot slot)
	{
		if(slot.m_nX == -999 || slot.m_nY == -999) return;
		
		if(!OutOfRangeSlots(slot.m_nX, slot.m_nY))
		{
            m_slots[slot.m_nX, slot.m_nY] = slot;

            SetBeforeBottomY(slot.m_nY);
		}
	}



    /// <summary>
    /// Unlike AddSlotBaseData, this skips the multi-mode check and the bottom-row update, and for a
    /// bear it also places the bear in its cell. The target cell must already exist in m_slots, or
    /// the assignment throws.
    /// </summary>
    public void AddSlotBaseDataInBearController(CSlotBase slotBase)
    {
        if (slotBase == null)
        {
            return;
        }

        m_listCSlotBase.Add(slotBase);
        if (slotBase.m_emSlotType == emSlotType.emSlotTypeCBear)
        {
            m_listCBear.Add((CBear)slotBase);

            if (!OutOfRangeSlots(slotBase.m_nX, slotBase.m_nY))
            {
                m_slots[slotBase.m_nX, slotBase.m_nY].m_scrBgLayer2 = (CBear)slotBase;
            }
        }
    }

	/// <summary>
	/// Moves an object from the cell it is linked to into the cell at its current coordinates. The
	/// removal must come first, because SetSlotData reassigns m_scrSlot through the cell setters,
	/// and clearing afterwards would empty the new cell instead.
	/// </summary>
	public void ChageDataSlotBase(CSlotBase slotBase)
	{
        //1. SLot에 있는 정보 삭제
        if (slotBase.m_scrSlot != null && !OutOfRangeSlots(slotBase.m_beforeX, slotBase.m_beforeY))
        {
            // The range test uses m_beforeX and m_beforeY, but RemoveSlotData clears through the
            // cell stored in m_scrSlot.
            RemoveSlotData(slotBase);
        }

        //2. 새로운 Slot에 추가
        if (!OutOfRangeSlots(slotBase.m_nX, slotBase.m_nY))
        {
            SetSlotData(slotBase);
        }

        SetNowBottomY(slotBase.m_nY);
	}

    /// <summary>
    /// Places the object in its cell through the CSlot setters, which also link it back. A factory,
    /// a kind with no case such as a tile, and a layer index other than 1 to 3 are left out of the
    /// grid. The cell must already exist.
    /// </summary>
    private void SetSlotData(CSlotBase slotBase)
    {
        switch (slotBase.m_emSlotType)
        {
            case emSlotType.emSlotTypeCBlock:
                m_slots[slotBase.m_nX, slotBase.m_nY].m_scrBlock = (CBlock)slotBase;
                break;

            case emSlotType.emSlotTypeCLayer:
                CLayer slotLayer = (CLayer)slotBase;
                switch (slotLayer.LayerIndex)
                {
                    case 1:
                        m_slots[slotBase.m_nX, slotBase.m_nY].m_scrLayer1 = slotLayer;
                        break;
                    case 2:
                        m_slots[slotBase.m_nX, slotBase.m_nY].m_scrLayer2 = slotLayer;
                        break;
                    case 3:
                        m_slots[slotBase.m_nX, slotBase.m_nY].m_scrBgLayer3 = slotLayer;
                        break;
                }
                break;

            case emSlotType.emSlotTypeCBear:
                m_slots[slotBase.m_nX, slotBase.m_nY].m_scrBgLayer2 = (CBear)slotBase;
                break;

            case emSlotType.emSlotTypeCOil:
                m_slots[slotBase.m_nX, slotBase.m_nY].m_scrOil = (COil)slotBase;
                break;

            case emSlotType.emSlotTypeCFactory:
                break;

            case emSlotType.emSlotTypeCDOil:
                m_slots[slotBase.m_nX, slotBase.m_nY].m_scrBgLayer1 = (CDOil)slotBase;
                break;

            case emSlotType.emSlotTypeCHoneyBlock:
                m_slots[slotBase.m_nX, slotBase.m_nY].m_scrHoneyBlock = (CHoneyBlock)slotBase;
                break;

            case emSlotType.emSlotTypeCBlockMake:
                m_slots[slotBase.m_nX, slotBase.m_nY].m_scrBlockMake = (CBlockMake)slotBase;
                break;

            case emSlotType.emSlotTypeCStatue:
                m_slots[slotBase.m_nX, slotBase.m_nY].m_scrStatue = (CStatue)slotBase;
                break;

            case emSlotType.emSlotTypeCWater:
                m_slots[slotBase.m_nX, slotBase.m_nY].m_scrWater = (CWater)slotBase;
                break;

        }
    }

    /// <summary>
    /// Clears the cell first, while m_scrSlot is still set, then drops the object from every list;
    /// List.Remove on an absent entry just returns false.
    /// </summary>
    public void RemoveDataSlotBase(CSlotBase slotBase)
    {
        //1. SLot에 있는 정보 삭제
        if (slotBase.m_scrSlot != null)
        {
            RemoveSlotData(slotBase);
        }

        //2. SlotBase에 있는 정보 삭제
        m_listCSlotBase.Remove(slotBase);
        if (slotBase.m_emSlotType == emSlotType.emSlotTypeCBear)
        {
            m_listCBear.Remove((CBear)slotBase);
        }

        if ( slotBase.m_emSlotType == emSlotType.emSlotTypeCDOil)
        {
            m_listCDOil.Remove((CDOil)slotBase);
        }

        if (slotBase.m_emSlotType == emSlotType.emSlotTypeCLayer)
        {
            CLayer slotLayer = (CLayer)slotBase;
            if (slotLayer.LayerIndex == 3)
            {
                m_listIce.Remove((CLayer)slotBase);
            }
        }

        if (slotBase.m_emSlotType == emSlotType.emSlotTypeCTile)
        {
            m_listTile.Remove((CTile)slotBase);
        }

        if (slotBase.m_emSlotType == emSlotType.emSlotTypeCBlockMake)
        {
            m_listBlockMake.Remove((CBlockMake)slotBase);
        }
    }

    /// <summary>
    /// A null write skips the back-link, so the removed object keeps its old m_scrSlot reference.
    /// </summary>
    private void RemoveSlotData(CSlotBase slotBase)
    {
        switch (slotBase.m_emSlotType)
        {
            case emSlotType.emSlotTypeCBlock:
                // A block is cleared only if the cell still holds this block, because another
                // block may already have moved in. The other kinds are cleared without this check.
                if (slotBase.m_scrSlot.m_scrBlock == slotBase)
                {
                    slotBase.m_scrSlot.m_scrBlock = null;
                }
                break;

            case emSlotType.emSlotTypeCLayer:
                CLayer slotLayer = (CLayer)slotBase;
                switch (slotLayer.LayerIndex)
                {
                    case 1:
                        slotBase.m_scrSlot.m_scrLayer1 = null;
                        break;
                    case 2:
                        slotBase.m_scrSlot.m_scrLayer2 = null;
                        break;
                    case 3:
                        slotBase.m_scrSlot.m_scrBgLayer3 = null;
                        break;
                }
                break;

            case emSlotType.emSlotTypeCBear:
                slotBase.m_scrSlot.m_scrBgLayer2 = null;
                break;

            case emSlotType.emSlotTypeCOil:
                slotBase.m_scrSlot.m_scrOil = null;
                break;

            case emSlotType.emSlotTypeCFactory:
                break;

            case emSlotType.emSlotTypeCDOil:
                // A dimension oil is cleared only if its previous row was on the board, that is
                // not negative.
                if (slotBase.m_beforeY >= 0)
                {
                    slotBase.m_scrSlot.m_scrBgLayer1 = null;
                }
                break;

            case emSlotType.emSlotTypeCHoneyBlock:
                slotBase.m_scrSlot.m_scrHoneyBlock = null;
                break;

            case emSlotType.emSlotTypeCBlockMake:
                slotBase.m_scrSlot.m_scrBlockMake = null;
                break;

            case emSlotType.emSlotTypeCStatue:
                slotBase.m_scrSlot.m_scrStatue = null;
                break;

            case emSlotType.emSlotTypeCWater:
                slotBase.m_scrSlot.m_scrWater = null;
                break;

        }
    }


    /// <summary>
    /// Bounds are inclusive of 0 and exclusive of nX and nY: with nX of 9, x of 8 is in range and x
    /// of 9 is out.
    /// </summary>
    public bool OutOfRangeSlots(int x, int y)
    {
        if (x < 0 || y < 0)
        {
            return true;
        }
        if (x >= nX || y >= nY)
        {
            return true;
        }

        return false;
    }

    public bool OutOfRangeX(int x)
    {
        if (x < 0 )
        {
            return true;
        }
        if (x >= nX)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// The row limit is nNowBottomY and is inclusive; while it is still -1, every row counts as out
    /// of range.
    /// </summary>
    public bool OutOfRangeShaveY(int x, int y)
    {
        if (x < 0 || y < 0)
        {
            return true;
        }
        if (x >= nX || y > nNowBottomY )
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Same test with a row limit supplied by the caller in place of nNowBottomY.
    /// </summary>
    public bool OutOfRangeShaveY(int x, int y , int MaxY)
    {
        if (x < 0 || y < 0)
        {
            return true;
        }
        if (x >= nX || y > MaxY)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Raises nNow2BottomY; AddSlotData calls it for each cell it adds.
    /// </summary>
    private void SetBeforeBottomY(int y)
    {
        if ( nNow2BottomY < y)
        {
            nNow2BottomY = y;
        }
    }

    private void SetNowBottomY(int y)
    {
        if (nNowBottomY < y)
        {
            nNowBottomY = y;
        }
    }

    /// <summary>
    /// Copies the object bottom row into the cell bottom row, which can lower it, unlike the
    /// raising setters.
    /// </summary>
    public void SetBeforBottomYtoNewBottomY()
    {
        nNow2BottomY = nNowBottomY;
    }

    /// <summary>
    /// Raises nMaxBottomY to nNow2BottomY, so it only ever grows until CorStart or CorDestroy
    /// resets it to 0.
    /// </summary>
    public void SetBeforToMaxBottomY()
    {
        if (nMaxBottomY < nNow2BottomY)
        {
            nMaxBottomY = nNow2BottomY;
        }
    }

   
}
