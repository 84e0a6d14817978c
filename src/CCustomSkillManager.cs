/*
 * Rolls the equipped costume's skill chances and runs at most one skill per call. CorInit must run
 * first: it copies the four skill percentages of the current slot's costume into _CustomSkillPre
 * in enum order. CorActionSkill then walks that array in the same order, rolls each nonzero chance
 * through MyProbSelector, and waits for the first skill that fires before stopping. The bubble,
 * oil and jelly coroutines each play a cat animation and an effect, then destroy pieces found by
 * tag or through the stage manager's brick list.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// 커스텀 스킬 컨트롤러
/// </summary>
public class CCustomSkillManager : SingletonNotCreate<CCustomSkillManager>
{
    /// <summary>
    /// The order matters: each value indexes _CustomSkillPre and picks the switch case in
    /// CorActionSkill, and emSize is the count, 4.
    /// </summary>
    public enum emCustomSkillType
    {
        emCustomSkillTypeColor = 0,
        emCustomSkillTypeBubble,
        emCustomSkillTypeJelly,
        emCustomSkillTypeOil,
        emSize
    }

    float[] _CustomSkillPre = null; // 커스텀스킬별 발동확률 4개
    /// <summary>
    /// Two weights for the selector: slot 0 is the chance of firing and slot 1 is what is left of
    /// 100.
    /// </summary>
    float[] _nOneSkillPre = null; // 특정 인덱스에 대한 스킬 발동 확률
    private int _iDressIndex = 1001;//1001고정 diesIndex

    private List<CBlock> listTargetBlock = new List<CBlock>(); // 블럭 타입 다 저장할 리스트

    public IEnumerator CorInit()
    {
        if (_CustomSkillPre == null)
            _CustomSkillPre = new float[(int)emCustomSkillType.emSize];
        if (_nOneSkillPre == null)
            _nOneSkillPre = new float[2];//0이 해당 퍼센트 1이 100-0번째

        // The i < 2 guard keeps the zeroing inside the two-entry _nOneSkillPre.
        for (int i = 0; i < (int)emCustomSkillType.emSize; ++i)
        {
            _CustomSkillPre[i] = 0;
            if (i < 2)
                _nOneSkillPre[i] = 0;
        }


        int nCount = 0;
        CFileManger.mcd_CostumeData data = SingletonNotCreate<CFileManger>.Instance.FindCostumeSlotDressData(CFileManger.mcd_userInfo.iSlotIndex);
        // The assignment order must follow emCustomSkillType, because the index alone decides
        // which skill CorActionSkill starts.
        _CustomSkillPre[nCount++] = data.fSkillPercentColor;
        _CustomSkillPre[nCount++] = data.fSkillPercentBubble;
        _CustomSkillPre[nCount++] = data.fSkillPercentJelly;
        _CustomSkillPre[nCount++] = data.fSkillPercentOil;

        _iDressIndex = data.iDressIndex;
        yield return 0;
    }

    //스킬 액션
    public IEnumerator CorActionSkill()
    {
        for (int i = 0; i < (int)emCustomSkillType.emSize; ++i)
        {
            // The null check skips every skill until CorInit has run. CorInit allocates both
            // arrays together, so _nOneSkillPre exists whenever this check passes.
            if (_CustomSkillPre == null || _CustomSkillPre[i] <= 0)
                continue;

            _nOneSkillPre[0] = _CustomSkillPre[i];
            // For example, a 30 percent chance gives the weights {30, 70}, and a selector result
            // of 0 counts as the skill firing.
            _nOneSkillPre[1] = 100 - _nOneSkillPre[0];
            if (Singleton<MyProbSelector>.Instance.Selector(_nOneSkillPre) == 0)
            {//발동 확률 안에 들었으므로 스킬 발동
                switch (i)
                {
                    case (int)emCustomSkillType.emCustomSkillTypeColor: 
						// Yielding on StartCoroutine waits for the skill to finish before the loop
						// breaks.
						yield return StartCoroutine(CorSkillColor()); 
						break;
                    case (int)emCustomSkillType.emCustomSkillTypeBubble: 
						yield return StartCoroutine(CorSkillBubble()); 
						break;
                    case (int)emCustomSkillType.emCustomSkillTypeJelly: 
						yield return StartCoroutine(CorSkillJellyBomb()); 
						break;
                    case (int)emCustomSkillType.emCustomSkillTypeOil: 
						yield return StartCoroutine(CorSkillOilDestroy()); 
						break;
                }
                //break;은 해당 스킬을 발동시키면 다른 스킬발동을 정지한다.
                break;
            }
        }
        yield return 0;
    }

    //코루틴
    IEnumerator CorSkillColor()
    {
        yield break;
    }
    IEnumerator CorSkillBubble()
    {
        GameObject[] blocks = null; 
        blocks = GameObject.FindGameObjectsWithTag(Singleton<MyGameInfo>.Instance.tagFlyItem);
        
        // Unity returns an empty array when nothing has the tag, so the length check is what ends
        // the skill when there are no targets.
        if( blocks != null && blocks.Length > 0 )
        {
            // One target is picked at random, and the integer Random.Range excludes its upper
            // bound, so the index is valid. If that target is not an idle bubble, nothing happens
            // and no other target is tried.
            CFly scripteTmp = blocks[Random.Range(0, blocks.Length)].GetComponent<CFly>();
            
            if( scripteTmp != null && scripteTmp.IsBubbleIdle() )
            {
                SingletonNotCreate<CGameCatManager>.Instance.Change_CatAni(Map_Define.emSpineGameCatAniType.emSpineGameCatAniType_ReadyGo);

                yield return new WaitForSeconds(1);

                GameObject objEffect = (GameObject)Instantiate(Resources.Load("Prefabs/GameScene/ChaosMissile"));
                TweenPosition tp = objEffect.GetComponent<TweenPosition>();
                // The missile starts up and to the left of the cat object and flies to the
                // bubble's center over 0.6 seconds.
                tp.from = SingletonNotCreate<CGameCatManager>.Instance.m_ObjGameCat_width.transform.position + new Vector3(-1, 1.5f, 0);
                tp.to = scripteTmp.getCenterPos();
                tp.duration = 0.6f;
                tp.PlayForward();

                // The missile is destroyed as its flight ends, and the coroutine waits the same
                // time before showing the hit effect.
                Destroy(objEffect, tp.duration);
                yield return new WaitForSeconds(tp.duration);


                GameObject objEffect2 = (GameObject)Instantiate(Resources.Load("Prefabs/GameScene/SkillBubble"));
                objEffect2.transform.position = scripteTmp.getCenterPos() + new Vector3(-0.1f, 0, 0);
                Destroy(objEffect2, 1.45f);
                // Waiting on the target's own coroutine keeps CorActionSkill blocked until the
                // bubble is gone.
                yield return StartCoroutine(scripteTmp.DestroyBubbleBySkill());
            }
        }

        yield return 0;
    }

    public IEnumerator CorLoopMacthed(int nStartX, int nStartY, emSearchVec noSearchVec, List<CBlock> listTmp, emBlockColors _color)
    {
        yield break;
    }

    /// <summary>
    /// True for a block that is not a ball and whose color is green or earlier in emBlockColors.
    /// </summary>
    private bool GetNormalBlock(CBlock block) { return (block.BlockColor <= emBlockColors.green && block.IsBall == false); }

    IEnumerator CorSkillOilDestroy()
    {
        GameObject[] blocks = null;
        blocks = GameObject.FindGameObjectsWithTag(Singleton<MyGameInfo>.Instance.tagOil);
        if (blocks != null && blocks.Length > 0)
        {
            COil scripteOil = blocks[Random.Range(0, blocks.Length)].GetComponent<COil>();
            if (scripteOil != null && scripteOil.IsOilIdle())
            {
                SingletonNotCreate<CGameCatManager>.Instance.Change_CatAni(Map_Define.emSpineGameCatAniType.emSpineGameCatAniType_ReadyGo);

                yield return new WaitForSeconds(1);

                GameObject objEffect = (GameObject)Instantiate(Resources.Load("Prefabs/GameScene/ChaosMissile"));
                TweenPosition tp = objEffect.GetComponent<TweenPosition>();
                tp.from = SingletonNotCreate<CGameCatManager>.Instance.m_ObjGameCat_width.transform.position + new Vector3(-1, 1.5f, 0);
                tp.to = scripteOil.GetCenter();
                // Unlike in the bubble skill, the duration is not set here, so the flight time
                // comes from the prefab's TweenPosition.
                tp.PlayForward();

                Destroy(objEffect, tp.duration);
                yield return new WaitForSeconds(tp.duration);

                // An exception from the spawn or from OilDestory is logged, and the coroutine
                // still waits and cleans up afterwards.
                try
                {
                    objEffect = (GameObject)Instantiate(Resources.Load("Prefabs/GameScene/SkillJellyBomb"));
                    objEffect.transform.position = scripteOil.GetCenter();
                    scripteOil.OilDestory();
                }
                catch(System.Exception e)
                {
                    Debug.LogError("devlog CorSkilloilDestory error 1 : " + e.StackTrace);
                }
                yield return new WaitForSeconds(0.8f);
                // objEffect now holds the bomb effect, which is removed after the 0.8 second wait.
                Destroy(objEffect);
            }
        }
        yield return 0;
    }

    IEnumerator CorSkillJellyBomb()
    {
        if (SingletonNotCreate<CStageManger>.Instance.listBrick != null && SingletonNotCreate<CStageManger>.Instance.listBrick.Count > 0)
        {
            SingletonNotCreate<CGameCatManager>.Instance.Change_CatAni(Map_Define.emSpineGameCatAniType.emSpineGameCatAniType_ReadyGo);

            yield return new WaitForSeconds(1);

            SingletonNotCreate<CCamEffect>.Instance.ShakeCam(0.3f, 0.2f);

            yield return new WaitForSeconds(0.5f);

            CFly scripteTmpFly = null;
            // Count is read again on every pass, and only entries that are non-null and report an
            // idle jelly are destroyed as matched.
            for (int i = 0; i < SingletonNotCreate<CStageManger>.Instance.listBrick.Count; i++)
            {
                scripteTmpFly = SingletonNotCreate<CStageManger>.Instance.listBrick[i];

                if (scripteTmpFly != null && scripteTmpFly.IsJellyIdle())
                {
                    scripteTmpFly.DestoryFly(emBlockDestoryType.emBlockDestoryType_Macthed);
                }
            }

            yield return new WaitForSeconds(1.5f);
        }
        else
        {
            yield return 0;
        }

    }
}
