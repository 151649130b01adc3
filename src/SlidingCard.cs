/*
 * Holds data for one card: place indices, linked objects, player and an empty flag.
 */
using UnityEngine;

public class SlidingCard : MonoBehaviour
{
	public int realPlace;
	public int actualPlace;//0 1 2 ... place a 
	public GameObject caseObject;
	public GameObject effect;
	public int player;
	public bool isEmpty;
}
