/*
 * Swaps the character's texture to the one named ptitder_ plus the asked mood, starting with
 * start.
 */
using UnityEngine;
using System.Collections.Generic;

public class PtiDerAttitude : MonoBehaviour {
	public List<Texture2D> attitude;
	public GameObject ptiDer;
	
	void Start () {
		changeAttitude ("start");
	}
	public void changeAttitude (string asked) {
		ptiDer.renderer.material.mainTexture=attitude.Find(c=>c.name=="ptitder_"+asked);
			
	}
}
