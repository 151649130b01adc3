/*
 * Makes a memory-game card react to selection: while the game runs, isn't paused and the card is
 * face down, selecting it flips it and passes it to the manager's validCard. Game start and stop
 * events gate that input. Flipping spawns a tweener that animates the card as its child. Selection
 * calls manager.setActivePauseForAll(true), and OnAnimationFinished, reached only when a tweener
 * was asked for a callback, calls it with false.
 */
using UnityEngine;

public class CardMemory : MonoBehaviour
{

    public GameObject cardTweener;
    public int id;

    [HideInInspector]
    public MemoryManager manager;
    public GameObject face;
    public GameObject back;

    [HideInInspector]
    public bool flipped = false;
    [HideInInspector]
    public bool badCard;
    [HideInInspector]
    public bool goodCard;

    bool gameStarted;
    bool gamePaused;
	void Start ()
    {
        Events.instance.GameStartEvent += new Events.GameStartHandler(onGameStart);
        Events.instance.GameStopEvent += new Events.GameStopHandler(onGameStop);
    }

    void OnDestroy()
    {
        Events.instance.GameStartEvent -= new Events.GameStartHandler(onGameStart);
        Events.instance.GameStopEvent -= new Events.GameStopHandler(onGameStop);
    }


    public void onGameStart()
    {
        gameStarted = true;
    }

    public void onGameStop()
    {
        gameStarted = false;
    }

    public void selection()
    {
        if (gameStarted && !gamePaused && !flipped)
        {
            OnFlip(false);
            manager.setActivePauseForAll(true);
            manager.validCard(this);
        }
    }

    public void OnFlip(bool activeCollider)
    {

        // The tweener is placed at the card's spot under the same parent, and the card is
        // reparented under it, so the tweener's jump and spin carry the card; the tweener hands it
        // back when done.
        GameObject tweenerCard = Instantiate(cardTweener, transform.position, transform.rotation) as GameObject;
        tweenerCard.transform.parent = transform.parent;
        tweenerCard.transform.localPosition = transform.localPosition;
        tweenerCard.transform.localRotation = transform.localRotation;
        tweenerCard.transform.localScale = Vector3.one;
        transform.parent = tweenerCard.transform;
        // The tweener gets the state before the toggle below, so flipped changes at once, not when
        // the animation ends.
        tweenerCard.GetComponent<CardTweener>().init(this, flipped, activeCollider);
        flipped = !flipped;
    }

    #region PAUSE
    public void setPauseActive(bool active)
    {
        gamePaused = active;
    }

    #endregion

    public void OnAnimationFinished()
    {
        manager.setActivePauseForAll(false);
    }
}
