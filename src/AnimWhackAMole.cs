/*
 * Shows the end-of-round result: on the winner event it swaps the winner's portrait to its _win
 * sprite and starts its scale tween, then labels each active player's panel Victory or Lose.
 */
using UnityEngine;

public class AnimWhackAMole : MonoBehaviour {
	public UISprite characP1;
	public UISprite characP2;
	public GameObject panelP1;
	public GameObject panelP2;

	// Use this for initialization
	void Start () {
		// The second portrait is shown only when there are two or more players.
		if(GameManager.instance.numberOfPlayer>1)
			characP2.gameObject.SetActive(true);
		Events.instance.WinnerEvent+=onWinner;
	}
	void OnDestroy(){
		Events.instance.WinnerEvent-=onWinner;
	}
	void onWinner(int playerNumber){
		UISprite characBase=(playerNumber==1?characP1:characP2);
		characBase.spriteName+="_win";
		characBase.GetComponent<TweenScale>().enabled=true;
		
		panelP1.SetActive(true);
		panelP1.transform.Find("text").GetComponent<UILabel>().text=GameLocalization.instance.Get(playerNumber==1?"Victory":"Lose");
		if(GameManager.instance.numberOfPlayer>1){
			panelP2.SetActive(true);
			panelP2.transform.Find("text").GetComponent<UILabel>().text=GameLocalization.instance.Get(playerNumber==2?"Victory":"Lose");
		}
	}
}
