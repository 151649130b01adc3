/*
 * Builds the whack-a-mole end-of-round popup from the round state in ScoreUI, ScoreManager and
 * GameManager. Start fills the score, difficulty and goal labels, then chooses the two-player
 * comparison or the solo medal reveal. It starts the coroutine for that path, and the navigation
 * buttons appear only when that coroutine finishes. The public methods are button handlers that
 * forward to ScoreUI or GameManager.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class EndingPopupMole : MonoBehaviour
{

	public FBButtonUnderParental fbButton;
	public UILabel score;
	public UILabel difficulty;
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
		fbButton.score=  ScoreUI.instance.scoreP1.text;
		// This level name is appended to "Art_Game_" by the Facebook button to find the localized
		// game name.
		fbButton.level="WHACKAMOLE";


		
		difficulty.text = GameManager.instance.difficulty.ToString () + " :";
		
		for (int i=0; i<(int)ScoreManager.Medal.NONE; i++) {
			// Goals are shown as points, for example "40 pts", with one label per medal child
			// named after its enum value.
			objectiveRoot.transform.FindChild (((ScoreManager.Medal)i).ToString ()).GetComponent<UILabel> ().text =  ScoreManager.instance.getGoalMedal((ScoreManager.Medal)i).ToString ()+" pts"; 	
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
			
			// Only playerWon == 1 makes player 1 the winner; any other value shows player 2 as the
			// winner.
			if(ScoreUI.instance.playerWon==1){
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
	/// After 1.5 s, medals are lit from BRONZE down to index 0 wherever the index is at least
	/// medalWon, with 0.5 s between them. A medalWon at index 0 lights every medal down to 0, while
	/// one above BRONZE lights none. The gallery condition for WHACKAMOLE is recorded only after
	/// the reveal.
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

		GalleryManager.instance.validCondition(GalleryManager.LevelsGallery.WHACKAMOLE,ScoreUI.instance.medalWon,GameManager.instance.difficulty);

		if (GameManager.instance.isInStory){
			continueRoot.SetActive (true);
		} else {
			backAndRetryRoot.SetActive (true);
		}		yield break;
	}
	
	/// <summary>
	/// The multiplayer path shows only Back/Retry after the delay, with no medals and no gallery
	/// update.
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
	/// Saves the advanced story step under the "Story" PlayerPrefs key before loading the video;
	/// isInStory is left as it is.
	/// </summary>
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
