/*
 * Builds the art gallery screen. Each reward slot is bound to one level, difficulty and medal, and
 * is shown in full colour when unlocked or darkened otherwise. Tapping a slot calls askMore, which
 * pops up an indicator with a localized description and, for unlocked art, a larger preview.
 * Tapping the same slot again hides it, and the indicator also hides itself timeWakeup seconds
 * after the last tap.
 */
using UnityEngine;
using System.Collections;

public class PlaceGallery : MonoBehaviour {
	public GameObject indicator;
	public UITexture previewBoard;
	public UILabel labelIndicator;
	float timeStart;
	public float timeWakeup;
	GameObject exCaller;

	// Use this for initialization
	void Start () {
	
		// Reward children are named Reward01, Reward02... in level, then difficulty, then medal
		// order, so the scene must hold sizeLevel*sizeDifficulty*sizeMedal of them in that
		// sequence.
		int index=1;
		for(int i = 0 ; i < GalleryManager.instance.sizeLevel ; i++){
			for(int j = 0 ; j < GalleryManager.instance.sizeDifficulty ; j++){
				for(int k = 0 ; k < GalleryManager.instance.sizeMedal ; k++){
					UITexture target=transform.FindChild("Reward"+index.ToString("00")).GetComponent<UITexture>();
					target.gameObject.GetComponent<RewardContainer>().init((GalleryManager.LevelsGallery)i,(ScoreManager.Medal)k,(GameManager.Difficulty)j);
					target.mainTexture=GalleryManager.instance.getTextureForCondition((GalleryManager.LevelsGallery)i,(ScoreManager.Medal)k,(GameManager.Difficulty)j);
					if(GalleryManager.instance.isValidCondition((GalleryManager.LevelsGallery)i,(ScoreManager.Medal)k,(GameManager.Difficulty)j)){
						target.color=Color.white;
						target.gameObject.GetComponent<RewardContainer>().discovered=true;
					}
					else
						target.color=new Color(0,0,0,0.6f);
					index++;
				}
			}
		}
	}
	
	// Update is called once per frame
	void Update () {
		// timeStart is reset by every askMore call, so each tap restarts the hide timer.
		if(indicator.activeInHierarchy && Time.time>timeStart+timeWakeup)
			indicator.SetActive(false);
	}

	public void setIndicatorDisable(){
		if(indicator.activeInHierarchy)
			indicator.SetActive(false);
	}
		
	public void askMore(GameObject caller){
		if(caller==exCaller && indicator.activeInHierarchy)
		{
			indicator.SetActive(false);
			exCaller=null;
		}
		else{
			exCaller=caller;
			RewardContainer rc=caller.GetComponent<RewardContainer>();
			indicator.SetActive(true);						
			indicator.transform.localScale=Vector3.one*0.01f;
			// The tween is named so that a pop still running from an earlier tap is stopped before
			// the new one starts from a hundredth of full size.
			iTween.StopByName("indicatorScale");
			var anim=new Hashtable();
			anim.Add("name","indicatorScale");
			anim.Add("scale",Vector3.one);
			anim.Add("time",0.5f);
			anim.Add("easeType",iTween.EaseType.easeOutElastic);
			anim.Add("islocal",true);
			iTween.ScaleTo(indicator,anim);
			if(rc.discovered){
				// The preview's background collider is enabled only while a preview is visible.
				previewBoard.transform.parent.FindChild("BG").GetComponent<Collider>().enabled=true;
				previewBoard.enabled=true;
				previewBoard.mainTexture=rc.GetComponent<UITexture>().mainTexture;
				previewBoard.GetComponent<TweenScale>().Reset();
				previewBoard.GetComponent<TweenScale>().Play();
			}
			else{
				previewBoard.transform.parent.FindChild("BG").GetComponent<Collider>().enabled=false;
				previewBoard.enabled=false;
			}
			
			// Keys are built from enum names, so a medal value adds its name to Art_Medal_;
			// discovered slots use Art_Desc2 instead of Art_Desc.
			labelIndicator.text=(rc.discovered?GameLocalization.instance.Get("Art_Desc2"):GameLocalization.instance.Get("Art_Desc"))+GameLocalization.instance.Get("Art_Medal_"+rc.medal)+" "+GameLocalization.instance.Get("Art_In")+" \""+GameLocalization.instance.Get("Art_Game_"+rc.level)+"\" ("+GameLocalization.instance.Get("Art_Diff_"+rc.difficulty)+")";
		}
		timeStart=Time.time;
	}

	public void back(){
		GameManager.instance.goToMainMenu();
	}
}
