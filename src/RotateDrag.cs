/*
 * Spins around axis at initialForce degrees per second, slowing by dragPerSecond and disabling
 * itself at zero.
 */
using UnityEngine;

public class RotateDrag : MonoBehaviour {
	public Vector3 axis;
	public float initialForce;
	public float dragPerSecond;
	
	void Start () {
	
	}
	void Update () {
		transform.Rotate(axis,initialForce*Time.deltaTime);
		initialForce-=dragPerSecond*Time.deltaTime;
		if(initialForce<=0)
			enabled=false;
	}
}
