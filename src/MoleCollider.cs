/*
 * Handles a hit on a mole and sizes its box collider to fit the visible part of the picture.
 */
using UnityEngine;

public class MoleCollider : MonoBehaviour {
	[HideInInspector]
	public bool isBad;
	[HideInInspector]
	public bool isBonus;
	MoleApparition moleApp;
	MoleCharacter moleCharac;
	BoxCollider boxCollider;
	UISprite thisSprite;
	[HideInInspector]
	public TweenColor tc;
	void Start () {
		tc=GetComponent<TweenColor>();
		moleApp=GetComponent<MoleApparition>();
		moleCharac=GetComponent<MoleCharacter>();
		boxCollider=GetComponent<BoxCollider>();
		thisSprite=GetComponent<UISprite>();
		setActiveCollider(false);
	}

	public void tap(){
		PlayFX.instance.playFX("Baffe");		
		// The collider is switched off at once so the same rise can't be scored twice.
		setActiveCollider(false);		
		if(isBad){
			PlayFX.instance.playFX("Explosion");
			Events.instance.FireLifeLostEvent(1);
			Events.instance.FireComboBreakerEvent(1);
			moleApp.moleManager.malusAnimation();
			moleApp.moleManager.playSound(MoleManager.soundTypeWhackAMole.MALUS);
		}
		else{
			Events.instance.FireComboGainEvent(1,moleCharac.targetPlayer);
			// Points are 10 times one plus the target player's combo, so a combo of 2 gives 30.
			Events.instance.FireScoreGainEvent(10*(1+ScoreManager.instance.getPlayerScore(moleCharac.targetPlayer).combo),moleCharac.targetPlayer);
			if(isBonus){
				PlayFX.instance.playFX("Slowmotion");
				moleApp.moleManager.slowDown();
				moleApp.moleManager.playSound(MoleManager.soundTypeWhackAMole.BONUS);
			}				
			else if(Random.Range(0,100f)<20)
				moleApp.moleManager.playSound(MoleManager.soundTypeWhackAMole.HIT);				
		}
				
		feedback();		
		moleApp.moveDown();
	}
	public void feedback(){
		// In solo play the flash starts from whatever colour the TweenColor already holds.
		if(GameManager.instance.numberOfPlayer>1){
			if(moleCharac.targetPlayer==1)
				tc.from=Color.red;
			else
				tc.from=Color.blue;
		}
		tc.to=moleCharac.colorOfSprite;
		tc.Reset();
		tc.enabled=true;
		tc.Play();
	}
	public void setActiveCollider(bool isActive,int indexImage=0){
		if(isActive){			
			float ratioHeight=moleApp.moleManager.indexRatioImage[indexImage];
			boxCollider.size=new Vector3(thisSprite.width*moleApp.moleManager.indexWidthImage[indexImage],thisSprite.height*ratioHeight,1f);
			// Example: height 100 and ratio 0.8 give a box 80 high centred at 60, spanning 20 to
			// 100 in local space, so only the part that shows can be hit.
			boxCollider.center=new Vector3(0f,(thisSprite.height/2f)+thisSprite.height*(1f-ratioHeight)/2f,0f);
		}
		boxCollider.enabled=isActive;
	}
}
