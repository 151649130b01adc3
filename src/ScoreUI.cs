/*
 * Runs the in-game HUD for one or two players: timer, scores, combos, lives, the goal medal, and
 * the pause and end screens. Start subscribes refresh, gameStop and gameWon to Events, and
 * OnDestroy removes them again. refresh redraws everything from ScoreManager, while Update reads
 * the timer about once per second and the combo bars every frame while the game runs. gameWon
 * schedules the optional result video and the ending popup after delays set in the inspector;
 * TowerMultiScoreUI may overwrite these delays before it fires the winner event.
 */
using UnityEngine;
using System.Collections.Generic;

public class ScoreUI : MonoBehaviour
{
	private static ScoreUI mInst;
	public static ScoreUI instance {	
		get{ return mInst; }
	}
	public string formatScore = "000000";
	public UILabel timeMin;
	public UILabel timeSec;
	public UILabel timeMinP2;
	public UILabel timeSecP2;
	public UILabel goal;
	public List<GameObject> medalRoot;
	
	public GameObject goalRoot;
	public GameObject timeRoot;
	public GameObject timeRootP2;
	public GameObject pause;
	public GameObject pauseButton;
	public GameObject backAndRetryRoot;
	public bool noTimeOnMulti;
	public bool noScoreOnMulti;
	public bool displayWin;
	public float timeBeforeVideo;
	public float timeBeforeEndPopup;
	public bool noAnimOnMulti;
	public bool timerDecrease = false;
	public bool blockAt1000 = false;
	public UISprite[] lifeP1;
	public UILabel comboP1;
	public UISprite timeComboP1;
	public UILabel scoreP1;
	public GameObject scoreP1Root;
	public UISprite[] lifeP2;
	public UILabel comboP2;
	public UISprite timeComboP2;
	public UILabel scoreP2;
	public GameObject scoreP2Root;
	public GameObject P2Root;
	public GameObject start;
	public UILabel instructionTitle;
	public UILabel instructionDesc;
	public GameObject fever;
	public UILabel playerWin;
	
	public ScoreManager.Medal medalWon;
	public int playerWon;
	private bool gameStarted;
	private bool isMulti;
	private float timeRefresh;
	private bool paused;
	
	private void Awake()
	{
		if(mInst == null)
		{
			mInst = this;			
		}
	}
	// Use this for initialization
	void Start ()
	{
		Events.instance.RefreshUIEvent+= refresh;
		Events.instance.GameStopEvent+= gameStop;
		
		Events.instance.WinnerEvent+= gameWon;
		
		isMulti = GameManager.instance.numberOfPlayer>1;

		if(timerDecrease)
		{
			// The convetTimeToString result is split at ':' into the minute and second labels, so
			// it must contain a colon; the timer here starts from ScoreManager.timeGame.
			timeMin.text = Tooltip.convetTimeToString((int)ScoreManager.instance.timeGame).Split(':')[0];
			timeSec.text = Tooltip.convetTimeToString((int)ScoreManager.instance.timeGame).Split(':')[1];
			
			if(timeRootP2 != null && isMulti)
			{
				timeMinP2.text = timeMin.text;
				timeSecP2.text = timeSec.text;
			}
		}
		
		// The text each label holds in the inspector serves as the start of the localization key;
		// for example a title text "Tower" becomes the key "Tower_Title", and the description adds
		// "_Solo" or "_Multi".
		instructionTitle.text = GameLocalization.instance.Get(instructionTitle.text+"_Title");
		if(!isMulti)
		{
			instructionDesc.text = GameLocalization.instance.Get(instructionDesc.text+"_Solo");
			P2Root.gameObject.SetActive(false);
		}
		else
		{
			instructionDesc.text = GameLocalization.instance.Get(instructionDesc.text+"_Multi");
			goalRoot.gameObject.SetActive(false);
			
			if(noTimeOnMulti && timeRoot != null)
				timeRoot.SetActive(false);
			if(noScoreOnMulti)
			{
				if(scoreP1Root != null)
					scoreP1Root.SetActive(false);
				if(scoreP2Root != null)
					scoreP2Root.SetActive(false);
			}
					
		}
	}
	
	void OnDestroy()
	{
		Events.instance.RefreshUIEvent-= refresh;
		Events.instance.GameStopEvent-= gameStop;
		
		Events.instance.WinnerEvent-= gameWon;
	}
	
	void gameStart()
	{
		Events.instance.FireGameStartEvent();
		start.SetActive(false);
		gameStarted = true;
		refresh();
		// Sets the starting point for Update's one-second timer refresh.
		timeRefresh = Time.time;
	}
	
	public void gameStop()
	{
		gameStarted=false;
	}
	
	public void gameWon(int playerNumber)
	{
		pauseButton.SetActive(false);
		medalWon = ScoreManager.instance.getMedal();
		playerWon = playerNumber;
		if(GameManager.instance.numberOfPlayer>1)
		{
			if(noAnimOnMulti)
				backAndRetryRoot.SetActive(true);
			else
			{
				if(timeBeforeVideo>0 && GameManager.instance.numberOfPlayer<2)
					Invoke("displayVideo",timeBeforeVideo);
					
				Invoke("displayWinPopup",timeBeforeEndPopup);
			}
		}
		else
		{
			if(timeBeforeVideo>0 && GameManager.instance.numberOfPlayer<2)
				Invoke("displayVideo",timeBeforeVideo);
			
			Invoke("displayWinPopup",timeBeforeEndPopup);
		}
	}
	
