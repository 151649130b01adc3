using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// One player's tower: the blocks stacked so far and the end of that player's round.
/// </summary>
public class TowerManager : MonoBehaviour
{
	public int playerNumberManager = 1;
	public TowerManager opponentManager;

	private List<TowerBlock> cubes = new List<TowerBlock>();
	private bool roundOver;

	public List<TowerBlock> getAllCube()
	{
		return cubes;
	}

	public void noMoreLife()
	{
		if(roundOver)
			return;
		roundOver = true;
		Events.instance.FireGameStopEvent();
	}
}
