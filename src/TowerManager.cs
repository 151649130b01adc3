using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// One player's tower: a tap on the player's side drops the dog hanging from the rope; a dog that
/// lands is stacked and scored, sways the tower and raises the rope and the camera; a dog that
/// misses costs a life. With no life left that player's round ends.
/// </summary>
public class TowerManager : MonoBehaviour
{
	public int playerNumberManager = 1;
	public TowerManager opponentManager;

	public GameObject dogModel;
	public CalibrateRope rope;
	public Vector3 hangPosition;
	public PitchCompute tower;
	public TowerBlock baseBlock;
	public MoveThisToPosition cameraMover;

	private List<TowerBlock> cubes = new List<TowerBlock>();
	private DogPilot hanging;
	private DogPilot falling;
	private bool gameStarted;
	private bool roundOver;

	void Start()
	{
		// With one player the second player's side is switched off.
		if(playerNumberManager > GameManager.instance.numberOfPlayer)
		{
			gameObject.SetActive(false);
			return;
		}
		Events.instance.GameStartEvent += onGameStart;
		Events.instance.GameStopEvent += onGameStop;
		hang();
	}

	void OnDestroy()
	{
		Events.instance.GameStartEvent -= onGameStart;
		Events.instance.GameStopEvent -= onGameStop;
	}

	void onGameStart()
	{
		ScoreManager.instance.startTimer();
		gameStarted = true;
	}

	void onGameStop()
	{
		gameStarted = false;
	}

	public List<TowerBlock> getAllCube()
	{
		return cubes;
	}

	private TowerBlock top()
	{
		return cubes.Count > 0 ? cubes[cubes.Count - 1] : baseBlock;
	}

	private void hang()
	{
		GameObject dog = Instantiate(dogModel) as GameObject;
		dog.transform.parent = rope.transform;
		dog.transform.localPosition = hangPosition;
		dog.transform.localRotation = Quaternion.identity;
		dog.transform.localScale = dogModel.transform.localScale;
		hanging = dog.GetComponent<DogPilot>();
		hanging.enabled = false;
	}

	/// <summary>
	/// The NGUI click on this player's side lets the dog go, keeping its offset from the top.
	/// </summary>
	void OnClick()
	{
		if(!gameStarted || roundOver || hanging == null || falling != null)
			return;

		falling = hanging;
		hanging = null;
		falling.transform.parent = transform;
		falling.transform.rotation = Quaternion.identity;
		falling.target = top().gameObject;
		falling.xPositionTargeted = falling.target.transform.position.x - falling.transform.position.x;
		falling.enabled = true;
	}

	void Update()
	{
		if(falling == null || roundOver)
			return;

		TowerBlock block = falling.GetComponent<TowerBlock>();
		if(block.isValid)
			stack(block);
		else if(falling.transform.position.y < baseBlock.transform.position.y - baseBlock.transform.localScale.y)
			miss();
	}

	private void stack(TowerBlock block)
	{
		float offset = block.transform.position.x - top().transform.position.x;
		float height = block.transform.localScale.y;
		block.transform.parent = tower.transform;
		cubes.Add(block);
		falling = null;

		Events.instance.FireComboGainEvent(1, playerNumberManager);
		Events.instance.FireScoreGainEvent(10 * (1 + ScoreManager.instance.getPlayerScore(playerNumberManager).combo), playerNumberManager);
		tower.computePitch(offset / block.transform.localScale.x);
		rope.upFromOne(height);
		cameraMover.move(cameraMover.transform.position.y + height);
		if(!roundOver)
			hang();
	}

	private void miss()
	{
		Destroy(falling.gameObject);
		falling = null;
		Events.instance.FireLifeLostEvent(playerNumberManager);
		Events.instance.FireComboBreakerEvent(playerNumberManager);

		if(ScoreManager.instance.isPlayerDead(playerNumberManager))
		{
			// Solo the round ends with player 1 as winner, the medal coming from the score; in a
			// duel the opponent wins.
			if(GameManager.instance.numberOfPlayer > 1)
				Events.instance.FireWinnerEvent(opponentManager.playerNumberManager);
			else
				Events.instance.FireWinnerEvent(1);
			noMoreLife();
		}
		else
			hang();
	}

	public void noMoreLife()
	{
		if(roundOver)
			return;
		roundOver = true;
		Events.instance.FireGameStopEvent();
	}
}
