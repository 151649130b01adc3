/*
 * Shows the player portraits and reacts to Events.instance.WinnerEvent. The winner's sprite
 * switches to its "_win" variant and starts its scale tween, and the result panels get localized
 * text. Start subscribes to the event and OnDestroy unsubscribes.
 */
using UnityEngine;

public class AnimSlidingPuzzle : MonoBehaviour
{

    public UISprite characP1;
    public UISprite characP2;

    public GameObject panelP1;
    public GameObject panelP2;

    // Use this for initialization
    void Start(){
        characP1.gameObject.SetActive(true);
        if (GameManager.instance.numberOfPlayer > 1)
        {
            characP2.gameObject.SetActive(true);
        }
        Events.instance.WinnerEvent += onWinner;
    }
    void OnDestroy()
    {
        Events.instance.WinnerEvent -= onWinner;
    }

    private void onWinner(int playerNumber){
        UISprite charac = ((playerNumber == 1) ? characP1 : characP2);
        charac.spriteName = charac.spriteName+"_win";
        charac.GetComponent<TweenScale>().enabled = true;
        // With two or more players both panels open, the winner's reading Victory and the other's
        // Lose; alone, only panelP1 opens, always with Victory.
        if (GameManager.instance.numberOfPlayer > 1)
        {
            panelP1.SetActive (true);
            panelP1.transform.Find("text").GetComponent<UILabel>().text = GameLocalization.instance.Get((playerNumber == 1) ? "Victory" : "Lose");
            panelP2.SetActive (true);
            panelP2.transform.Find("text").GetComponent<UILabel>().text = GameLocalization.instance.Get((playerNumber == 2) ? "Victory" : "Lose");
        }
		else
		{
			panelP1.SetActive (true);
			panelP1.transform.Find("text").GetComponent<UILabel>().text = GameLocalization.instance.Get("Victory");
		}
    }
}
