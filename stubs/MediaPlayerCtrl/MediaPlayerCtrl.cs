// Stand-in for Easy Movie Texture (asset-store video plug-in for iOS/Android): MediaPlayerCtrl,
// called members only. There is no video decoder here: a started video has no frames to show,
// so on the next frame it reaches its end and OnEnd is called, as after the last frame of a
// clip. Stop ends playback without calling OnEnd.
using UnityEngine;

public class MediaPlayerCtrl : MonoBehaviour
{
	public delegate void VideoEnd();

	public VideoEnd OnEnd;

	private enum MEDIAPLAYER_STATE
	{
		NOT_READY = 0,
		READY = 1,
		END = 2,
		PLAYING = 3,
		PAUSED = 4,
		STOPPED = 5,
		ERROR = 6,
	}

	private MEDIAPLAYER_STATE m_CurrentState = MEDIAPLAYER_STATE.NOT_READY;

	public void Play()
	{
		m_CurrentState = MEDIAPLAYER_STATE.PLAYING;
	}

	public void Stop()
	{
		m_CurrentState = MEDIAPLAYER_STATE.STOPPED;
	}

	private void Update()
	{
		if (m_CurrentState != MEDIAPLAYER_STATE.PLAYING) return;

		// The clip has no frames here, so playing reaches the end at once.
		m_CurrentState = MEDIAPLAYER_STATE.END;
		if (OnEnd != null) OnEnd();
	}
}
