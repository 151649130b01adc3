/*
 * Chooses the picture and target player each time a mole rises or a round starts. It passes the
 * bad and bonus flags to MoleCollider and has MoleApparition recompute its positions for the new
 * size.
 */
using UnityEngine;
using System.Collections.Generic;

public class MoleCharacter : MonoBehaviour {

	[HideInInspector]
	public int targetPlayer;
	public List<Texture2D> bonusCharacters;
	public List<Texture2D> goodCharacters;
	public List<Texture2D> badCharacters;
	public float[] chanceToBeBadDifficulty;
	public float[] chanceToBeBonusDifficulty;
	float chanceToBeBad;
	float chanceToBeBonus;
	MoleApparition moleApparition;
	MoleCollider moleCollider;
	UISprite thisSprite;
	
	[HideInInspector]
	public Color colorOfSprite=Color.white;

	void Start () {
		chanceToBeBad=chanceToBeBadDifficulty[(int)GameManager.instance.difficulty];
		chanceToBeBonus=chanceToBeBonusDifficulty[(int)GameManager.instance.difficulty];

		//Avoid null value if there is several mole
		goodCharacters.RemoveAll(c=>c==null);
		badCharacters.RemoveAll(c=>c==null);
		bonusCharacters.RemoveAll(c=>c==null);
		
		moleCollider=GetComponent<MoleCollider>();
		moleApparition=GetComponent<MoleApparition>();
		thisSprite=GetComponent<UISprite>();
	}
	
	public void pickOne(){
		// Bad and bonus moles exist only in solo play, and the bonus roll is skipped when the mole
		// is bad, so the pool is bonus, else bad, else good. Example: chanceToBeBad 20 makes about
		// one mole in five bad.
		bool isBad=(GameManager.instance.numberOfPlayer==1 && badCharacters.Count>0 && Random.Range(0f,100f)<=chanceToBeBad);
		bool isBonus=(GameManager.instance.numberOfPlayer==1 && bonusCharacters.Count>0 && !isBad && Random.Range(0f,100f)<=chanceToBeBonus);
		List<Texture2D> poolCharacters=isBonus?bonusCharacters:isBad?badCharacters:goodCharacters;
		moleCollider.isBad=isBad;
		moleCollider.isBonus=isBonus;
		Texture2D chosenTexture=poolCharacters[Mathf.Clamp(Random.Range(0,poolCharacters.Count),0,poolCharacters.Count-1)];
		// Texture names must parse as integers, since the name becomes the index into
		// MoleManager's ratio and width tables.
		thisSprite.spriteName=chosenTexture.name;
		thisSprite.width=chosenTexture.width;
		thisSprite.height=chosenTexture.height;
		
		moleApparition.changePositionHide(thisSprite.localSize.y,int.Parse(thisSprite.spriteName));
		moleCollider.tc.enabled=false;
		
		if(GameManager.instance.numberOfPlayer>1){
			// Random.Range on ints excludes the upper bound, so this yields 1 or 2.
			targetPlayer=Mathf.Clamp(Random.Range(1,3),1,2);
			if (targetPlayer==1)				
				colorOfSprite=new Color(1f, 0.3f,0.3f,1f);
			else
				colorOfSprite=new Color(0.3f, 0.3f,1f,1f);
		}
		else{
			colorOfSprite=Color.white;
			targetPlayer=1;
		}
			
		thisSprite.color=colorOfSprite;
	}	
}
