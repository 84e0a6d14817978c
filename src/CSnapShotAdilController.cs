/*
 * Fires the animator's NextClip trigger when a click ray hits this character's body collider.
 */
using UnityEngine;

public class CSnapShotAdilController : CSnapShotCharacterController
{

    public override void OnControllerClick()
    {
        if (Hit.collider.transform == _objBody.transform)
        {        
            _anim.SetTrigger("NextClip");
        }
    }

}
