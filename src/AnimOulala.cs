/*
 * Runs a two-stage animation each time the object is enabled. OnEnable rewinds both stages and
 * shows only step1; onAnimStep1Finished swaps to step2 and spawns a copy of animModel;
 * onAnimStep2Finished disables the whole object, so the next enable starts over.
 */
using UnityEngine;

public class AnimOulala : MonoBehaviour {

	public GameObject step1;
	public GameObject step2;
	public GameObject animModel;

	public bool animOulalaFinished;

	void OnEnable () {
		step1.GetComponent<TweenPosition>().Reset();
		step1.GetComponent<TweenPosition>().enabled = true;
		step1.transform.localPosition = new Vector3(0, -200, 0);
		step1.SetActive(true);

		step2.GetComponent<TweenPosition>().Reset();
		step2.GetComponent<TweenPosition>().enabled = true;
		step2.GetComponent<TweenRotation>().Reset();
		step2.GetComponent<TweenRotation>().enabled = true;
		step2.transform.localPosition = new Vector3(0, 200, 0);
		step2.SetActive(false);

		animOulalaFinished = false;
	}
	
	public void onAnimStep1Finished(){
		step1.SetActive(false);
		step2.SetActive(true);

		// The copy takes animModel's parent and is forced to unit scale; animModel itself is left
		// untouched.
		GameObject newAnim = Instantiate(animModel, animModel.transform.position, animModel.transform.localRotation) as GameObject;
		newAnim.transform.parent = animModel.transform.parent;
		newAnim.transform.localScale = Vector3.one;
		newAnim.SetActive(true);

		animOulalaFinished = true;
	}

	public void onAnimStep2Finished(){
		gameObject.SetActive(false);
	}
}
