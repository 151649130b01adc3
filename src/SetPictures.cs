/*
 * For the given level, shows each medal's reward picture at the current difficulty in a child
 * named after that medal, tinting it white when unlocked; NONE itself is excluded.
 */
using UnityEngine;

public class SetPictures : MonoBehaviour {
	public GalleryManager.LevelsGallery level;
	void Start () {
		for(int i = 0 ; i < (int)ScoreManager.Medal.NONE ; i++){
			transform.FindChild(((ScoreManager.Medal)i).ToString()).GetComponent<UITexture>().mainTexture=GalleryManager.instance.getTextureForCondition(level,(ScoreManager.Medal)i,GameManager.instance.difficulty);
			if(GalleryManager.instance.isValidCondition(level,(ScoreManager.Medal)i,GameManager.instance.difficulty)){
				Debug.Log("Valid !");
				transform.FindChild(((ScoreManager.Medal)i).ToString()).GetComponent<UITexture>().color=Color.white;
			}
		}
	}
	
	void Update () {
	}
}
