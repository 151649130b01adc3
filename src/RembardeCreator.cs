/*
 * Builds a row of number copies of baseRembarde at start, under the same parent, each offset by
 * (decalOnX, decalOnY) from the previous one. For example, number 3 with decalOnX 2 gives x
 * offsets 2, 4 and 6.
 */
using UnityEngine;

public class RembardeCreator : MonoBehaviour {

	public float decalOnX;
	public float decalOnY;
	public int number;
	public GameObject baseRembarde;
    
	void Start () {
		GameObject lastRembarde = baseRembarde;
		for (int i = 0; i < number; i++) {
			GameObject rembarde = Instantiate(baseRembarde, baseRembarde.transform.position, baseRembarde.transform.rotation) as GameObject;
			rembarde.transform.parent = baseRembarde.transform.parent;
			rembarde.transform.localScale = baseRembarde.transform.localScale;
			rembarde.transform.localPosition = lastRembarde.transform.localPosition + new Vector3(decalOnX, decalOnY, 0);
			lastRembarde = rembarde;
		}

	}

	void Update () {
	
	}
}
