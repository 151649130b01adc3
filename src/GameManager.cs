/*
 * Persistent manager that routes scene changes through a loading screen, plays looping ambiance
 * audio, picks the interface language and maps the Escape key. The goTo methods clear the GUI; all
 * but goToVideo then run loadingLevelAsync, which fades the loading UI in, waits for it to report
 * finished and starts the async load. OnLevelWasLoaded then fades the loading UI out in the new
 * scene. From Splash, Start moves to the Video scene after four seconds without the loading
 * fade-in.
 */
using UnityEngine;
using System.Collections;

public class GameManager : MonoBehaviour{

    public enum Difficulty {EASY = 0, NORMAL = 1, HARD = 2}
    public enum Langages {FR = 0, EN = 1}

    public Texture2D[] langagesFlags;
	public Langages defaultLangage;

    public AudioClip[] ambiances;
    private AudioSource ambianceSource;

    public Texture2D loadingLogo;
    public GUIStyle labelStyle;

	public AsyncOperation async;
    public Difficulty difficulty = Difficulty.NORMAL;
    public int numberOfPlayer = 1;

    public Texture2D blackPixel;

	public LoadingUI loadingUI;

	private int loadLength;
	public bool showLoading;
	public string lastScene = string.Empty;

    public int nextGameStory;//contient le numero de la randoms
    public string[] gameStory;//contient une liste de point w'ont va visiter

    public bool isInStory;

    #region singleton
	private static GameManager mInst;
	public static GameManager instance{ get { return mInst ; } } //retourne l'instance
    
	private void Awake(){
		if( mInst == null ) mInst = this; //si je suis le seul je m'instancie
		DontDestroyOnLoad(gameObject); //je ne veux pas me faire detruire entre les scenes

        Screen.sleepTimeout = 1000; // screen timeout en secondes
	}
    #endregion

    private void Start()
    {
        // The AudioSource is added at runtime, then configured as the looping ambiance channel
        // used by the fade helpers.
        gameObject.AddComponent<AudioSource>();//pour les reverb zones chiantes de unity
        ambianceSource = GetComponent<AudioSource>();
        ambianceSource.loop = true;
        ambianceSource.volume = 1f;
        if (Application.loadedLevelName == "Splash")
            Invoke("goToVideo", 4f);
    }

    private void Update()
    {       
		// Escape quits from the main menu; in other scenes it pauses through ScoreUI when one
		// exists.
		if(Input.GetKeyDown(KeyCode.Escape)) {
            if (Application.loadedLevelName == "MainMenu") //oblige de l'appeler sinon on ne passe jamais dans les autres if!
                Application.Quit();
            else if (ScoreUI.instance != null)
                ScoreUI.instance.onPause();
		}
       
    }

    private void OnLevelWasLoaded()
    {
        if(Application.loadedLevelName != "Splash")
            StartCoroutine(fadeOut());
    }

    private void fadeInAmbiance(float delay)
    {
        // Does nothing while the player has muted music, leaving the volume where it is.
        if (Player.instance.properties.musicMute) return;

        Hashtable hash = new Hashtable();
        hash.Add("delay", delay);
        hash.Add("time", 2f);
        hash.Add("volume", 1f);
        // ignoretimescale keeps the fade running while Time.timeScale is 0, e.g. during a pause.
        hash.Add("ignoretimescale", true);

        hash.Add("audiosource", ambianceSource);
        iTween.AudioTo(gameObject, hash);
    }

    public void stopAmbiance()
    {
        ambianceSource.volume = 0;
    }

    private void fadeOutAmbiance()
    {
        Hashtable hash = new Hashtable();
        hash.Add("time", 1f);
        hash.Add("volume", 0);
        hash.Add("audiosource", ambianceSource);
        iTween.AudioTo(gameObject, hash);
    }

    public void goToVideo()
    {
        GUIManager.instance.clearUI();
		async = Application.LoadLevelAsync("Video");
    }

    public void goToMainMenu()
    {
        GUIManager.instance.clearUI();
        StartCoroutine(loadingLevelAsync("MainMenu"));
    }

    public void goToSlidingPuzzle()
    {
        GUIManager.instance.clearUI();
        StartCoroutine( loadingLevelAsync("SlidingPuzzle") );
    }

    public void goToMemory()
    {
        GUIManager.instance.clearUI();
        StartCoroutine(loadingLevelAsync("Memory") );
    }

    public void goToWhackAMole()
    {
        GUIManager.instance.clearUI();
        StartCoroutine(loadingLevelAsync("WhackAMole") );
    }

    public void goToTower()
    {
        GUIManager.instance.clearUI();
        StartCoroutine(loadingLevelAsync("Tower") );
    }

    public void goToGallery()
    {
        GUIManager.instance.clearUI();
        StartCoroutine(loadingLevelAsync("Gallery"));
    }
    
    public void reloadLevel(string level)
    {
        GUIManager.instance.clearUI();
        StartCoroutine(loadingLevelAsync(level));
    }

	public IEnumerator loadingLevelAsync(string level)
	{
		loadingUI.FadeIn();

		// Polls each frame until LoadingUI sets loadingFinish, then waits one more second; the
		// load starts only after both, and async keeps its handle.
		while (!loadingUI.loadingFinish)
			yield return 0;
        yield return new WaitForSeconds(1f);
        async = Application.LoadLevelAsync(level);
      
	}

    public IEnumerator fadeOut()
    {
        yield return 0;
        loadingUI.FadeOut();
    }

	public void checkLanguage()
	{
		// A saved choice wins; otherwise the device language is mapped to a code and saved, so
		// later launches read the stored value even if the device language changes.
		if(PlayerPrefs.HasKey("language"))
			GameLocalization.instance.startingLanguage = PlayerPrefs.GetString("language");
		else
		{
			GameLocalization.instance.startingLanguage = getLocalLangage();
			saveLanguage(GameLocalization.instance.startingLanguage);
		}
	}

	public void saveLanguage(string language)
	{
		PlayerPrefs.SetString("language", language);
	}

	public string getLocalLangage()
	{
		// Maps five system languages to two-letter codes; any other, e.g. Japanese, falls back to
		// EN.
		switch (Application.systemLanguage) {
		case SystemLanguage.English : 
			return "EN";
		case SystemLanguage.German : 
			return "DE";
		case SystemLanguage.Spanish : 
			return "ES";
		case SystemLanguage.Italian : 
			return "IT";
		case SystemLanguage.French : 
			return "FR";
		default :
			return "EN";
		}
	}
    void OnApplicationQuit()
    {
    }
}
