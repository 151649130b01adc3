/*
 * Sets the swing range of a z rotation tween from a magnitude, scaled by forces chosen by
 * difficulty. computePitch captures the tween's current z limits, and the coroutine blends them to
 * the new ones over about one second.
 */
using UnityEngine;
using System.Collections;

public class PitchCompute : MonoBehaviour {
    TweenRotation pitch;

    public float[] forceRotationPitchDifficulty;
    public float[] forceRotationPitchReturnedDifficulty;
    float forceRotationPitch;
    float forceRotationPitchReturned;

    public float timeRotateToFall;
    public iTween.EaseType typeTransitionFall;


    float previousFrom;
    float previousTo;
    float actualFrom;
    float actualTo;

	// Use this for initialization
	void Start () {
        pitch = GetComponent<TweenRotation>();
        forceRotationPitch = forceRotationPitchDifficulty[(int) GameManager.instance.difficulty];
        forceRotationPitchReturned = forceRotationPitchReturnedDifficulty[(int)GameManager.instance.difficulty];
    }

    public void computePitch(float magnitudeValue) {
        previousFrom = pitch.from.z;
        previousTo = pitch.to.z;
        // The from side uses the returned force, the to side the main force and a negative sign;
        // e.g. magnitude 2 with main 10 and returned 5 gives from 10 and to -20.
        actualFrom = magnitudeValue  * forceRotationPitchReturned;
        actualTo = -magnitudeValue  * forceRotationPitch;

        StartCoroutine(smoothTower());


    }

    IEnumerator smoothTower() {
        float timeSpent = 0.0f;
        while (timeSpent < 1.0f) {
            timeSpent += Time.deltaTime;
            // Assigns whole vectors, so x and y of both limits become 0.
            pitch.from = Vector3.forward * Mathf.Lerp(previousFrom, actualFrom, timeSpent);
            pitch.to = Vector3.forward * Mathf.Lerp(previousTo, actualTo, timeSpent);
            yield return 0;
        }

    }
}
