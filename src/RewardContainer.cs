using UnityEngine;

public class RewardContainer : MonoBehaviour {

	public GalleryManager.LevelsGallery level;
	public GameManager.Difficulty difficulty;
	public ScoreManager.Medal medal;
	public bool discovered;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Sets level, medal and difficulty but leaves discovered as it is.
	/// </summary>
	public void init(GalleryManager.LevelsGallery lvl, ScoreManager.Medal med, GameManager.Difficulty diff){
		level = lvl;
		difficulty = diff;
		medal = med;
	}
}
