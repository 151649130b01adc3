/*
 * After a 0.02 second delay, it sets the label to the localized solo or multiplayer text, chosen
 * by the number of players.
 */
using UnityEngine;

public class changeText : MonoBehaviour {
	public string keySolo;
	public string keyMulti;
	void Start () {
		Invoke("LateStart",0.02f);
	}
	void LateStart(){
		if(GameManager.instance.numberOfPlayer>1)
			GetComponent<UILabel>().text=GameLocalization.instance.Get(keyMulti);
		else{
			Debug.Log(keySolo);
			GetComponent<UILabel>().text=GameLocalization.instance.Get(keySolo);
		}
	}
	// Update is called once per frame
	void Update () {
	}
}
