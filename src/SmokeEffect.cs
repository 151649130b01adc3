/*
 * Plays the malus effect: shakes shakeRoot vertically for timeSmoke seconds while spawning smoke
 * objects as children every frequenceSmoke seconds, at random spots within the percentDisplay
 * share of the screen.
 */
using UnityEngine;
using System.Collections;

public class SmokeEffect : MonoBehaviour {
	public GameObject smokeObject;
	public GameObject shakeRoot;
	public Vector2 percentDisplay;
	public float timeSmoke;
	public float frequenceSmoke;
	
	#region Smoke
	public void smokeScreen(){
		StartCoroutine("smokeRoutine");		
	}
	
	IEnumerator smokeRoutine(){
		Hashtable ht=new Hashtable();
		ht.Add("amount",new Vector3(0,20,0));
		ht.Add("islocal",true);
		ht.Add("time",timeSmoke);
		iTween.ShakePosition(shakeRoot,ht);
		float timeSpent=0;
		// Starting far in the past makes the first smoke appear on the first frame.
		float timeLastSmoke=-100;
		while(timeSpent<timeSmoke){
			if(timeSpent>=timeLastSmoke+frequenceSmoke)
			{
				GameObject smoke=Instantiate(smokeObject,Vector3.zero,Quaternion.identity) as GameObject;
				smoke.transform.parent=transform;
				smoke.transform.localPosition=new Vector3(Random.Range(-Screen.width*percentDisplay.x/2,Screen.width*percentDisplay.x/2), Random.Range(-Screen.height*percentDisplay.y/2,Screen.height*percentDisplay.y/2),0);
				smoke.transform.localScale=Vector3.one;
				timeLastSmoke=timeSpent;
			}
			// Waits one frame; timeSpent then advances by the scaled frame time.
			yield return 0;
			timeSpent+=Time.deltaTime;
		}
	}
	#endregion
}
