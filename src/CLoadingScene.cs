using UnityEngine;
using System.Collections;

/// <summary>
/// Its Start waits a single frame and does nothing more.
/// </summary>
public class CLoadingScene : Singleton<CLoadingScene>
{
    // Use this for initialization
    IEnumerator Start()
    {
        yield return null;
    }


}
