/*
 * Drives one mole through a round. While hidden, it rolls a chance each refresh period to rise.
 * Once up, it stays for a time set by difficulty and then sinks. iTween moves the sprite, and the
 * sprite's fill amount reveals it in step with the move. Both waits are multiplied by
 * MoleManager.actualRatio, so a smaller ratio makes the mole faster. MoleCharacter.pickOne chooses
 * the picture and calls changePositionHide to recompute the raised and hidden spots, and
 * MoleCollider arms the hit box while the mole is up.
 */
using UnityEngine;
using System.Collections;

public class MoleApparition : MonoBehaviour {
	public MoleManager moleManager;
	MoleCollider moleCollider;
	MoleCharacter moleCharacter;
	public float refreshPeriod;
	public float chanceToAppearOnPeriod;
	public float[] lenghtStandUpDifficulty;
	float lenghtStandUp;		
	float lastRefresh;
	float startStanding;
	bool isUp;
	float ratioHeroOnTop;
	Vector3 positionHeroOnTop;
	Vector3 positionHeroHide;
	UISprite thisSprite;
	Hashtable ht;

	bool spriteIsMoving;

	public float speedMoveUpAnim;
	public iTween.EaseType moveUpAnim;
	public float speedMoveDownAnim;
	public iTween.EaseType moveDownAnim;

	bool gameStarted;
	Vector3 basePosition;
	float actualSlowedAnimRatio;

	void Start () {
		lenghtStandUp=lenghtStandUpDifficulty[(int)GameManager.instance.difficulty];

		moleCollider=GetComponent<MoleCollider>();
		moleCharacter=GetComponent<MoleCharacter>();
		thisSprite=GetComponent<UISprite>();
		ratioHeroOnTop=thisSprite.fillAmount;
		// basePosition is the current position pushed up by the part of the sprite that the
		// starting fill hides, so the positions later computed for other pictures all share it.
		basePosition=transform.localPosition+transform.up*thisSprite.localSize.y*(1f-ratioHeroOnTop)*transform.localScale.y;
		changePositionHide(thisSprite.localSize.y,int.Parse(thisSprite.spriteName));
		thisSprite.fillAmount=0;
		lastRefresh=Time.time;
		Events.instance.GameStartEvent+=onGameStart;
		Events.instance.GameStopEvent+=onGameStop;
	}
	void OnDestroy(){
		Events.instance.GameStartEvent-=onGameStart;
		Events.instance.GameStopEvent-=onGameStop;
	}
	public void onGameStart(){
		moleCharacter.pickOne();
		gameStarted=true;
	}
	public void onGameStop(){
		iTween.Stop(gameObject);
		spriteIsMoving=false;
		gameStarted=false;
		transform.localPosition=positionHeroHide;
		thisSprite.fillAmount=0;
		moleCollider.setActiveCollider(false,0);
	}

	void Update () {
		if(!spriteIsMoving)
		{
			if(gameStarted){
				
				if(!isUp)
				{
					// Example: refreshPeriod 2 with actualRatio 0.5 gives a roll every second; a
					// failed roll restarts the wait.
					if(Time.time>lastRefresh+refreshPeriod*moleManager.actualRatio)
					{
						if(Random.Range(0f,100f)<=chanceToAppearOnPeriod)
							moveUp();
						else
							lastRefresh=Time.time;
					}
				}
				else
				{
					// The stand time counts from startStanding, which onCompleteAnim sets when the
					// rise finishes.
					if(Time.time>startStanding+lenghtStandUp*moleManager.actualRatio)
					{
						moleCollider.setActiveCollider(false);
						moveDown();
					}
				}
			}
		}
	}	
	public void moveUp(){
		moleCharacter.pickOne();
		moleCollider.setActiveCollider(true,int.Parse(thisSprite.spriteName));
		ht=new Hashtable();
		ht.Add("time",speedMoveUpAnim);
		ht.Add("easetype",moveUpAnim);
		ht.Add("position",positionHeroOnTop);
		ht.Add("islocal",true);		
		ht.Add("onupdate","onUpdateAnim");
		ht.Add("oncomplete","onCompleteAnim");
		ht.Add("oncompletetarget",gameObject);
		iTween.MoveTo(gameObject,ht);
		// Update ignores this mole until onCompleteAnim or onGameStop clears the flag.
		spriteIsMoving=true;
		isUp=true;
	}
	public void moveDown(){
		ht=new Hashtable();
		ht.Add("time",speedMoveDownAnim);
		ht.Add("easetype",moveDownAnim);
		ht.Add("position",positionHeroHide);
		ht.Add("islocal",true);		
		ht.Add("onupdate","onUpdateAnim");
		ht.Add("oncomplete","onCompleteAnim");
		ht.Add("oncompletetarget",gameObject);
		iTween.MoveTo(gameObject,ht);
		spriteIsMoving=true;
		isUp=false;
	}

	public void onUpdateAnim(){
		// The fill grows with the share of the path already covered, from 0 at the hidden spot to
		// ratioHeroOnTop at the top; Mathf.Lerp clamps that share to 0..1.
		thisSprite.fillAmount=Mathf.Lerp(0,ratioHeroOnTop,1-Vector3.Distance(transform.localPosition,positionHeroOnTop)/Vector3.Distance(positionHeroHide,positionHeroOnTop));
	}
	public void onCompleteAnim(){
		thisSprite.fillAmount=ratioHeroOnTop*(1-Vector3.Distance(transform.localPosition,positionHeroOnTop)/Vector3.Distance(positionHeroHide,positionHeroOnTop));
		startStanding=Time.time;
		lastRefresh=Time.time;
		spriteIsMoving=false;
	}
	public void changePositionHide(float newHeight,int index){
		ratioHeroOnTop=moleManager.indexRatioImage[index];
		// Example: height 100, scale 1 and ratio 0.8 put the raised spot 20 below basePosition and
		// the hidden spot 80 below that, exactly one visible height lower.
		positionHeroOnTop=basePosition-transform.up*thisSprite.localSize.y*(1f-ratioHeroOnTop)*transform.localScale.y;
		positionHeroHide=positionHeroOnTop-transform.up*ratioHeroOnTop*newHeight*transform.localScale.y;
		transform.localPosition=positionHeroHide;
	}
}
