/*
 * Keeps the first UITurn created as the shared instance. changeTurn shows panel 1 for player 1 and
 * panel 2 for any other number. shakePanel then grows the shown panel from 1% to full scale with a
 * half-second bounce.
 */
using UnityEngine;
using UnityEngine.Events;
using System.Collections;

public class UITurn : MonoBehaviour {

	private static UITurn mInst;
	
	public static UITurn instance{
		get{
			return mInst;
		}
	}

	void Awake() {
		if (mInst == null){
			mInst = this;
		}
	}

	public GameObject turnPanel1;
	public GameObject turnPanel2;

	public void changeTurn(int player){
		if (player == 1) {
			turnPanel1.SetActive (true);
			turnPanel2.SetActive (false);
			shakePanel (turnPanel1);
		} else {
			turnPanel1.SetActive (false);
			turnPanel2.SetActive (true);
			shakePanel (turnPanel2);
		}
	}

	public void shakePanel(GameObject panel) {
		panel.transform.localScale = Vector3.one *0.01f;
		
		Hashtable ht = new Hashtable();
		ht.Add("time",0.5f);
		ht.Add("scale",Vector3.one);
		ht.Add("easeType",iTween.EaseType.easeOutBounce);
		iTween.ScaleTo (panel, ht);
	}

}
