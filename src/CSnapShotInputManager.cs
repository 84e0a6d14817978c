using UnityEngine;
using System;

public class CSnapShotInputManager
{
    public static Vector3 InputPosition()
    {
        try
        {
            int id = CSnapShotInputManager.GetTouchID();
            foreach (Touch touch in Input.touches)
            {
                if (touch.fingerId == id)
                {
                    return touch.position;
                }
            }
            Touch t = Input.GetTouch(0);
            return t.position;
        }
        catch(Exception e)
        {
            Debug.LogException(e);
        }

        return Input.mousePosition;
    }

    public static bool IsMultiTouch()
    {
        if( Input.multiTouchEnabled && Input.touchCount == 2 )
        {
            if( Input.GetTouch(0).phase == TouchPhase.Began || Input.GetTouch(0).phase == TouchPhase.Moved )
            {
                if( Input.GetTouch(1).phase == TouchPhase.Began || Input.GetTouch(1).phase == TouchPhase.Moved )
                {
                    return true;
                }
            }
        }

        return false;
    }

    public static bool IsTouchDown()
    {
#if UNITY_EDITOR
        return Input.GetMouseButtonDown(0);
#else
        foreach (Touch t in Input.touches)
	    {
		    if(t.phase == TouchPhase.Began)
            {
                return true;
            }
	    }
 
        return false;
#endif

    }

    public static bool IsTouchUp()
    {
#if UNITY_EDITOR
        return Input.GetMouseButtonUp(0);
#else
        foreach (Touch t in Input.touches)
	    {
		    if(t.phase == TouchPhase.Ended)
            {
                return true;
            }
	    }

        return false;
#endif
    }

    public static int GetTouchID()
    {
        foreach (Touch t in Input.touches)
        {
            if (t.phase == TouchPhase.Began || t.phase == TouchPhase.Moved)
            {
                return t.fingerId;
            }
        }

        return 0;
    }
}
