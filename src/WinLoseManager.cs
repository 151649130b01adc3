using UnityEngine;

public class WinLoseManager : MonoBehaviour {

    #region singleton
    private static WinLoseManager mInst;
    public static WinLoseManager instance { get { return mInst; } } //retourne l'instance
    void Awake()
    {
        if (mInst == null) mInst = this; //si je suis le seul je m'instancie
        else Destroy(gameObject);
        DontDestroyOnLoad(gameObject); //je ne veux pas me faire detruire entre les scenes
    }
    #endregion

	/// <summary>
	/// Each result has two videos; one is chosen at random.
	/// </summary>
	private string[] winVideo = new string[]{"YOU WIN01.mp4", "YOU WIN02.mp4"};
	private string[] loseVideo = new string[]{"YOU LOSE01.mp4", "YOU LOSE02.mp4"};
	// Use this for initialization
	void Start () {
	}

	public void play(bool win)
	{
		// Range(0,2) on integers excludes 2, giving 0 or 1.
		int indexMovieToPlay = Random.Range(0,2);

		string[] movieToPlay = new string[2];
		if (win)
			movieToPlay = winVideo;
		else
			movieToPlay = loseVideo;
		Debug.Log("play : " + movieToPlay[indexMovieToPlay]);
		Handheld.PlayFullScreenMovie(movieToPlay[indexMovieToPlay], Color.black, FullScreenMovieControlMode.CancelOnInput, FullScreenMovieScalingMode.AspectFit);
	}
}
