/*
 * Shared singleton event hub for game flow and per-player scoring. Gameplay code calls a Fire
 * method, which raises the matching event to every subscribed handler. Player events carry a
 * player number, and combo and score events also carry a value. The first instance to wake becomes
 * the shared instance and persists across scene loads, while later instances destroy their object.
 */
using UnityEngine;

public class Events : MonoBehaviour
{
	/// <summary>
	/// Set by the first Awake and null until then, so reading instance before any Awake has run
	/// gives null.
	/// </summary>
	private static Events mInst;

	public static Events instance { get { return mInst; } }

	/*	Set de délégués définissant les différents événements du jeu	*/
	public delegate void GameStartHandler();
	public event GameStartHandler GameStartEvent;

	public delegate void GamePauseHandler();
	public event GamePauseHandler GamePauseEvent;

	public delegate void GameStopHandler();
	public event GameStopHandler GameStopEvent;

    public delegate void ComboBreakerHandler(int playerNumber);
    public event ComboBreakerHandler ComboBreakerEvent;

    public delegate void ComboGainHandler(int valueCombo, int playerNumber);
    public event ComboGainHandler ComboGainEvent;

    public delegate void ScoreGainHandler(int valueScore, int playerNumber);
    public event ScoreGainHandler ScoreGainEvent;

    public delegate void LifeLostHandler(int playerNumber);
    public event LifeLostHandler LifeLostEvent;

	public delegate void WinnerHandler(int playerNumber);
	public event WinnerHandler WinnerEvent;

	public delegate void RefreshUIHandler();
	public event RefreshUIHandler RefreshUIEvent;

	private void Awake()
	{
		if (mInst == null)
		{
			mInst = this;
		}
		else
		{
			// A duplicate, for example one placed in a scene that is loaded again, removes its
			// whole GameObject, so the first instance stays in place.
			Destroy(gameObject);
		}
		// Keeps the hub alive through scene changes, so the same instance stays reachable after a
		// load.
		DontDestroyOnLoad(this);
	}
	
	public void FireGameStartEvent()
	{
		// Raising an event with no subscribers would throw, so each Fire method checks for null
		// first.
		if (GameStartEvent != null)
		{
			GameStartEvent();
		}
	}

	public void FireGamePauseEvent()
	{
		if (GamePauseEvent != null)
		{
			GamePauseEvent();
		}
	}

	public void FireGameStopEvent()
	{
		if (GameStopEvent != null)
		{
			GameStopEvent();
		}
	}

    public void FireComboBreakerEvent(int playerNumber)
    {
        if (ComboBreakerEvent != null)
        {
            ComboBreakerEvent(playerNumber);
        }
    }

    public void FireComboGainEvent(int valueCombo, int playerNumber)
    {
        if (ComboGainEvent != null)
        {
            ComboGainEvent(valueCombo, playerNumber);
        }
    }

    public void FireScoreGainEvent(int valueScore, int playerNumber)
    {
        if (ScoreGainEvent != null)
        {
            ScoreGainEvent(valueScore, playerNumber);
        }
    }

    public void FireLifeLostEvent(int playerNumber)
    {
        if (LifeLostEvent != null)
        {
            LifeLostEvent(playerNumber);
        }
    }

    public void FireWinnerEvent(int playerNumber)
    {
        if (WinnerEvent != null)
        {
            WinnerEvent(playerNumber);
        }
    }

    public void FireRefreshUIEvent()
    {
        if (RefreshUIEvent != null)
        {
            RefreshUIEvent();
        }
    }
}