	public void displayVideo()
	{
		WinLoseManager.instance.play(displayWin);	
	}
	
	public void displayWinPopup()
	{
		// The element id is "EndingPopup" plus the current scene name, so UIElements needs a
		// prefab with that name for each scene.
		GUIManager.instance.displayUIElement("EndingPopup"+Application.loadedLevelName);
	}
	
	public void retry()
	{
		// timeScale is reset here because onPause leaves it at 0 while the game is paused.
		Time.timeScale = 1;
		Application.LoadLevel(Application.loadedLevelName);
		GUIManager.instance.clearUI();
	}
	
	public void quit()
	{
		Time.timeScale = 1;
		GameManager.instance.goToMainMenu();
	}
	
	public void onPause()
	{
		if(gameStarted)
		{
			// The pause event fires both when pausing and when resuming; the back and retry
			// buttons stay hidden in story mode.
			Events.instance.FireGamePauseEvent();
			
			paused = !paused;
			pause.SetActive(paused);
			if(!GameManager.instance.isInStory)
				backAndRetryRoot.SetActive(paused);
	
			if(paused)
				Time.timeScale = 0;
			else
				Time.timeScale = 1;
		}
	}
	// Update is called once per frame
	void Update ()
	{
		if(gameStarted)
		{
			if(Time.time>timeRefresh+1 && timeRoot != null)
			{
				timeMin.text = Tooltip.convetTimeToString((int)ScoreManager.instance.getTimeLeft()).Split(':')[0];
				timeSec.text = Tooltip.convetTimeToString((int)ScoreManager.instance.getTimeLeft()).Split(':')[1];
				if(timeRootP2 != null && isMulti)
					{
					timeMinP2.text = timeMin.text;
					timeSecP2.text = timeSec.text;
				}
				
				if(!isMulti && ScoreManager.instance.goalType == ScoreManager.GoalType.SECONDS)
				{
					ScoreManager.Medal medal = ScoreManager.instance.getMedal();
					goal.text = ScoreManager.instance.getMedalGoalToString(medal);
					activeMedal(medal);
					timeRefresh = Time.time;
				}
			}
			
			// Combo bars update every frame rather than on the one-second tick, and only while
			// that player has a combo; refresh sets them to zero when the combo ends.
			if(ScoreManager.instance.getPlayerScore(1).combo>0 && timeComboP1 != null)
			{
				timeComboP1.fillAmount = ScoreManager.instance.getTimeComboLeftRatio(1);	
			}
			
			if(isMulti && ScoreManager.instance.getPlayerScore(2).combo>0 && timeComboP2 != null)
			{
				timeComboP2.fillAmount = ScoreManager.instance.getTimeComboLeftRatio(2);	
			}
		}
	}
	
	public void launchFever()
	{
		fever.SetActive(true);
	}
	
	public void launchWinner( int winner)
	{
	}
	
	public void refresh()
	{
		refreshLife(lifeP1,ScoreManager.instance.getPlayerScore(1).life);
		comboP1.text = ScoreManager.instance.getPlayerScore(1).combo.ToString();
		// formatScore pads with zeros, so 42 shows as "000042"; with blockAt1000, any score of
		// 1000 or more shows as "--".
		scoreP1.text = ScoreManager.instance.getPlayerScore(1).score.ToString(formatScore);
		if(blockAt1000 && ScoreManager.instance.getPlayerScore(1).score >= 1000)
		{
			scoreP1.text ="--";	
		}
		if(ScoreManager.instance.getPlayerScore(1).combo<=0 && timeComboP1 != null)
		{
			timeComboP1.fillAmount = 0;
		}
		
		if(isMulti)
		{
			refreshLife(lifeP2,ScoreManager.instance.getPlayerScore(2).life);
			comboP2.text = ScoreManager.instance.getPlayerScore(2).combo.ToString();
			scoreP2.text = ScoreManager.instance.getPlayerScore(2).score.ToString(formatScore);
			if(blockAt1000 && ScoreManager.instance.getPlayerScore(2).score >= 1000)
			{
				scoreP2.text ="--";	
			}
			if(ScoreManager.instance.getPlayerScore(2).combo<=0 && timeComboP2 != null)
			{
				timeComboP2.fillAmount = 0;
			}
		}
		else
		{
			ScoreManager.Medal medal = ScoreManager.instance.getMedal();
			goal.text = ScoreManager.instance.getMedalGoalToString(medal);
			activeMedal(medal);
		}
	}
	
	public void refreshLife(UISprite[] lifeArray,int lifeCount)
	{
		// Enables the first lifeCount sprites and hides the rest: with 5 sprites and lifeCount 3,
		// indices 0 to 2 show and 3 to 4 hide; a count of zero or less hides them all.
		for(int i = 0; i < lifeArray.Length ; i++)
		{
			lifeArray[i].enabled=true;
			if(i >= lifeCount)
				lifeArray[i].enabled=false;
		}
		
	}
	
	public void activeMedal(ScoreManager.Medal medal)
	{
		foreach(GameObject go in medalRoot)
		{
			// Matching compares the exact GameObject name with the enum name, so each medal root
			// must be named after its ScoreManager.Medal value.
			if(go.name == medal.ToString())
				go.SetActive(true);
			else
				go.SetActive(false);
		}
	}
}
