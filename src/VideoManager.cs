/*
 * Plays the intro movie in the Video scene and then loads the next scene. Start appends the
 * current language code and .mp4 to the movie name, and the movie starts 0.35 s later. Once
 * duration seconds have passed, skip() loads gameToLaunch through GameManager.
 */
using UnityEngine;

public class VideoManager : MonoBehaviour {

	#region singleton
	private static VideoManager mInst;
	public static VideoManager instance{ get { return mInst ; } } //retourne l'instance
	void Awake()
	{
		if( mInst == null ) mInst = this; //si je suis le seul je m'instancie
	}
	#endregion

    private string[] movieToPlay = new string[]{"JEUX_VIDEO", };
	private float timeStart;
	public float duration;
    
	private string gameToLaunch;

	bool skipping = false;

	// Use this for initialization
	void Start () {
        movieToPlay[0] += "_" + GameLocalization.instance.currentLanguage + ".mp4";

        Invoke("LateStart", 0.35f);
		timeStart = Time.time;
	}

	void LateStart()
	{
        gameToLaunch = "MainMenu";
        // nextGameStory indexes a one-entry array, so only 0 is valid here.
        Handheld.PlayFullScreenMovie(movieToPlay[GameManager.instance.nextGameStory], Color.black, FullScreenMovieControlMode.CancelOnInput, FullScreenMovieScalingMode.AspectFit);	
	}

	// Update is called once per frame
	void Update () {

        if (Time.time > timeStart + duration && !skipping)
			skip();
		
	}

	public void skip()
	{
		Debug.Log("gameToLaunch : " + gameToLaunch);
		// skipping makes the scene load happen once, whether skip comes from Update or from
		// outside.
		if (!skipping) 
		{
			skipping = true;
			switch (gameToLaunch) 
			{
			case "SlidingPuzzle":
				GameManager.instance.goToSlidingPuzzle();
				break;
			case "Tower":
				GameManager.instance.goToTower();
				break;
			case "WhackAMole":
				GameManager.instance.goToWhackAMole();
				break;
			case "Memory":
                GameManager.instance.goToMemory();
				break;
			case "MainMenu":
                GameManager.instance.goToMainMenu();
				break;
			}
		}
			
	}
}
