// Stand-in for FXMaker / NcEffect (IGSoft, asset-store plug-in): NcUvAnimation, called members
// only. The component scrolls its renderer's texture offset by its scroll speed per second; here
// nothing is drawn, so it only moves the offset the game reads (m_fOffsetY) on the frame loop.
using UnityEngine;

public class NcUvAnimation : MonoBehaviour
{
	public float m_fScrollSpeedY = 0f;
	public float m_fOffsetY = 0f;

	private void Update()
	{
		m_fOffsetY += m_fScrollSpeedY * Time.deltaTime;
	}
}
