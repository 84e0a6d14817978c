/*
 * On click, calls Next_Talk(false) on the CTalkManager singleton.
 */
using UnityEngine;

public class CBlockTouchManager : MonoBehaviour
{

    private void Awake()
    {
    }

    public void OnClick()
    {
        Singleton<CTalkManager>.Instance.Next_Talk(false);
    }
}
