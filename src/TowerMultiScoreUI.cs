/*
 * Shows how far one player's tower leads the other's in two-player tower games, and ends the match
 * when the lead reaches differenceHeightMax. An instance whose manager has playerNumberManager
 * above 1 hides its slider and disables itself; otherwise, in multiplayer, OnAction runs on each
 * refresh event.
 */
using UnityEngine;
using System.Collections.Generic;

public class TowerMultiScoreUI : MonoBehaviour
{
	private TowerManager manager;
	public Color empty;
	public Color full;
	public GameObject rootCaseP1;
	public GameObject rootCaseP2;
	private List<UISprite> caseP1;
	private List<UISprite> caseP2;
	public GameObject uiSlider;
	public int differenceHeightMax;
	

	private bool gameStopped;
	// Use this for initialization
	void Start ()
	{
		manager = GetComponent<TowerManager>();
		if(manager.playerNumberManager>1)
		{
			uiSlider.SetActive(false);
			enabled = false;
			
		}
		else if(GameManager.instance.numberOfPlayer>1)
		{
			Events.instance.RefreshUIEvent+= OnAction;
		}
		
		caseP1 = new List<UISprite>();
		caseP2 = new List<UISprite>();
		for(int i=0; i<differenceHeightMax && i<rootCaseP1.transform.childCount; i++)
		{
			// Gauge cells are children named "1", "2", ... under each root, taken up to
			// differenceHeightMax.
			caseP1.Add(rootCaseP1.transform.FindChild(""+(i+1)).GetComponent<UISprite>());
			caseP2.Add(rootCaseP2.transform.FindChild(""+(i+1)).GetComponent<UISprite>());
		}
		
		for(int j = 0; j< differenceHeightMax && j< caseP1.Count; j++)
		{
			caseP1[j].color=empty;
			caseP2[j].color=empty;
		}
	}
	
	void OnDestroy()
	{
		Events.instance.RefreshUIEvent-= OnAction;
	}
	
	public void OnAction ()
	{
		int cubesP1 = manager.getAllCube().Count;
		int cubesP2 = manager.opponentManager.getAllCube().Count;

		// A tie counts as player 1 leading, because the Max then equals cubesP1.
		int winner = Mathf.Max(cubesP1,cubesP2)== cubesP1 ? 1 : 2;
		float difference = Mathf.Abs(cubesP1-cubesP2);	
		
		if(manager.playerNumberManager == 1)
		{
			// Fills the leader's first difference cells: 7 cubes against 4 gives difference 3, so
			// P1 cells 1 to 3 are full, cells 4 and 5 are empty, and every P2 cell is empty; both
			// lists need at least 5 entries.
			for(int i=1; i<=5; i++)
			{
				if(winner==1)
				{
					if(i<=difference)
						caseP1[i-1].color=full;
					else
						caseP1[i-1].color=empty;
					caseP2[i-1].color=empty;
				}
				else
				{
					if(i<=difference)
						caseP2[i-1].color=full;
					else
						caseP2[i-1].color=empty;
					caseP1[i-1].color=empty;
				}
			}
		}
		
		if(difference >= differenceHeightMax && !gameStopped)
		{
			// Unsubscribing and setting gameStopped before firing keeps the winner event from
			// firing twice; the loser's manager then gets noMoreLife.
			Events.instance.RefreshUIEvent-= OnAction;
			gameStopped = true;
			
			ScoreUI.instance.timeBeforeVideo = 0;
			ScoreUI.instance.timeBeforeEndPopup = 2;
			
			Events.instance.FireWinnerEvent(winner);
			if(winner == 1)
				manager.opponentManager.noMoreLife();
			else
				manager.noMoreLife();
		}
	}

	
}
