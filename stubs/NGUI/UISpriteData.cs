// Stand-in for NGUI (asset-store plug-in): UISpriteData, called members only.

/// <summary>
/// One sprite of an atlas: its name and its size in pixels.
/// </summary>
[System.Serializable]
public class UISpriteData
{
	public string name = "Sprite";
	public int width = 0;
	public int height = 0;
}
