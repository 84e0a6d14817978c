/*
 * Scales a tutorial camera's orthographic view, a quad and a hole sprite together by the integer
 * size. It scales them relative to values captured in Start, so ChageOimgSize must run after
 * Start.
 */
using UnityEngine;

public class CTutorialO : MonoBehaviour {

	[HideInInspector]public Transform myTrans;
	public Camera tutorialOCam;
	public Transform QuadScale;
	public Transform sprHole;
	
	private float basetutorialOCamSize;
	private float basetutorailOLightRangeSize;
	private float baseQuadScaleSize;
	private float basesprHoleSize;
	
	public int size=1;
	
	// Use this for initialization
	void Start () {
		myTrans = transform;
		basetutorialOCamSize =  tutorialOCam.orthographicSize;
		// Only the x scale is stored, and resizing applies it to all three axes.
		baseQuadScaleSize = QuadScale.localScale.x;
		basesprHoleSize = sprHole.localScale.x;
		
		
	}

    public void ChageOimgSize()
    {
        // For example, with a base size of 5 and a size of 2, the view becomes 10; a size of 1
        // restores the base.
        tutorialOCam.orthographicSize = basetutorialOCamSize * size;
        QuadScale.localScale = new Vector3(baseQuadScaleSize * size, baseQuadScaleSize * size, baseQuadScaleSize * size);
        sprHole.localScale = new Vector3(basesprHoleSize * size, basesprHoleSize * size, basesprHoleSize * size);
 
    }
	
}
