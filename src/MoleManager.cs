/*
 * Runs the pace and end of a round. actualRatio, which the moles read as a wait multiplier, drops
 * by losingRatioPerTimeStep every timeStep down to minRatio. It is pinned to feverRatio once the
 * time left falls under timeBeforeEndFever. When player 1 dies or the clock runs out, it picks the
 * winner and fires the stop event. It also runs the bonus slow motion and throttles the mole
 * sounds.
 */
using UnityEngine;
using System.Collections;

public class MoleManager : MonoBehaviour {
	public GameObject smokeEffect;
	public float losingRatioPerTimeStep;
	public float minRatio;
	public float feverRatio;
	public float timeStep;
	public float timeBeforeEndFever;
	public float actualRatio;
	float lastRatioRefresh;
	bool gameStarted;

	bool isSlowingDown;
	public float scaleSlowDown;
	public float timeSlowDown;
	public GameObject[] sound;
	public float[] indexRatioImage;
	public float[] indexWidthImage;
	public enum soundTypeWhackAMole{HIT,BONUS,MALUS};
	float lastSound=-5f;

	// Use this for initialization
	void Start () {
		actualRatio=1f;
		Events.instance.GameStartEvent+=onGameStart;
		Events.instance.GameStopEvent+=onGameStop;
	}
	void OnDestroy(){
		Events.instance.GameStartEvent-=onGameStart;
		Events.instance.GameStopEvent-=onGameStop;
	}

	public void onGameStart(){
		ScoreManager.instance.startTimer();
		lastRatioRefresh=ScoreManager.instance.startTime;
		gameStarted=true;			
	}
	public void onGameStop(){
		gameStarted=false;
	}
	void Update(){
		if(gameStarted)
		{
			// Decay stops once the fever ratio is set and while slow motion runs. Example:
			// starting at 1 with a loss of 0.05 and minRatio 0.4, the floor is reached after 12
			// steps.
			if(actualRatio!=feverRatio && !isSlowingDown){
				if(ScoreManager.instance.getTimeLeft()<timeBeforeEndFever){
					actualRatio=feverRatio;
					ScoreUI.instance.launchFever();
					Debug.Log("Fever !");
				}				

				if(Time.time>lastRatioRefresh+timeStep)
				{
					actualRatio=Mathf.Clamp(actualRatio-losingRatioPerTimeStep,minRatio,1f);
					lastRatioRefresh=Time.time;				
				}
			}
		}
		if(gameStarted)
			if(ScoreManager.instance.isPlayerDead(1) || ScoreManager.instance.isTimeOver()){
			Time.timeScale=1f;
			if(GameManager.instance.numberOfPlayer<2)
			{
				if(ScoreManager.instance.isTimeOver())
					WinLoseManager.instance.play(true);
				else
					WinLoseManager.instance.play(false);
			}

			// A multiplayer game that times out goes to the best score; any other ending names
			// player 1.
			if(ScoreManager.instance.isTimeOver() && GameManager.instance.numberOfPlayer>1)
				Events.instance.FireWinnerEvent(ScoreManager.instance.getBestPlayerScore());
			else
				Events.instance.FireWinnerEvent(1);

			Events.instance.FireGameStopEvent();
		}		
	}
	
	#region SlowDown
	public void slowDown(){
		if(isSlowingDown)
			StopCoroutine("coroutineSlowDown");
		StartCoroutine("coroutineSlowDown");
		
	}
	public IEnumerator coroutineSlowDown(){
		isSlowingDown=true;
		Time.timeScale=0.3f;
		// WaitForSeconds uses scaled time: timeSlowDown 2 and scaleSlowDown 0.3 wait 0.6 game
		// seconds, which is 2 real seconds at timeScale 0.3.
		yield return new WaitForSeconds(timeSlowDown*scaleSlowDown);
		isSlowingDown=false;
		Time.timeScale=1f;
	}
	#endregion
	
	#region MalusAnim & Sound
	public void malusAnimation(){
		if(smokeEffect!=null)
			smokeEffect.GetComponent<SmokeEffect>().smokeScreen();
	}
	public void playSound(soundTypeWhackAMole type){
		// At most one sound plays per five scaled seconds, and lastSound starts at -5 so the first
		// can play almost at once. The sound array must follow the enum order HIT, BONUS, MALUS.
		if(Time.time-lastSound>5)
		{
			Instantiate(sound[(int)type]);
			lastSound=Time.time;
		}		
	}
	#endregion
}
