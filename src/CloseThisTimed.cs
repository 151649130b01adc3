/*
 * Hides the UI element named after this object through GUIManager, time seconds after Start.
 */
using UnityEngine;

public class CloseThisTimed : MonoBehaviour 
{
	public float time;

	void Start () 
	{
		Invoke("close", time);
	}

	public void close()
	{
		GUIManager.instance.hideUIElement(gameObject.name);
	}
}
