/*
 * Flies a boss-dropped factory icon from fromVec to toVec, then reveals the real factory object
 * and removes itself. Start places the object and picks the child sprite by type, then starts
 * CorflyFactory, which tweens for aniTime and calls ShowFctory on the component matching type. So
 * type, fromVec, toVec and objFctory must be set before Start runs.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// Boss 掉落工厂(魔法盒)
/// </summary>
public class CBossDropFactory : MonoBehaviour
{
    /// <summary>
    /// 工厂类型
    /// </summary>
    [HideInInspector]
    public emBlockColors type = emBlockColors.emBlockColors_RainBowFactory;

    public GameObject objFctory;

    private Transform myTrans;
    private SpriteRenderer sr;

    /// <summary>
    /// 起飞目标位置
    /// </summary>
    public Vector3 toVec = Vector3.zero;

    /// <summary>
    /// 起始位置
    /// </summary>
    public Vector3 fromVec = Vector3.zero;

    private float aniTime = 0.5f;
    void Start()
    {
        myTrans = transform;
        myTrans.position = fromVec;
        sr = this.GetComponentInChildren<SpriteRenderer>();

        switch (type)
        {
            // The rainbow case keeps whatever sprite the child renderer already has; only the
            // other three types swap it from CImgManager.
            case emBlockColors.emBlockColors_RainBowFactory:

                break;

            case emBlockColors.emBlockColors_BubbleFactory:
                sr.sprite = SingletonNotCreate<CImgManager>.Instance.sprBubbleFactory;
                break;

            case emBlockColors.emBlockColors_BrickBlockFactory:
                sr.sprite = SingletonNotCreate<CImgManager>.Instance.sprBrickFactory;
                break;

            case emBlockColors.emBlockColors_OilBlockFactory:
                sr.sprite = SingletonNotCreate<CImgManager>.Instance.sprOilFactory;
                break;

        }

        StartCoroutine(CorflyFactory());
    }

    IEnumerator CorflyFactory()
    {
        TweenPosition.Begin(this.gameObject, aniTime, toVec);

        // The wait equals the tween duration, so the factory appears only once the icon has
        // reached toVec.
        yield return new WaitForSeconds(aniTime);

        switch (type)
        {
            case emBlockColors.emBlockColors_RainBowFactory:
            case emBlockColors.emBlockColors_BubbleFactory:
            case emBlockColors.emBlockColors_BrickBlockFactory:
                objFctory.GetComponent<CFactory>().ShowFctory();
                break;
            // The oil factory uses a separate COilFactory component, so objFctory must carry the
            // component that matches type.
            case emBlockColors.emBlockColors_OilBlockFactory:
                objFctory.GetComponent<COilFactory>().ShowFctory();
                break;
        }

        yield return new WaitForEndOfFrame();

        // Destroy takes effect after the current frame, so the renderer is disabled first to hide
        // the icon immediately.
        sr.enabled = false;
        Destroy(this.gameObject);

        yield return 0;
    }
}
