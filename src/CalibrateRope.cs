/*
 * Keeps a TweenPosition bobbing over a 2 unit vertical band and raises that band on request. Start
 * places the band at startY and takes the tween and rotation durations by difficulty; upFromOne
 * then slides the band up by the given amount over about one second.
 */
using UnityEngine;
using System.Collections;

public class CalibrateRope : MonoBehaviour {
    public float startY;
    [HideInInspector]
    public float actualY;
    public float endY;
    public float[] speedRopeHonrizontal;
    public float[] speedRopeRotation;

    private TweenPosition tween;

	// Use this for initialization
	void Start () {
        actualY = startY;
        tween = GetComponent<TweenPosition>();

        tween.from = Vector3.zero + Vector3.up * startY;
        tween.to = Vector3.zero + Vector3.up * startY +Vector3.up * 2.0f;

        // Difficulty is cast to an index, so both arrays need an entry per difficulty value.
        tween.duration = speedRopeHonrizontal[(int)GameManager.instance.difficulty];
        GetComponent<TweenRotation>().duration = speedRopeRotation[(int)GameManager.instance.difficulty];


    }
	

    public void upFromOne(float amount) {
        // Adds only while below endY; a single call can carry actualY past endY.
        if (actualY < endY) {
            actualY += amount;
            StartCoroutine(upRope(amount));
        }
        
        
    }

    IEnumerator upRope(float amount) {
        float previousY = actualY - amount;
        float timeSpent = 0.0f;
        while(timeSpent < 1.0f) {
            timeSpent += Time.deltaTime;
            // Elapsed seconds serve as t, so the slide from the old height to the new one takes
            // about 1 s.
            tween.from.y = Mathf.Lerp(previousY, actualY, timeSpent);
            tween.to.y = Mathf.Lerp(previousY, actualY, timeSpent) + 2.0f;
            yield return 0;
        }
    }
    public void init(float x) {
    }
}
