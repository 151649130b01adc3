/*
 * Builds the sliding puzzle's end-of-round popup, which shows the finishing time instead of a
 * score along with a thumbnail of the puzzle image. Start copies the time, goals and thumbnail,
 * then always runs the solo medal reveal. The reveal finishes by showing Continue in story mode or
 * Back/Retry otherwise.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class EngindPopupSliding : MonoBehaviour
{

	public FBButtonUnderParental fbButton;
	public UILabel min;
	public UILabel sec;
	public UILabel difficulty;
	public UISprite miniature;
	public GameObject backAndRetryRoot;
	public GameObject continueRoot;
	public GameObject facebookRoot;
	public GameObject medalRoot;
	public GameObject rewardRoot;
	public GameObject objectiveRoot;
	// Use this for initialization
	void Start () {
		min.text=ScoreUI.instance.timeMin.text;
		sec.text=ScoreUI.instance.timeSec.text;
		// The shared score is the time as "min:sec", built from the two copied labels.
		fbButton.score=  min.text+":"+sec.text;
		fbButton.level="SLIDINGPUZZLE";
		
		difficulty.text=GameManager.instance.difficulty.ToString()+ " :";
		// Needs a scene object named "SlidingPuzzle" carrying a SlidingPuzzleManager; its
		// snapshotID is used directly as the sprite name.
		miniature.spriteName=GameObject.Find ("SlidingPuzzle").GetComponent<SlidingPuzzleManager>().snapshotID;
		
		
		for(int i=0;i<(int)ScoreManager.Medal.NONE;i++){
			// Goals come preformatted from getMedalGoalToString, prefixed with "<".
			objectiveRoot.transform.FindChild(((ScoreManager.Medal)i).ToString()).GetComponent<UILabel>().text ="<"+ ScoreManager.instance.getMedalGoalToString((ScoreManager.Medal)i); 
		}

		if (GameManager.instance.numberOfPlayer>1) {
			facebookRoot.SetActive(false);
		}
		
		StartCoroutine(coroutine_AnimEnd());
	}
	
	/// <summary>
	/// After 1.5 s, lights every medal from BRONZE down to index medalWon, 0.5 s apart, then
	/// records the SLIDINGPUZZLE gallery condition.
	/// </summary>
	IEnumerator coroutine_AnimEnd(){
		yield return new WaitForSeconds(1.5f);
		for(int i=(int)ScoreManager.Medal.BRONZE;i>=0;i--){	
			if(((int)ScoreUI.instance.medalWon)<=i){
				UISprite medal = medalRoot.transform.FindChild(((ScoreManager.Medal)i).ToString()).GetComponent<UISprite>();
				medal.color = Color.white;
				medal.GetComponent<TweenScale>().enabled=true;
				
				UITexture reward = rewardRoot.transform.FindChild(((ScoreManager.Medal)i).ToString()).GetComponent<UITexture>();
				reward.color = Color.white;
				
				UILabel objective = objectiveRoot.transform.FindChild(((ScoreManager.Medal)i).ToString()).GetComponent<UILabel>();
				objective.color = Color.white;
				yield return new WaitForSeconds(.5f);
			}
		}

		GalleryManager.instance.validCondition(GalleryManager.LevelsGallery.SLIDINGPUZZLE,ScoreUI.instance.medalWon,GameManager.instance.difficulty);

		if (GameManager.instance.isInStory){
			continueRoot.SetActive (true);
		} else {
			backAndRetryRoot.SetActive (true);
		}
		yield break;
	}

	public void retry(){
		ScoreUI.instance.retry();
	}
	public void quit(){
		ScoreUI.instance.quit();
	}
	public void storyNext(){
		GameManager.instance.nextGameStory++;		
		PlayerPrefs.SetInt ("Story", GameManager.instance.nextGameStory);
		PlayerPrefs.Save();
		GameManager.instance.goToVideo ();
	}
	
	// Update is called once per frame
	void Update () {

	}
}
