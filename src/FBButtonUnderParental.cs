/*
 * Posts the round result to Facebook only after a press held longer than two seconds; a shorter
 * press shows the ParentalControl element instead. OnPress starts and ends the hold, and Update
 * times it.
 */
using UnityEngine;

public class FBButtonUnderParental : MonoBehaviour
{
	public string score;
	public string level;
	bool isPressing=false;
	float timePastPressing=0.0f;
	bool popupValid=false;
	void OnPress (bool down)
	{
		if (down) {
			if (isPressing == false) {
				isPressing = true;
				timePastPressing = 0.0f;
				popupValid=false;
			} 
		} else if (down == false) {
			// Hidden on every release, then shown again only if no post happened during this hold.
			GUIManager.instance.hideUIElement("ParentalControl");
			if(popupValid==false)
				GUIManager.instance.displayUIElement("ParentalControl");

			popupValid=false;
			isPressing = false;
			timePastPressing = 0.0f;
		}
	}
	// Update is called once per frame
	void Update () {
		if (isPressing) {
			// The timer is checked before it is incremented, and popupValid limits each hold to a
			// single post.
			if(timePastPressing>2.0f && popupValid==false){
				FacebookManager.instance.postDescription=GameLocalization.instance.Get ("FacebookPost").Replace ("_SCORE", score).Replace ("_LEVEL",GameLocalization.instance.Get ("Art_Game_"+level)).Replace ("_DIFFICULTY", GameLocalization.instance.Get ("Art_Diff_"+GameManager.instance.difficulty));
				FacebookManager.instance.post();
				popupValid=true;
			}
			timePastPressing +=  Time.deltaTime;		
		}
	}
}
