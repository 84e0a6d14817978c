/*
 * Caches prefabs loaded from Resources by path. Game-scene and map-scene entries live in separate
 * dictionaries, which can be cleared together or one at a time. OnDestroy clears both.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class CPrefabLoadManager : SingletonNotCreate<CPrefabLoadManager> {

    [SerializeField]  private Dictionary<string, GameObject>    m_dicGameScenePrefab     = new Dictionary<string, GameObject>();

    [SerializeField]  private Dictionary<string, GameObject>    m_dicMapScenePrefab      = new Dictionary<string, GameObject>();

    static string    _strBasePathInGameScene = "Prefabs/GameScene/";
    static string    _strBasePathInGameScenePuppetAni = _strBasePathInGameScene + "ArtWorkPoppet/";
    static string    _strBasePathInGameSceneUnityBaseAni = _strBasePathInGameScene + "ArtWorkUnityBase/";

    public GameObject LoadPrefabInGameScene(string path) {
        return LoadPrefab(path, m_dicGameScenePrefab);
    }

    public GameObject LoadPrefabInMapScene(string path) {
        return LoadPrefab(path, m_dicMapScenePrefab);
    }

    GameObject LoadPrefab(string path, Dictionary<string, GameObject> dicTmp) {
        
        GameObject objReturn = null;
        // A cache hit returns directly. Only non-null loads are stored, so a path that is missing
        // or is not a GameObject goes back to Resources.Load on every call.
        if (dicTmp.TryGetValue(path, out objReturn)) return objReturn;

        objReturn = Resources.Load(path) as GameObject;

        if (objReturn != null) {
            try {
                dicTmp.Add(path, objReturn); 
                return objReturn;
            }
            catch (Exception e) {
                Debug.LogError("devlog [CPrefabLoadManager]WARN: Cannot Add Resources in Dictionary. Error: " + e.Message);
            }
        }
        

        return objReturn;
    }

    public void ClearCacheAll() {
        m_dicGameScenePrefab.Clear();
        m_dicMapScenePrefab.Clear();
    }

    public void ClearCacheGameScene() {
        m_dicGameScenePrefab.Clear();
    }

    public void ClearCacheMapScene() {
        m_dicMapScenePrefab.Clear();
    }

    protected override void OnDestroy () {
        base.OnDestroy();

        ClearCacheAll();
    }
}
