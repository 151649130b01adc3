/*
 * Drives the main menu. A game button stores its own name as the game to launch and opens the
 * options panel with animated panels. The difficulty and player buttons write their names into
 * GameManager, and startGame launches the stored choice once. While loading is set, the option
 * changes and further launches are ignored.
 */
using UnityEngine;
using System.Collections;

public class MainMenuUI : MonoBehaviour
{

	public GameObject optionPanel;
	public GameObject difficultyPanel;
	public GameObject playerPanel;
	public GameObject startPanel;
	public GameObject loadingLabel;
	bool loading = false;
	public UISprite drapal;
	
	public SpriteAnimationPlane sap;
	public GameObject[] selectorDifficulty;
	public GameObject[] selectorPlayer;
	
	public UILabel gameName;
	
	public GameObject storyPanel;
	public UILabel introText;
	
	private string gameToLaunch;

	// Use this for initialization
	void Start ()
	{
		drapal.spriteName = "lang" + GameLocalization.instance.currentLanguage;
		if (GameManager.instance.isInStory) {
			storyPanel.SetActive (true);
			// Story step 0 shows the intro text; any later step shows the continue text.
			if (GameManager.instance.nextGameStory == 0)
				introText.text = GameLocalization.instance.Get ("Intro_Text");
			else
				introText.text = GameLocalization.instance.Get ("Continue_Text");
		}
	}
	
	
	// Method to lauch a specific game: from the button itself
	public void launchGame (GameObject caller)
	{
		
		// The button's name is the game id and must match a case in startGame, such as
		// "WhackAMole".
		gameToLaunch = caller.name;
		optionPanel.SetActive (true);
		
		sap.gameObject.SetActive (true);
		sap.restart ();
		
		//animer le scale
		difficultyPanel.transform.localScale = Vector3.one * 0.01f;
		playerPanel.transform.localScale = Vector3.one * 0.01f;
		startPanel.transform.localScale = Vector3.one * 0.01f;
		
		// Running tweens are stopped by name before new ones start, so reopening the panel does
		// not stack animations.
		iTween.StopByName (difficultyPanel, "scalemenu");
		iTween.StopByName (playerPanel, "scalemenu");
		iTween.StopByName (startPanel, "scalemenu");
		
		Hashtable parametres = new Hashtable ();
		
		// Utilisation du nom pour stoper l'animation le moment venu
		parametres.Add ("name", "scalemenu");
		parametres.Add ("scale", Vector3.one);
		parametres.Add ("time", 0.3f);
		parametres.Add ("easeType", iTween.EaseType.easeOutElastic);
		parametres.Add ("islocal", true);
		parametres.Add ("delay", 0);
		
		iTween.ScaleTo (difficultyPanel, parametres);
		
		// Copies the parameters so each panel gets its own delay (0, 0.1 and 0.2 s), giving a
		// staggered pop-in.
		Hashtable parametres2 = (Hashtable)parametres.Clone ();
		parametres2 ["delay"] = 0.1f;
		iTween.ScaleTo (playerPanel, parametres2);
		
		Hashtable parametres3 = (Hashtable)parametres.Clone ();
		parametres3 ["delay"] = 0.2f;
		iTween.ScaleTo (startPanel, parametres3);
		
		foreach (GameObject g in selectorDifficulty) {
			g.SetActive (false);
		}
		foreach (GameObject g in selectorPlayer) {
			g.SetActive (false);
		}
		// selectorDifficulty is indexed by the difficulty's enum value, and selectorPlayer by
		// player count minus one, so 2 players selects index 1.
		selectorDifficulty [(int)GameManager.instance.difficulty].SetActive (true);
		selectorPlayer [GameManager.instance.numberOfPlayer - 1].SetActive (true);
		
		// The name is upper-cased for the key, so "WhackAMole" looks up "Art_Game_WHACKAMOLE".
		gameName.text = GameLocalization.instance.Get ("Art_Game_" + gameToLaunch.ToUpper ());
		
	}
	
	public void changeDifficulty (GameObject caller)
	{
		if (loading)
			return;
		
		selectorDifficulty [(int)GameManager.instance.difficulty].SetActive (false);
		// The button name must be a Difficulty enum name; Enum.Parse throws on any other name.
		GameManager.instance.difficulty = (GameManager.Difficulty)System.Enum.Parse (typeof(GameManager.Difficulty), caller.name);
		selectorDifficulty [(int)GameManager.instance.difficulty].SetActive (true);
	}
	
	public void changePlayer (GameObject caller)
	{
		if (loading)
			return;
		
		selectorPlayer [GameManager.instance.numberOfPlayer - 1].SetActive (false);
		// The button name must parse as an integer, for example "2" for two players.
		GameManager.instance.numberOfPlayer = int.Parse (caller.name);
		selectorPlayer [GameManager.instance.numberOfPlayer - 1].SetActive (true);
	}
	
	public void goGallery ()
	{
		gameToLaunch = "Gallery";
		startGame ();
	}
	
	public void goExit ()
	{
		gameToLaunch = "Exit";
		startGame ();
	}
	
	public void goVideo ()
	{
		GameManager.instance.goToVideo ();
	}
	
	public void changeLanguage ()
	{
		// Finds the current language's index and moves to the next one, wrapping around. With 3
		// languages and the current one at index 2, i becomes 3 and wraps to 0; a language not in
		// the list leaves i at 0, so index 1 is chosen when one exists.
		int i = 0;
		for (int j = 0; j < GameLocalization.instance.languages.Length; j++) {
			if (GameLocalization.instance.currentLanguage == GameLocalization.instance.languages [j].name) {
				i = j;
				break;
			}
		}
		++i;
		if (i >= GameLocalization.instance.languages.Length)
			i = 0;
		
		GameLocalization.instance.currentLanguage = GameLocalization.instance.languages [i].name;
		drapal.spriteName = "lang" + GameLocalization.instance.currentLanguage;
		
	}
	
	public void startGame ()
	{
		if (loading)
			return;
		startPanel.SetActive (false);
		loadingLabel.SetActive (true);
		
		// Set once and not cleared in this class, so later option changes and launches are
		// ignored.
		loading = true;
		
		switch (gameToLaunch) {
		case "SlidingPuzzle":
			GameManager.instance.goToSlidingPuzzle ();
			break;
		case "Tower":
			GameManager.instance.goToTower ();
			break;
		case "WhackAMole":
			GameManager.instance.goToWhackAMole ();
			break;
		case "Memory":
			GameManager.instance.goToMemory ();
			break;
		case "Gallery":
			GameManager.instance.goToGallery ();
			break;
		case "Exit":
			Application.Quit ();
			break;
		}
	}
	
	//close whtever is opened: useally go back to the game list
	public void backToMenu ()
	{
		// Only hides the panel and animation; gameToLaunch keeps its last value.
		optionPanel.SetActive (false);
		sap.gameObject.SetActive (false);
	}
}
