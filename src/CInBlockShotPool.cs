/*
 * Keeps a scene-wide pool of inactive projectile objects and spawns boss damage popups. Awake
 * loads both prefabs, finds the popup canvas by path and publishes the instance, so callers of
 * Instance rely on Awake having run.
 */
using UnityEngine;
using System.Collections.Generic;

public class CInBlockShotPool : MonoBehaviour
{
    public static CInBlockShotPool m_Instance = null;
    public static CInBlockShotPool Instance { get { return m_Instance; } }

    List<CInBlockShot> m_listCInBlockShot;
    GameObject m_preBlockShot;
    GameObject m_preBossDamagePoint;
    GameObject m_Canvas;
    void Awake()
    {
        m_preBossDamagePoint = Resources.Load("Prefabs/InfinityScene/InBlockBossDamage") as GameObject;
        m_Canvas = GameObject.Find("InfinityUI/Canvas/BlockPoints");
        m_preBlockShot = Resources.Load("Prefabs/InfinityScene/InBlockShot") as GameObject;
        m_listCInBlockShot = new List<CInBlockShot>();
        m_Instance = this;
    }
    /// <summary>
    /// Hands out the first pooled shot and instantiates a new one under this object only when the
    /// list is empty. The pool grows but never shrinks.
    /// </summary>
    public CInBlockShot Create()
    {
        if(m_listCInBlockShot.Count == 0)
        {
            GameObject newObj = Instantiate(m_preBlockShot);
            newObj.transform.SetParent(this.gameObject.transform);
            m_listCInBlockShot.Add(newObj.GetComponent<CInBlockShot>());
        }
        CInBlockShot val = m_listCInBlockShot[0];
        m_listCInBlockShot.RemoveAt(0);
        val.gameObject.SetActive(true);
        return val;
    }
    public void Remove(CInBlockShot val)
    {
        val.gameObject.SetActive(false);
        m_listCInBlockShot.Add(val);
    }
    public void CreateDamagePoint(int val, Vector3 pos)
    {
        // Popups are instantiated fresh on each call rather than pooled; nothing is spawned if the
        // canvas path was not found.
        if (m_Canvas == null)
            return;

        GameObject newObj = Instantiate(m_preBossDamagePoint);
        newObj.transform.SetParent(m_Canvas.transform);
        CInBlockBossDamage newAni = newObj.GetComponent<CInBlockBossDamage>();
        if (newAni == null)
            return;

        newAni.SetRun(val, pos);
    }
}
