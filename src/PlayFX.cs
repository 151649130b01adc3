/*
 * A singleton that spawns effect prefabs by name; the first instance to wake becomes the shared
 * one.
 */
using UnityEngine;
using System.Collections.Generic;

public class PlayFX : MonoBehaviour {

	public List<GameObject> fxs;
	static PlayFX mInst;
	
	public static PlayFX instance { get { return mInst; } }

	void Awake()
	{
		if (mInst == null)
		{
			mInst = this;
		}
	}
	public void playFX (string id) {
		Instantiate(fxs.Find(c=>c.name==id));
	}
}
