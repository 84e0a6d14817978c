/*
 * Shakes the camera this component sits on for a given time, either with random X/Y jitter or, in
 * the Y-only mode, a short downward then upward bounce.
 */
using UnityEngine;
using System.Collections;

public class CCamEffect : SingletonNotCreate<CCamEffect>
{
    private Vector3 _cameraPostion = Vector3.zero;
    private Vector3 _McameraPostion = Vector3.zero;
    private Transform transThisCam;

    bool isPlaying; // 플레잉


    void Start()
    {
        _cameraPostion = transform.position;
        transThisCam = transform;

        return;
    }

    public void ShakeCam(float shakeTime, float shakeSense)
    {
        StartCoroutine(CorShakeCam(shakeTime,shakeSense, false));
    }
    public void ShakeCam(float shakeTime, float shakeSense, bool onlyY)
    {
        StartCoroutine(CorShakeCam(shakeTime, shakeSense, onlyY));
    }

    IEnumerator CorShakeCam(float shakeTime, float shakeSense, bool onlyY)
    {
        // A running shake ignores new requests instead of stacking, since a second one would
        // capture the jittered position as its base.
        if (isPlaying)
            yield break;    
        isPlaying = true;

        _McameraPostion = transThisCam.position;

        float deltaTime = 0f;
        while (deltaTime < shakeTime)
        {
            deltaTime += Time.deltaTime;
            // Reset to the captured base each frame so offsets never accumulate, and the camera
            // ends where the shake began.
            transThisCam.position = _McameraPostion;
            Vector3 pos = Vector3.zero;

            if (!onlyY)
            {
                pos.x = UnityEngine.Random.Range(-shakeSense, shakeSense);
                pos.y = UnityEngine.Random.Range(-shakeSense, shakeSense);
            }
            else
            {
                // Y-only mode: for the first 0.08 seconds offsets lie between -shakeSense and
                // -0.05, afterwards between 0.05 and shakeSense.
                if (deltaTime < 0.08f)
                {
                    pos.y = UnityEngine.Random.Range(-shakeSense, -0.05f);
                }
                else
                {
                    pos.y = UnityEngine.Random.Range(0.05f, shakeSense);
                }
            }

            pos.z = 0;
            transThisCam.position += pos;
            yield return new WaitForEndOfFrame();
        }

        transThisCam.position = _McameraPostion;
        yield return new WaitForEndOfFrame();

        isPlaying = false;
    }


}
