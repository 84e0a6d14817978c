/*
 * Fires the NextClip trigger on its animator when a click ray hits this character's body.
 */
using UnityEngine;

public class CSnapShotCavinController : CSnapShotCharacterController
{
    public override void OnControllerClick()
    {
        if (Hit.collider.transform == _objBody.transform)
        {
            _anim.SetTrigger("NextClip");
        }      
    }
}
