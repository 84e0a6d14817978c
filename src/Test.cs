/*
 * Calls SelectorRelative 100 times with a nine-entry weight array and tallies how often each
 * returned index comes up, yielding a frame on the first pass.
 */
using UnityEngine;
using System.Collections;

public class test : MonoBehaviour
{
	public GameObject MainCam;
	public GameObject UiCam;
	
	IEnumerator Start ()
	{
		int[] dataProbSelectro = new int[] {100, 0, 100, 100, 100, 100, 0, 0, 0};
		int[] resultlist = new int[dataProbSelectro.Length];
		int tmpColor = -1;
		
		for (int i = 0; i < 100; ++i)
		{
			tmpColor = Singleton<MyProbSelector>.Instance.SelectorRelative(dataProbSelectro);
			++resultlist[tmpColor];
			
			if(i%1000 == 0)
			{
				yield return 0;
			}
		}
		
		int count = 0;

		// count only ends up as the array length, 9.
		foreach(int tmp in resultlist)
		{
			++count;
		}
		
		yield return 0;
	}
}
