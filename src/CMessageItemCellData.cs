/*
 * Holds one mail or message row for a reusable list cell: its index, tab, popup friend type and
 * mail record, plus text fields taken from the mail. Every field is stored as a string. Each has a
 * str property for raw access, and the numeric ones also have an i property that parses on read
 * and writes the number back as decimal text.
 */
using System;

public class CMessageItemCellData : IReuseCellData
{		
	/// <summary>
	/// Backing field for Index; it is public, so it can also be set directly.
	/// </summary>
	public int                      m_Index = 0;
	public Map_Define.emMessageTab  mMessageTab = Map_Define.emMessageTab.emMessageTab_Present;
    public Map_Define.emPopupFriendType mPopupFriendType = Map_Define.emPopupFriendType.emPopupFriendType_Friend;
	public CFileManger.mcd_Mail     mMailInfo;

	private string  _Mail_Num;
	
	private string  _Item_Type;
	
	private string  _Item_Time;
	
	private string  _SendUser_DBNum;
	
	private string  _SendUser_Name;
	
	private string  _Message;
	
	private string  _ItemCount;

    private string  _Send_FBID;	
    private string  _ItemKind;
    private string _Valid_Time;

	public int Index
	{
		get	{
			return this.m_Index;
		}
		set	{
			this.m_Index = value;
		}
	}
	
	public string strMail_Num {
		get	{
			return this._Mail_Num;
		}
		set	{
			this._Mail_Num = value;
		}
	}
	
	/// <summary>
	/// Parsing happens on every read, so a null value throws ArgumentNullException, empty or
	/// non-numeric text throws FormatException, and values beyond int range throw
	/// OverflowException.
	/// </summary>
	public int iMail_Num {
		get	{
			return int.Parse(this._Mail_Num);
		}
		set	{
			// Concatenating with the empty string turns the number into text, e.g. 42 becomes
			// "42", which the str property then returns.
			this._Mail_Num = string.Empty + value;
		}
	}
	
	public string strItem_Type {
		get	{
			return this._Item_Type;
		}
		set	{
			this._Item_Type = value;
		}
	}
	
	public int iItem_Type {
		get	{
			return int.Parse(this._Item_Type);
		}
		set	{
			this._Item_Type = string.Empty + value;
		}
	}
	
	public string strItem_Time {
		get	{
			return this._Item_Time;
		}
		set	{
			this._Item_Time = value;
		}
	}
	
	public int iItem_Time {
		get	{
			return int.Parse(this._Item_Time);
		}
		set	{
			this._Item_Time = string.Empty + value;
		}
	}
	
	public string strSendUser_DBNum {
		get	{
			return this._SendUser_DBNum;
		}
		set	{
			this._SendUser_DBNum = value;
		}
	}
	
	public int iSendUser_DBNum {
		get	{
			return int.Parse(this._SendUser_DBNum);
		}
		set	{
			this._SendUser_DBNum = string.Empty + value;
		}
	}
	
	/// <summary>
	/// Sender name, message and strSend_FBID are text only and have no parsing property.
	/// </summary>
	public string strSendUser_Name {
		get	{
			return this._SendUser_Name;
		}
		set	{
			this._SendUser_Name = value;
		}
	}
	
	public string strMessage {
		get	{
			return this._Message;
		}
		set	{
			this._Message = value;
		}
	}
	
	public string strItemCount {
		get	{
			return this._ItemCount;
		}
		set	{
			this._ItemCount = value;
		}
	}
	
	public int iItemCount {
		get	{
			return int.Parse(this._ItemCount);
		}
		set	{
			this._ItemCount = string.Empty + value;
		}
	}

    public string strSend_FBID
    {
        get
        {
            return this._Send_FBID;
        }
        set
        {
            this._Send_FBID = value;
        }
    }

    public string strItemKind {
        get {
            return this._ItemKind;
        }
        set {
            this._ItemKind = value;
        }
    }
    
    public int iItemKind {
        get {
            return int.Parse(this._ItemKind);
        }
        set {
            this._ItemKind = string.Empty + value;
        }
    }

    /// <summary>
    /// Valid time is kept as text, like item time; its i property reads it as a plain integer, and
    /// no unit is implied here.
    /// </summary>
    public string strValidTime {
        get {
            return this._Valid_Time;
        }
        set {
            this._Valid_Time = value;
        }
    }
    
    public int iValidTime {
        get {
            return int.Parse(this._Valid_Time);
        }
        set {
            this._Valid_Time = string.Empty + value;
        }
    }
    
}
