/*
 * Shows a lock or brick sprite chosen by hit points. Start snaps the object to its parent's
 * origin, finds the child sprite renderer and calls SetImg with startHp; each later SetImg call
 * also spawns a pooled fragment of the matching type.
 */
using UnityEngine;

public class CLock : MonoBehaviour
{
    public int startHp;
    public bool isBrick;
    public GameObject preFragment;
    SpriteRenderer mySR;
    /// <summary>
    /// Stays true until SetImg runs with hp of at least 1, so the opening call spawns no fragment.
    /// </summary>
    bool isFirst = true;

    // Use this for initialization
    void Start()
    {
        transform.localPosition = Vector3.zero;
        mySR = GetComponentInChildren<SpriteRenderer>();
        SetImg(startHp);
    }

    public void SetImg(int hp)
    {
        if(!isFirst)
        {
            GameObject gFrag = CPoolManager.Instance.Spawn(PoolType.CFragment,transform.position);
            gFrag.transform.position = transform.position;
            gFrag.transform.parent = ObjectPoolsInitializers.Instance.traLayerPool;
            CFragment fragTemp = gFrag.GetComponent<CFragment>();
            if (isBrick)
            {
                fragTemp.emType = emFragmentType.emFragmentType_brick;
            }
            else
            {
                fragTemp.emType = emFragmentType.emFragmentType_lock;
            }
            fragTemp.Initialization();
        }
        // Zero or less clears the sprite and returns before isFirst is cleared.
        if (hp < 1)
        {
            mySR.sprite = null;
            return;
        }
        if (isBrick)
        {
            if (isFirst)
            {
                mySR.sprite = null;
            }
            CGameSoundManager.instance.PlayOneShot(CGameSoundManager.EFFECT_SOUND.rock_broken);
        }
        else
        {
            // hp picks the sprite by index, so hp 2 shows SprLock[1]; hp above the array length
            // would go out of range.
            mySR.sprite=SingletonNotCreate<CImgManager>.Instance.SprLock[hp - 1];
            CGameSoundManager.instance.PlayOneShot(CGameSoundManager.EFFECT_SOUND.lock_crush);
        }
        isFirst = false;
     
    }
}
