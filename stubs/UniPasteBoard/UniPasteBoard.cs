// Stand-in for UniPasteBoard (clipboard plug-in for iOS/Android): SetClipBoardString, called
// members only. The text is kept in the process's own clipboard, as the device's would keep it.
public static class UniPasteBoard
{
	private static string s_strClipBoard = "";

	public static void SetClipBoardString(string text)
	{
		s_strClipBoard = text ?? "";
		UnityEngine.Debug.Log("UniPasteBoard: copied " + s_strClipBoard.Length + " characters to the clipboard.");
	}
}
