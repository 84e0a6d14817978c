/*
 * Plays intro music on this object's AudioSource; it switches clips only when the requested track
 * differs from the recorded one and follows the player's music setting.
 */
using UnityEngine;

public class CItroSoundManager : Singleton<CItroSoundManager>
{

    [HideInInspector]
    public enum BGM
    {
        NoBGM = -1,
        ItroBGM1,
    };
    //-------member var----------
    AudioSource _asBgm;
    public AudioClip m_acBgmIntro;
    //--------Private--------
    BGM _PlayBGM = BGM.NoBGM;

    private void Start()
    {        
        _asBgm = GetComponent<AudioSource>();
    }

    public void StopSound()
    {
        _asBgm.Stop();
        // Clearing the record lets the next PlayBGM start the same track again.
        _PlayBGM = BGM.NoBGM;
    }

    public void PlayBGM(BGM nIndex)
    {
        // A music setting of 0 turns any request into NoBGM, which plays a null clip and so leaves
        // the source silent.
        if (Singleton<MyPlayerPrefManager>.Instance.Get_SetupBGM() == 0)
        {
            nIndex = BGM.NoBGM;
        }

        if (_PlayBGM == nIndex)
            return;


        switch (nIndex)
        {
            case BGM.NoBGM:
                _asBgm.clip = null;
                break;

            case BGM.ItroBGM1:
                _asBgm.clip = m_acBgmIntro;
                break;
            default:
                break;
        }
        _asBgm.Play();
        _PlayBGM = nIndex;
    }

}
