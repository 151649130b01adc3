/*
 * Each frame it moves by direction times a speed picked once between speed and
 * speed+ecartRandomSpeed, and it is destroyed after destroyThisTimed seconds.
 */
using UnityEngine;

public class Translate : MonoBehaviour {
	public Vector3 direction;
	public float speed;
	public float ecartRandomSpeed;
	public bool islocal;
	public float destroyThisTimed;
	void Start () {
		Destroy(gameObject,destroyThisTimed);
		speed=Random.Range(speed,speed+ecartRandomSpeed);
	}
	void Update () {
		if(islocal)
			transform.localPosition+=direction*speed;
		else
			transform.position+=direction*speed;
	}
}
