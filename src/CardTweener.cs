/*
 * Animates one card flip. The card is parented under this object, which sets its TweenPosition to
 * run from the current spot to heightJump higher and spins 180 degrees about its local Y axis,
 * then snaps to an exact face-up or face-down angle. After timeDestroy seconds it returns the card
 * to its own parent, optionally reports back to the card, and destroys itself.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class CardTweener : MonoBehaviour {

    
    public float timeDestroy;
    float timeStart;
    public float heightJump;
    public float timeFlip;
    // la carte est retournée dans dos dans le cas ou elle est censée montrer face
    [HideInInspector]
    public bool back;
    [HideInInspector]
    public bool callback;
    [HideInInspector]
    public CardMemory caller;
    public void init(CardMemory tcaller, bool flippingBack, bool callbackAsked)
    {
        caller = tcaller;
        back = flippingBack;
        callback = callbackAsked;
    }

    // Use this for initialization
	void Start ()
    {
        timeStart = Time.time;
        GetComponent<TweenPosition>().from = transform.localPosition;
        GetComponent<TweenPosition>().to = GetComponent<TweenPosition>().from + Vector3.up * heightJump;
        StartCoroutine(flipTween(back, transform.eulerAngles.z));
    }
	
	// Update is called once per frame
	void Update ()
    {
        if(Time.time > timeDestroy + timeStart)
        {
            for(int i = 0; i < transform.childCount; i++)
            {
                // Moves the card out first, because the Destroy below would otherwise take it
                // along.
                transform.GetChild(i).parent = transform.parent;
            }
            
            if(callback)
                caller.OnAnimationFinished();
            Destroy(gameObject);
        }
	}

    IEnumerator flipTween(bool back, float zRot)
    {
        float timeSpent = 0;
        
        while(timeSpent < timeFlip)
        {
            // Spreads 180 degrees over timeFlip seconds by frame time; e.g. timeFlip 0.5 with a
            // 0.1 s frame turns 36 degrees. The last frame can overshoot, so the angle is snapped
            // after the loop.
            transform.Rotate(Vector3.up * 180 * (Time.deltaTime / timeFlip), Space.Self);
            timeSpent += Time.deltaTime;
            yield return 0;
        }
        transform.eulerAngles = new Vector3(0, back ? 0 : 180, -zRot);
    }
}
