/*
 * Plays game sound effects and background music through two AudioSources: one on this object for
 * effects and one on ObjBGM for music. PlayOneShot is the entry point for effects. It checks the
 * player's effect setting, then either plays a clip at once or passes it to a small coroutine that
 * uses a shared bool flag to drop repeat requests for a short window. PlayBGM applies the music
 * volume setting and, for Game1, starts a coroutine that cycles through BGM_Games. Start must run
 * before any play call, because it fills both AudioSource fields.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class CInfinitySoundManager : SingletonNotCreate<CInfinitySoundManager>
{
    /// <summary>
    /// Each member selects one case in PlayOneShot; the last three members read the boss voice
    /// fields below.
    /// </summary>
    public enum EFFECT_SOUND{
        SE_BlockChange = 0,
        SE_BlockDown,
        SE_BlockMove,
        SE_Combos,
        SE_Combo,
        SE_ComboCount,
        SE_Landing,
        SE_BlockBomb,
        SE_SetComboBoom,
        SE_ComboBoom_Destroy,
        SE_ITEM_fxBim,
        SE_ITEM_1ton,
        SE_ITEM_1tonDelect,
        SE_voice_redyGo,
        SE_voice_gameOver,
        SE_voice_LevelUp,
        SE_voice_speedUp,
        SE_voice_bonusTime,
        SE_voice_gameClear,
        SE_warning,
        SE_floorblock,
        SE_BossWinScore,
        SE_voice_boss_Damage,   //미니보스 sound
        SE_voice_boss_Attack2,  //보스 공격2 sound
        SE_voice_boss_Attack1,  //보스 공격1 sound
    };
    /// <summary>
    /// NoBGM clears the music clip and stops the rotation coroutine; Game1 starts the rotation over
    /// BGM_Games.
    /// </summary>
    public enum BGM{       
        NoBGM = -1,
        Game1 = 0
    };
    
    /// <summary>
    /// 보스 음성
    /// </summary>
    public AudioClip[] SE_voice_boss_Damage;
    /// <summary>
    /// PlayOneShot plays only element 0 of this array and of SE_voice_boss_Damage, so each needs at
    /// least one entry.
    /// </summary>
    public AudioClip[] SE_voice_boss_Attack2;
    public AudioClip SE_voice_boss_Attack1;

    /// <summary>
    /// SE사운드 잠시 락을 건다
    /// </summary>
	[HideInInspector]
    public bool isKeyPlayLock;


    /// <summary>
    /// Start fills this from this object's AudioSource, replacing any Inspector value; effects play
    /// on it through PlayOneShot, so overlapping effects do not cut each other off.
    /// </summary>
    public AudioSource SoundSource;
    /// <summary>
    /// Start takes this from ObjBGM; music uses its clip and volume, so StopBGM and the music
    /// setting affect only this source.
    /// </summary>
    public AudioSource SoundSourceBGM;

    public AudioClip SE_BlockChange;    //블럭회전
    public AudioClip SE_BlockDown;		//블럭내리기
    public AudioClip SE_BlockMove;      //블럭이동
    /// <summary>
    /// PlayCombos plays these in order using indexCombos; PlayLastBoomShot indexes this array
    /// directly.
    /// </summary>
    public AudioClip[] SE_Combos;
    public AudioClip SE_Combo;          //1개~2개 콤보
    public AudioClip SE_ComboCount;
    public AudioClip SE_Landing;		//마지막 블럭라인 넘겼을때 

    public AudioClip SE_BlockBomb;		//폭탄 블럭삭제 
    public AudioClip SE_SetComboBoom;	//콤보 폭탄
    public AudioClip SE_ComboBoom_Destroy;

    public AudioClip SE_ITEM_fxBim;
    public AudioClip SE_ITEM_1ton;
    public AudioClip SE_ITEM_1tonDelect;

    public AudioClip SE_voice_redyGo;
    public AudioClip SE_voice_gameOver;
    public AudioClip SE_voice_LevelUp;  // 성공했을때
    public AudioClip SE_voice_speedUp;  // 레벨업.
    public AudioClip SE_voice_bonusTime;
    public AudioClip SE_voice_gameClear;

	public AudioClip SE_warning;
	public AudioClip SE_floorblock;
	public AudioClip SE_BossWinScore;	//출제어에 도달했을때 

    /// <summary>
    /// CorLoopBgmThree cycles through these tracks; the array needs at least one element before
    /// Game1 is requested, and null entries are skipped.
    /// </summary>
    public AudioClip[] BGM_Games;

    public GameObject ObjBGM;
    //--------Private--------
    BGM m_PlayBGM = BGM.NoBGM;
    /// <summary>
    /// Handle to the running rotation coroutine, kept so that PlayBGM(NoBGM) can stop it.
    /// </summary>
    Coroutine m_BgmLoop;
    /// <summary>
    /// PlayBGM, PlayOneShot and PlayLastBoomShot return at once while this is false.
    /// </summary>
    bool isPlay = true;
    [HideInInspector]
    public BGM BGM_Current = BGM.NoBGM;

    /// <summary>
    /// Index in SE_Combos of the next combo clip; PlayCombos advances it and wraps it back to 0.
    /// </summary>
    public int indexCombos;
    /// <summary>
    /// True during the 0.1-second window after a combo request; other combo requests in that window
    /// still play but do not advance indexCombos.
    /// </summary>
    public bool isPlayCombo;

    /// <summary>
    /// Each flag below gates one throttle coroutine. True means the next request plays; after a
    /// play the flag stays false for that coroutine's wait.
    /// </summary>
    public bool isWaterLanding = true;
    public bool isBlockCrush = true;
    public bool isPlayLanding = true;
    public bool isDelayShot = true;
    public bool isFlyStarDelayShot = true;
    public bool isVoiceDelayShot = true;
    public bool isVoiceDelayShot2 = true;
    public bool isBossVoice = true;
    public bool isBossBlock = true;
    public bool ismBossVoice = true;
    public bool isStarMission = true;
    public bool isStarCoin = true;
    public bool isStarLeftRight = true;

    /// <summary>
    /// Drops this component's references to the effect and voice clips, then asks Unity to unload
    /// assets that nothing references, so these clips can be freed if no other object holds them.
    /// </summary>
    void OnDestroy()
    {
        SE_BlockChange = null;
        SE_BlockDown = null;
        SE_BlockMove = null;
        SE_Combos = null;
        SE_Combo = null;
        SE_ComboCount = null;
        SE_Landing = null;
        SE_BlockBomb = null;
        SE_SetComboBoom = null;
        SE_ComboBoom_Destroy = null;
        SE_ITEM_fxBim = null;
        SE_ITEM_1ton = null;
        SE_ITEM_1tonDelect = null;
        SE_voice_redyGo = null;
        SE_voice_gameOver = null;
        SE_voice_LevelUp = null;
        SE_voice_speedUp = null;
        SE_voice_bonusTime = null;
        SE_voice_gameClear = null;
        SE_warning = null;
        SE_floorblock = null;
        SE_BossWinScore = null;
        SE_voice_boss_Damage = null;
        SE_voice_boss_Attack2 = null;
        SE_voice_boss_Attack1 = null;

        Resources.UnloadUnusedAssets();
    }

    /// <summary>
    /// ObjBGM must be assigned and must carry an AudioSource, or the second lookup fails; clearing
    /// isKeyPlayLock lets movement sounds play from the start.
    /// </summary>
    private void Start()
    {
        SoundSource = GetComponent<AudioSource>();
        SoundSourceBGM = ObjBGM.GetComponent<AudioSource>();
        isKeyPlayLock = false;
    }




    public void StopSound()
    {
        SoundSource.Stop();
    }

    /// <summary>
    /// Pauses by muting instead of stopping: volume goes to 0 or back to 0.25 while the clip keeps
    /// running, so CorLoopBgmThree still sees it playing and the track position is kept.
    /// </summary>
    public void StopBGM(bool isPause)
    {
        if (isPause == true)
        {
            SoundSourceBGM.volume = 0.0f;
        }
        else
        {
            SoundSourceBGM.volume = 0.25f;
        }
    }

    public void PlayBGM(BGM nIndex)
    {
        if (isPlay == false)
            return;
        
        // The volume setting is applied before the same-track check, so calling again with the
        // current track still picks up a changed setting; a setting of 0 mutes the music but does
        // not stop it.
        if (Singleton<MyPlayerPrefManager>.Instance.Get_SetupBGM() == 0)
        {
            SoundSourceBGM.volume = 0.0f;
        }
        else
        {
            SoundSourceBGM.volume = 0.25f;   
        }

        // A request for the track already recorded in m_PlayBGM ends here, so Game1 never gets a
        // second rotation coroutine while one is tracked.
        if (m_PlayBGM == nIndex)
            return;


        switch (nIndex)
        {
            case BGM.NoBGM:
                if (m_BgmLoop != null)
                {
                    // The rotation is stopped first; otherwise its next poll would find the source
                    // idle, assign a clip and start the music again.
                    StopCoroutine(m_BgmLoop);
                    m_BgmLoop = null;
                }
                SoundSourceBGM.clip = null;
                SoundSourceBGM.Play();
                break;

            case BGM.Game1:
                // BGM_Current records the started track and is not reset when NoBGM is requested.
                BGM_Current = nIndex;
                m_BgmLoop = StartCoroutine(CorLoopBgmThree());
                break;
        }

        m_PlayBGM = nIndex;
    }
    /// <summary>
    /// Works as a poll-based playlist. Looping is off, so isPlaying turns false when a clip ends,
    /// and every 0.1 seconds an idle source gets the next clip. Each index plays twice before the
    /// playlist moves on. Trace with three tracks starting at count 1: track 1 plays (loopCount 1),
    /// track 1 plays again (loopCount 2), then loopCount resets and track 2 plays; after index 2,
    /// count wraps to 0.
    /// </summary>
    IEnumerator CorLoopBgmThree()
    {

        // The int form of Random.Range excludes its upper bound, so the start is any valid index;
        // an empty array gives 0 and fails on the first lookup.
        int count = Random.Range(0, BGM_Games.Length);
        SoundSourceBGM.loop = false;
        int loopCount = 0;
        while (true)
        {

            if (!SoundSourceBGM.isPlaying)
            {
                if (loopCount >= 2)
                {
                    loopCount = 0;
                    count++;
                }

                if (count > BGM_Games.Length - 1)
                {
                    count = 0;
                }

                // A null slot plays nothing but still adds to loopCount, so it is passed over
                // after two polls.
                if (BGM_Games[count] != null)
                {
                    SoundSourceBGM.clip = BGM_Games[count];
                    SoundSourceBGM.Play();
                }
                loopCount++;
            }
            yield return new WaitForSeconds(0.1f);
        }
    }
    /// <summary>
    /// Plays a combo clip by explicit index, with no effect-setting check and no throttle; nIndex
    /// must lie within SE_Combos.
    /// </summary>
    public void PlayLastBoomShot(int nIndex)
    {
        if (isPlay == false)
            return;

        SoundSource.PlayOneShot(SE_Combos[nIndex]);
    }


    public void PlayOneShot(EFFECT_SOUND nIndex)
    {        
        if (isPlay == false)
            return;

        // With effects turned off, a combo request still runs PlayCombos without sound, so
        // indexCombos keeps advancing and the combo sequence stays in step; every other request is
        // dropped.
        if (Singleton<MyPlayerPrefManager>.Instance.Get_SetupEffect() == 0)
        {
            if (nIndex == EFFECT_SOUND.SE_Combos)
            {
                StartCoroutine(PlayCombos(false));
            }
            return;
        }


        SoundSource.loop = false;

        switch (nIndex)
        {
            case EFFECT_SOUND.SE_BlockChange:
                // isKeyPlayLock silences only the three movement sounds: rotate, move and drop.
                if (isKeyPlayLock)
                {
                    return;
                }
                
                SoundSource.PlayOneShot(SE_BlockChange);
                break;
            case EFFECT_SOUND.SE_BlockMove:
                if (isKeyPlayLock)
                {
                    return;
                }
                
                // Block moves go through CorStarLeftRight, so any move within 0.1 seconds of a
                // move that played is dropped.
                StartCoroutine(CorStarLeftRight(SE_BlockMove));
                break;
            case EFFECT_SOUND.SE_BlockDown:
                if (isKeyPlayLock)
                {
                    return;
                }
                
                SoundSource.PlayOneShot(SE_BlockDown);
                break;
            case EFFECT_SOUND.SE_Combos:
                StartCoroutine(PlayCombos(true));
                break;
            case EFFECT_SOUND.SE_Combo:
                SoundSource.PlayOneShot(SE_Combo);
                break;
            case EFFECT_SOUND.SE_ComboCount:
                SoundSource.PlayOneShot(SE_ComboCount);
                break;
            case EFFECT_SOUND.SE_Landing:
                StartCoroutine(PlayLanding());
                break;
            case EFFECT_SOUND.SE_BlockBomb:
                // Bombs are throttled for 0.01 seconds, which ends no earlier than the next frame,
                // so several bombs in one frame play once.
                StartCoroutine(CorDelayShot(SE_BlockBomb));
                break;
            case EFFECT_SOUND.SE_SetComboBoom:
                SoundSource.PlayOneShot(SE_SetComboBoom);
                break;
            case EFFECT_SOUND.SE_ComboBoom_Destroy:
                SoundSource.PlayOneShot(SE_ComboBoom_Destroy);
                break;
            case EFFECT_SOUND.SE_ITEM_fxBim:
                SoundSource.PlayOneShot(SE_ITEM_fxBim);
                break;                
            case EFFECT_SOUND.SE_ITEM_1ton:
                SoundSource.PlayOneShot(SE_ITEM_1ton);
                break;
            case EFFECT_SOUND.SE_ITEM_1tonDelect:
                StartCoroutine(CorFlyStarDelayShot(SE_ITEM_1tonDelect));
                break;
            case EFFECT_SOUND.SE_voice_redyGo:
                // These five voices share isVoiceDelayShot, so within 0.1 seconds of any one
                // playing, the others are dropped too; for example, gameOver right after readyGo
                // is lost.
                StartCoroutine(CorVoiceDelayShot(SE_voice_redyGo));
                break;
            case EFFECT_SOUND.SE_voice_gameOver:
                StartCoroutine(CorVoiceDelayShot(SE_voice_gameOver));
                break;
            case EFFECT_SOUND.SE_voice_LevelUp:
                StartCoroutine(CorVoiceDelayShot(SE_voice_LevelUp));
                break;
            case EFFECT_SOUND.SE_voice_speedUp:
                // speedUp, warning and BossWinScore share a second gate, separate from the first,
                // so one of these can overlap a voice from the other group.
                StartCoroutine(CorVoiceDelayShot2(SE_voice_speedUp));
                break;
            case EFFECT_SOUND.SE_voice_bonusTime:
                StartCoroutine(CorVoiceDelayShot(SE_voice_bonusTime));
                break;
            case EFFECT_SOUND.SE_voice_gameClear:
                StartCoroutine(CorVoiceDelayShot(SE_voice_gameClear));
                break;
            case EFFECT_SOUND.SE_warning:
                StartCoroutine(CorVoiceDelayShot2(SE_warning));
                break;
            case EFFECT_SOUND.SE_floorblock:
                SoundSource.PlayOneShot(SE_floorblock);
                break;
            case EFFECT_SOUND.SE_BossWinScore:
                StartCoroutine(CorVoiceDelayShot2(SE_BossWinScore));
                break;
            case EFFECT_SOUND.SE_voice_boss_Damage:
                // All three boss voices share isBossVoice, so only one of them plays per
                // 0.01-second window.
                StartCoroutine(CorBossVoice(SE_voice_boss_Damage[0]));
                break;
            case EFFECT_SOUND.SE_voice_boss_Attack2:
                StartCoroutine(CorBossVoice(SE_voice_boss_Attack2[0]));
                break;
            case EFFECT_SOUND.SE_voice_boss_Attack1:
                StartCoroutine(CorBossVoice(SE_voice_boss_Attack1));
                break;

        }
    }




    /// <summary>
    /// Plays the clip at indexCombos, then advances the index at most once per 0.1 seconds. Trace
    /// with indexCombos 0 and three requests in one frame: each request plays clip 0; the first
    /// holds isPlayCombo and the other two exit, so after 0.1 seconds indexCombos is 1. A negative
    /// index skips the sound but still advances. With 4 clips, index 3 advances to 4 and wraps to
    /// 0.
    /// </summary>
    IEnumerator PlayCombos(bool isSoundPlay)
    {
        if (indexCombos >= 0 && isSoundPlay)
        {
            SoundSource.PlayOneShot(SE_Combos[indexCombos]);
        }
        if (isPlayCombo)
            yield break;    //여러개의 콤보가 발생하면 0.1초간격으로 재생해 준다

        isPlayCombo = true;
        yield return new WaitForSeconds(0.1f);
        isPlayCombo = false;

        indexCombos++;
        if (indexCombos >= SE_Combos.Length)
        {
            indexCombos = 0;
        }
        yield return null;
    }

    /// <summary>
    /// A request is dropped, not queued, while the flag is down; otherwise the flag is lowered, the
    /// clip plays and the flag is raised again after the wait. The coroutines below follow the same
    /// pattern, each with its own flag.
    /// </summary>
    IEnumerator CorWaterLandingSound(AudioClip SE_Clip)
    {
        if (isWaterLanding == false)
            yield break;

        isWaterLanding = false;
        SoundSource.PlayOneShot(SE_Clip);
        yield return new WaitForSeconds(0.1f);
        isWaterLanding = true;
    }
    IEnumerator CorBlockCrushSound(AudioClip SE_Clip)
    {
        if (isBlockCrush == false)
            yield break;

        isBlockCrush = false;
        SoundSource.PlayOneShot(SE_Clip);
        yield return new WaitForSeconds(0.1f);
        isBlockCrush = true;
    }
    IEnumerator PlayLanding()
    {
        if(isPlayLanding==false)
            yield break;
        
        isPlayLanding = false;
        SoundSource.PlayOneShot(SE_Landing);
        yield return new WaitForSeconds(0.1f);
        isPlayLanding = true;
    }
    /// <summary>
    /// Uses the shorter 0.01-second wait, as do the boss, star mission and star coin gates below.
    /// </summary>
    IEnumerator CorDelayShot(AudioClip SE_Clip)
    {
        if (isDelayShot == false)
            yield break;

        isDelayShot = false;
        SoundSource.PlayOneShot(SE_Clip);
        yield return new WaitForSeconds(0.01f);
        isDelayShot = true;
    }
    IEnumerator CorFlyStarDelayShot(AudioClip SE_Clip)
    {
        if (isFlyStarDelayShot == false)
            yield break;

        isFlyStarDelayShot = false;
        SoundSource.PlayOneShot(SE_Clip);
        yield return new WaitForSeconds(0.1f);
        isFlyStarDelayShot = true;
    }
    IEnumerator CorVoiceDelayShot(AudioClip SE_Clip)
    {
        if (isVoiceDelayShot == false)
            yield break;

        isVoiceDelayShot = false;
        SoundSource.PlayOneShot(SE_Clip);
        yield return new WaitForSeconds(0.1f);
        isVoiceDelayShot = true;
    }
    IEnumerator CorVoiceDelayShot2(AudioClip SE_Clip)
    {
        if (isVoiceDelayShot2 == false)
            yield break;

        isVoiceDelayShot2 = false;
        SoundSource.PlayOneShot(SE_Clip);
        yield return new WaitForSeconds(0.1f);
        isVoiceDelayShot2 = true;
    }
    IEnumerator CorBossVoice(AudioClip SE_Clip)
    {
        if (isBossVoice == false)
            yield break;

        isBossVoice = false;
        SoundSource.PlayOneShot(SE_Clip);
        yield return new WaitForSeconds(0.01f);
        isBossVoice = true;
    }
    IEnumerator CorBossBlock(AudioClip SE_Clip)
    {
        if (isBossBlock == false)
            yield break;
        
        isBossBlock = false;
        SoundSource.PlayOneShot(SE_Clip);
        yield return new WaitForSeconds(0.01f);
        isBossBlock = true;
    }
    IEnumerator CormBossVoice(AudioClip SE_Clip)
    {
        if (ismBossVoice == false)
            yield break;

        ismBossVoice = false;
        SoundSource.PlayOneShot(SE_Clip);
        yield return new WaitForSeconds(0.01f);
        ismBossVoice = true;
    }
    IEnumerator CorStarMission(AudioClip SE_Clip)
    {
        if (isStarMission == false)
            yield break;
        
        isStarMission = false;
        SoundSource.PlayOneShot(SE_Clip);
        yield return new WaitForSeconds(0.01f);
        isStarMission = true;
    }
    IEnumerator CorStarCoin(AudioClip SE_Clip)
    {
        if (isStarCoin == false)
            yield break;

        isStarCoin = false;
        SoundSource.PlayOneShot(SE_Clip);
        yield return new WaitForSeconds(0.01f);
        isStarCoin = true;
    }
    IEnumerator CorStarLeftRight(AudioClip SE_Clip)
    {
        if (isStarLeftRight == false)
            yield break;
        
        isStarLeftRight = false;
        SoundSource.PlayOneShot(SE_Clip);
        yield return new WaitForSeconds(0.1f);
        isStarLeftRight = true;
    }
}
