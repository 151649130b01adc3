/*
 * Delegate signatures for the game's events, raised through Events.instance; handlers that take
 * playerNumber act on that player, and the value arguments carry the combo step or the points
 * gained.
 */
using UnityEngine;

#region Handler
public delegate void RefreshUIHandler();
public delegate void ComboGainHandler(int valueCombo,int playerNumber);
public delegate void ComboBreakerHandler(int playerNumber);
public delegate void LifeLostHandler(int playerNumber);
public delegate void ScoreGainHandler(int valueScore,int playerNumber);
public delegate void SoundVolumChangedHandler(SoundManager.SoundType type,float newVolume);
public delegate void WinnerHandler(int playerNumber);
public delegate void GameStartHandler();
public delegate void GamePauseHandler();
public delegate void GameStopHandler();
#endregion
