// Stand-in for NGUI (asset-store plug-in): RealTime, called members only.
using UnityEngine;

/// <summary>
/// Time that ignores Time.timeScale: the engine's unscaled clock.
/// </summary>
public static class RealTime
{
	/// <summary>Seconds since start-up, not slowed or paused by timeScale.</summary>
	public static float time { get { return Time.realtimeSinceStartup; } }

	/// <summary>Unscaled seconds since the last frame.</summary>
	public static float deltaTime { get { return Time.unscaledDeltaTime; } }
}
