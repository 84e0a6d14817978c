/*
 * Static angle helpers. ContAngle turns Vector3.Angle's 0-180 result into 0-360 around world up
 * using AngleDir's sign, and GetDirectionAngle2D gives an XY heading in 0-360 degrees.
 */
using UnityEngine;

public class CMath : MonoBehaviour
{
	public static float ContAngle(Vector3 fwd, Vector3 targetDir)
	{
		float ret = Vector3.Angle(fwd, targetDir);
		// Example: fwd (0,0,1) and target (-1,0,0) give an angle of 90 and a cross of (0,-1,0), so
		// the sign is -1 and the result is 270.
		if (AngleDir(fwd, targetDir, Vector3.up) == -1)
		{
			ret = 360.0f - ret;

			if (ret > 359.9999f)
			{
				ret -= 360.0f;
			}

			return ret;
		}
		
		return ret;
	}
	
	public static int AngleDir( Vector3 fwd, Vector3 targetDir, Vector3 up)
	{
		Vector3 perp = Vector3.Cross(fwd, targetDir);
		float dir = Vector3.Dot(perp, up);
		
		if (dir > 0.0)
		{
			return 1;
		} 
		else if (dir < 0.0)
		{
			return -1;
		} 
		else
		{
			return 0;
		}
	}

	public static float GetDirectionAngle2D(Vector3 fromVec, Vector3 toVec)
	{
		float angle = Mathf.Atan2(toVec.y - fromVec.y, toVec.x - fromVec.x) * 57.3f;

		if (0 > angle)
			angle += 360;
		
		return angle;
	}
}
