// Stand-in for TextMesh Pro (TMPro, asset-store plug-in of that time): TextMeshProFont and
// VertexGradient, called members only. Nothing is drawn.
using UnityEngine;

namespace TMPro
{
	/// <summary>
	/// A TextMesh Pro font asset (loaded from Resources or an asset bundle).
	/// </summary>
	public class TextMeshProFont : ScriptableObject
	{
	}

	/// <summary>
	/// The four corner colours of a text gradient.
	/// </summary>
	[System.Serializable]
	public struct VertexGradient
	{
		public VertexGradient(Color color0, Color color1, Color color2, Color color3)
		{
		}
	}
}
