/*
 * Builds the memory game's end-of-round popup from the round state held in ScoreUI, ScoreManager
 * and GameManager. Start fills the score, difficulty and medal objective labels. It then picks
 * either the two-player comparison or the solo medal display and starts the matching coroutine.
 * The navigation buttons appear only when that coroutine finishes its delay. retry, quit and
 * storyNext are button handlers that hand control back to ScoreUI or GameManager.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class EndingPopupMemory : MonoBehaviour
{

	public FBButtonUnderParental fbButton;
	public UILabel score;
	public UILabel difficulty;
	public UISprite ptiDerFace;
	public UILabel congrats;
	public GameObject backAndRetryRoot;
	public GameObject continueRoot;
	public GameObject facebookRoot;
	public GameObject medalRoot;
	public GameObject rewardRoot;
	public GameObject objectiveRoot;
	public GameObject soloRoot;
	public GameObject multiRoot;
	public Texture2D P1WinFace;
	public Texture2D P1LoseFace;
	public Texture2D P2WinFace;
	public Texture2D P2LoseFace;
	public UISprite P1Face;
	public UISprite P2Face;
	public UILabel P1VictoryLabel;
	public UILabel P2VictoryLabel;
	public UILabel P1Score;
	public UILabel P2Score;
	// Use this for initialization
	void Start ()
	{
		score.text = ScoreUI.instance.scoreP1.text;
		fbButton.score= ScoreUI.instance.scoreP1.text;
		fbButton.level = "MEMORY";

		// A score text containing "--" counts as a lost round. The face and the congratulation
		// text switch to their losing versions, and the label's LocalizeText component is disabled
		// once the text is set here.
		if(score.text.Contains("--")){
			ptiDerFace.spriteName="ui_ptider";
			congrats.text=GameLocalization.instance.Get("Lose");
			congrats.GetComponent<LocalizeText>().enabled=false;
		}

		difficulty.text = GameManager.instance.difficulty.ToString () + " :";

		// Medal enum values from 0 up to NONE are used both as indices and as child names, so
		// each objective child must be named exactly like its enum value.
		for (int i=0; i<(int)ScoreManager.Medal.NONE; i++) {
			// Each goal label reads "<" followed by the goal value, so a goal of 40 shows "<40".
			objectiveRoot.transform.FindChild (((ScoreManager.Medal)i).ToString ()).GetComponent<UILabel> ().text = "<" + ScoreManager.instance.getGoalMedal ((ScoreManager.Medal)i).ToString (); 	
		}

		//play facebook only singLe player
		if (GameManager.instance.numberOfPlayer>1) {
			facebookRoot.SetActive(false);
		}

		if (GameManager.instance.numberOfPlayer>1) {
			//show result seperated
			soloRoot.SetActive(false);

			P1Score.text = ScoreUI.instance.scoreP1.text;
			P2Score.text = ScoreUI.instance.scoreP2.text;

			// A playerWon of exactly 1 gives player 1 the winning face and label; any other value
			// gives them to player 2.
			if(ScoreUI.instance.playerWon==1){
				// Sprite names come from the assigned textures' names, so the atlas must hold
				// sprites named exactly like those textures.
				P1Face.spriteName = P1WinFace.name;
				P2Face.spriteName = P2LoseFace.name;
				
				P1VictoryLabel.text = GameLocalization.instance.Get("Victory");
				P2VictoryLabel.text = GameLocalization.instance.Get("Lose");
			}
			else{
				P1Face.spriteName = P1LoseFace.name;
				P2Face.spriteName = P2WinFace.name;
				
				P1VictoryLabel.text = GameLocalization.instance.Get("Lose");
				P2VictoryLabel.text = GameLocalization.instance.Get("Victory");

			}

			StartCoroutine(coroutine_AnimEndMulti());
		} else {
			multiRoot.SetActive(false);
			StartCoroutine(coroutine_AnimEnd());
		}

	}
	/// <summary>
	/// Waits 1.5 s, then walks the medal indices from BRONZE down to 0. It lights every medal,
	/// reward and objective whose index is at least medalWon, pausing 0.5 s after each. With
	/// medalWon at index 1, BRONZE lights first and index 1 last; a medalWon above BRONZE lights
	/// none. The gallery condition is recorded only after the reveal finishes.
	/// </summary>
	IEnumerator coroutine_AnimEnd(){
		yield return new WaitForSeconds(1.5f);
		for (int i=(int)ScoreManager.Medal.BRONZE; i>=0; i--) {	
			if (((int)ScoreUI.instance.medalWon)<=i) {
				UISprite medal = medalRoot.transform.FindChild(((ScoreManager.Medal)i).ToString()).GetComponent<UISprite>();
				medal.color = Color.white;
				medal.GetComponent<TweenScale>().enabled = true;
				
				UITexture reward = rewardRoot.transform.FindChild(((ScoreManager.Medal)i).ToString()).GetComponent<UITexture>();
				reward.color = Color.white;
				
				UILabel objective = objectiveRoot.transform.FindChild(((ScoreManager.Medal)i).ToString()).GetComponent<UILabel>();
				objective.color = Color.white;
				yield return new WaitForSeconds(.5f);
			}
		}
		GalleryManager.instance.validCondition(GalleryManager.LevelsGallery.MEMORY,ScoreUI.instance.medalWon,GameManager.instance.difficulty);

		// Story mode offers Continue (storyNext), while free play offers Back and Retry.
		if (GameManager.instance.isInStory){
			continueRoot.SetActive (true);
		} else {
			backAndRetryRoot.SetActive (true);
		}
		yield break;
	}

	/// <summary>
	/// Two-player results skip the medals and the gallery update; only Back/Retry appears, after
	/// the same 1.5 s delay.
	/// </summary>
	IEnumerator coroutine_AnimEndMulti(){
		yield return new WaitForSeconds(1.5f);
		backAndRetryRoot.SetActive (true);

	}

	public void retry(){
		ScoreUI.instance.retry();
	}
	public void quit(){
		ScoreUI.instance.quit();
	}
	/// <summary>
	/// Advances the story step and leaves story mode, then writes the step to PlayerPrefs under
	/// "Story" and saves before switching to the video.
	/// </summary>
	public void storyNext(){
		GameManager.instance.nextGameStory++;
		GameManager.instance.isInStory = false;
		PlayerPrefs.SetInt ("Story", GameManager.instance.nextGameStory);
		PlayerPrefs.Save();
		GameManager.instance.goToVideo ();
		
	}
	// Update is called once per frame
	void Update () {
	
	}
}
