using UnityEngine;

//Renser Texture가 사라지지 않기 때문에, 계속해서 지워주어야 합니다.

[RequireComponent(typeof(Camera))]
public class CAutoClearRT : MonoBehaviour
{
    //처음 시작할때 Clear하지 않음.
    public bool NoClearAfterStart;

    // Use this for initialization
    void Start()
    {
        
        // The first frame clears to a solid colour so the render texture starts empty.
        GetComponent<Camera>().clearFlags = CameraClearFlags.SolidColor;
    }

    /// <summary>
    /// After the first render only depth is cleared, so the image builds up over frames unless
    /// NoClearAfterStart is set.
    /// </summary>
    void OnPostRender()
    {
        if (NoClearAfterStart == false)
        {
            GetComponent<Camera>().clearFlags = CameraClearFlags.Depth;

        }
    }
}
