using UnityEngine;

public class MyStageInfo : Singleton<MyStageInfo>
{

    public mst_StageMapInfo[] m_stStageMapInfo;
    public mst_StageStartInfo[] m_stStageStartInfo;

    // Use this for initialization
    void Awake()
    {
        // Keeps this object across scene loads so the stage map and start data persist.
        DontDestroyOnLoad(this);
    }

    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }




}
