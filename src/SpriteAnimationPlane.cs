/*
 * Plays the textures list once at FPS frames per second on this object's material and keeps the
 * last frame. restart clears the texture and plays again from the first frame.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SpriteAnimationPlane : MonoBehaviour
{

	public List<Texture2D> textures;
	public float FPS;

    // Use this for initialization
    void Start()
    {
		StartCoroutine(animSprite());
    }

	IEnumerator animSprite(){
		for(int i=0; i<textures.Count; i++){
			renderer.material.mainTexture = textures[i];
			yield return new WaitForSeconds(1f/FPS);
		}
	}

	public void restart(){
		renderer.material.mainTexture = null;
		StopAllCoroutines();
		StartCoroutine(animSprite());
	}
}
