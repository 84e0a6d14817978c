// Stand-in for the publisher SDK (NM*): NMUsePush, the push setting of one notification id, called members only.
using System;

public class NMUsePush
{
	int m_nNotificationID;
	bool m_bUse;

	internal NMUsePush(int nNotificationID, bool bUse)
	{
		m_nNotificationID = nNotificationID;
		m_bUse = bUse;
	}

	public int NotificationID
	{
		get { return m_nNotificationID; }
	}

	public bool IsUse
	{
		get { return m_bUse; }
	}
}
