/// <summary>
/// Indexes into CTextManager's label list (GetLabel) for the mail / notice popups.
/// </summary>
public enum emCPopupNotice3ManagerLabel
{
	Text = 0,
	Title = 1,
	BarGift = 2,
	BarRequest = 3,
}
