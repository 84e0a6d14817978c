/*
 * On start, moves the loading skeleton's renderer onto the loading sorting layer named in the
 * shared game info.
 */
using UnityEngine;

public class CLoadingManager : MonoBehaviour {

    public GameObject m_Loading;    // 로비씬 로딩

    void Start() {
        /// 로비씬 로딩 스켈레톤 애니..
        m_Loading.GetComponent<SkeletonRenderer>().GetComponent<Renderer>().sortingLayerName = Singleton<MyGameInfo>.Instance.mcd_sortingLayrerInfo.strSL_Loading;
        // Order zero within that layer; renderers there with higher orders draw above it.
        m_Loading.GetComponent<SkeletonRenderer>().GetComponent<Renderer>().sortingOrder = 0;
    }

    void Update() {

    }
}
