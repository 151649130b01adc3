/*
 * Tweens this object with iTween to height posY over time seconds, keeping the x and z of its
 * camera.
 */
using UnityEngine;
using System.Collections;

public class MoveThisToPosition : MonoBehaviour {
    public float time;
    public iTween.EaseType typeTransition;

    public void move(float posY) {
        Hashtable h = new Hashtable();
        h.Add("time", time);
        h.Add("easetype", typeTransition);
        h.Add("position", new Vector3(camera.transform.position.x, posY, camera.transform.position.z));
        iTween.MoveTo(gameObject, h);
    }
}
