/*
 * Flies a pooled star from where a score was made to the current star position on the score bar,
 * then credits the score. Start runs CorInit, which shows the sprite, prepares the bonus for the
 * last effect and sets isCreated after one second. MoveFlyStar then runs the flight. On arrival it
 * shows a "+point" label, adds the points to the game score and checks the score mission. Finally
 * it advances the score bar and returns the star to the pool.
 */
using UnityEngine;
using System.Collections;

public class CFlyStar : MonoBehaviour 
{
	public bool isCreated = false;
	public bool isFlyEnd = false;
	
	private Transform myTran;
	private SpriteRenderer sprR;
	
	public Vector3 toVec = Vector3.zero;
	public Vector3 fromVec = Vector3.zero;
	
	private float flyStarSpeed = 12.0f;
	int LastFxPoint = 100;
	
	float maxTime = 2.0f;
	
	void Awake() 
	{
		myTran = transform;
		sprR = myTran.GetComponentInChildren<SpriteRenderer> ();
	}
	
	IEnumerator Start () 
	{
		yield return StartCoroutine(CorInit());
	}
	
	public IEnumerator CorInit()
	{
		sprR.enabled = true;
		isFlyEnd = false;
		LastFxPoint = 100;
		
		// The last-effect bonus is 100 plus the stage's AddScore, e.g. 100 + 20 = 120.
		LastFxPoint += SingletonNotCreate<CStageManger>.Instance.AddScore;
		
		transform.position = fromVec;
			
		yield return new WaitForSeconds (1.00f);
		
		isCreated = true;
		yield return 0;
	}
	
	
	public void MoveFlyStar (int point,  int flyStartCount, float maxLength, Transform traLabelPoint, Transform objPointParent)
	{
		StartCoroutine(CorMoveFlyStar(point, flyStartCount, maxLength, traLabelPoint, objPointParent));	
	}

	
	/// <summary>
	/// 별 날라가는 연출 
	/// point = +얼마얼마
	/// flyStartCount = 같은 OBJ를 사용하는 경우 잔상 표시 숫자//
	/// maxLength =  별 게이지 전체 수치
	/// </summary>
	/// <returns>The move fly star.</returns>
	public IEnumerator CorMoveFlyStar (int point,  int flyStartCount, float maxLength, Transform traLabelPoint, Transform objPointParent)
	{
		// During the last effect, the add-score number sprites are hidden in both layouts and the
		// passed point is replaced by that bonus.
		if (SingletonNotCreate<CStageManger>.Instance.isLastFXStart)
		{
			SingletonNotCreate<CUIManager>.Instance.UISprAddScoreNum_L.gameObject.SetActive(false);
			SingletonNotCreate<CUIManager>.Instance.UISprAddScoreNum_P.gameObject.SetActive(false);
			point = LastFxPoint;
		}
		
		CGameSoundManager.instance.PlayOneShot(CGameSoundManager.EFFECT_SOUND.StarFly);
		
		
		// From the fourth trail onward, the shared counter in MyGameInfo resets to 0; the local
		// count still slows this flight.
		if(flyStartCount >= 4)
		{
			Singleton<MyGameInfo>.Instance.flyStartCount = 0;
		}
		
		Vector3 dir = Vector3.zero;	
		Vector3 beforDir = Vector3.zero;
		float distance = 0.0f;
		bool isFirst = true;
		
		// Each trail flies 1 unit per second slower: a count of 3 gives 9 units per second.
		float tmpSpeed = flyStarSpeed - flyStartCount;
		
		float currentTime = 0.0f;
			
		while (true) {
			if (myTran == null)							break;
			// The target is reread every frame, so the star follows the star position if the UI
			// moves.
			toVec = Singleton<MyUtil>.Instance.GetPosUICamToMainCam(SingletonNotCreate<CUIManager>.Instance.curretStarPos.position);
			dir = toVec - myTran.position;
			distance = dir.magnitude;
			dir.Normalize ();
			
			if (isFirst) {
				isFirst = false;
				beforDir = dir;
			} 
		
			if (distance <= 0.2f) {
				CGameSoundManager.instance.PlayOneShot(CGameSoundManager.EFFECT_SOUND.StarFlyDestroy);
				break;
			}
			
			if (myTran == null)							break;
			
			currentTime += Time.deltaTime;
			myTran.position += dir * tmpSpeed * Time.deltaTime;
			beforDir = dir;

			// A flight never lasts more than 2 s of game time, which also ends it when the speed
			// is zero or negative.
			if (currentTime >= maxTime)
			{
				break;
			}

			yield return 0;
		}
		
		sprR.enabled = false;
		traLabelPoint.gameObject.SetActive(true);
		traLabelPoint.GetComponent<UILabel>().text = "+" + point;
		traLabelPoint.parent = objPointParent;			
		traLabelPoint.localScale = Vector3.one;
		
		SingletonNotCreate<CUIManager>.Instance.FadeInOutAddNumEffect ();
		
		SingletonNotCreate<CGameManager>.Instance.S_numGameScore += point;
		if (SingletonNotCreate<CGameManager>.Instance.IsThisMisson (emMissonType.emMissonType_Score)) 
		{
			 if (SingletonNotCreate<CGameManager>.Instance.S_numGameScore >= MyGameInfo.mcd_playInfo.lCloseScore)
			 {
				 SingletonNotCreate<CGameManager>.Instance.IsGameClear();
			 }
		}
		
		float x = 0.0f;
		
		Transform tmpTranScorBar = SingletonNotCreate<CUIManager>.Instance.curretTranScorBar.transform;
	
			
			
		// The bar rotates in three bands, one per star, and within a band the angle grows in
		// proportion to the points over that band's score range; e.g. a 60-degree first band with
		// an lStar1 of 1000 turns 3 degrees for 50 points.
		if (SingletonNotCreate<CGameManager>.Instance.S_numStar == 0) {
			float star1len = Mathf.Abs (CNewScoreBar.StartZ - CNewScoreBar.Star1Z);
			x = star1len * ((float)point) / ((float)MyGameInfo.mcd_playInfo.lStar1);
			
			// Reaching the threshold snaps the bar exactly to the star's angle and advances
			// S_numStar, instead of adding x.
			if (SingletonNotCreate<CGameManager>.Instance.S_numGameScore >= MyGameInfo.mcd_playInfo.lStar1) {
				SingletonNotCreate<CGameManager>.Instance.S_numStar = 1;
				SingletonNotCreate<CUIManager>.Instance.curretTranScorBar.transform.localRotation = Quaternion.Euler (new Vector3(0.0f, 0.0f, CNewScoreBar.Star1Z));
			} else {
				tmpTranScorBar.localRotation = Quaternion.AngleAxis (tmpTranScorBar.localRotation.eulerAngles.z + x, Vector3.forward);
			}

		} else if (SingletonNotCreate<CGameManager>.Instance.S_numStar == 1) {
			float star1len = Mathf.Abs (CNewScoreBar.StartZ - CNewScoreBar.Star1Z);
			float tmpLength =  Mathf.Abs (CNewScoreBar.StartZ - CNewScoreBar.Star2Z) - star1len;
			x = tmpLength * (float) point / (float) (MyGameInfo.mcd_playInfo.lStar2 - MyGameInfo.mcd_playInfo.lStar1);
			
			if (SingletonNotCreate<CGameManager>.Instance.S_numGameScore >= MyGameInfo.mcd_playInfo.lStar2) {
				SingletonNotCreate<CGameManager>.Instance.S_numStar = 2;
				tmpTranScorBar.localRotation = Quaternion.Euler (new Vector3(0.0f, 0.0f, CNewScoreBar.Star2Z));
			} else {	
				tmpTranScorBar.localRotation = Quaternion.AngleAxis (tmpTranScorBar.localRotation.eulerAngles.z + x, Vector3.forward);
			} 

		} else {
			
			// The last band spans what remains of maxLength after the second star and is covered
			// by the score between lStar2 and lStar3; reaching lStar3 resets the bar's rotation to
			// zero.
			float tmpLength = maxLength - (Mathf.Abs (CNewScoreBar.StartZ - CNewScoreBar.Star2Z));
			
			x = tmpLength * ((float)point) / ((float)(MyGameInfo.mcd_playInfo.lStar3 - MyGameInfo.mcd_playInfo.lStar2));
			
			if (SingletonNotCreate<CGameManager>.Instance.S_numGameScore >= MyGameInfo.mcd_playInfo.lStar3) {
				SingletonNotCreate<CGameManager>.Instance.S_numStar = 3;
				tmpTranScorBar.localRotation = Quaternion.Euler (Vector3.zero);
			} else {
				tmpTranScorBar.localRotation = Quaternion.AngleAxis (tmpTranScorBar.localRotation.eulerAngles.z + x, Vector3.forward);
			}
			
		}
 
		// The flags are cleared only after a 0.3 s pause.
		yield return new WaitForSeconds(0.3f);
		isFlyEnd = true;
		isCreated = false;
		tmpTranScorBar.GetComponent<CNewScoreBar>().SetStar ();
		Destroy (traLabelPoint.gameObject);
		
		CPoolManager.Instance.Destroy(PoolType.Star, gameObject);
        
	}
	
	
	
}
