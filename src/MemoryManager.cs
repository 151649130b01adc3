/*
 * Runs a memory card game. Start builds pairs on slots taken from the difficulty tiers, sets medal
 * goals and shuffles the cards. validCard then judges each pair of picks. Matched pairs leave
 * allCards, which holds only the cards still in play. The last pair id is a bad pair that never
 * matches, and the one before it is a good pair. Coroutines hide missed picks, reveal every card
 * as a bonus, or swap card positions as a malus, and they pause input while they run.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

public class MemoryManager : MonoBehaviour
{
    /// <summary>
    /// The values index the sound array in playSound, so the array order must follow these numbers.
    /// </summary>
    public enum soundTypeMemory{
        GOOD = 0,
        BAD = 1,
        BONUS = 2,
        MALUS = 3,
    }

	public GameObject cardHole;
	public GameObject cardModel;
	public GameObject cardContener;
	private List<Transform> availablePlace;
	public GameObject[] numberOfPlaceDifficulty;
	/// <summary>
	/// Holds the bonus reveal time per difficulty, in seconds, truncated to whole seconds when
	/// used.
	/// </summary>
	public float[] lengthBonus;
	private int numberOfPair = 0;

	public int numberOfCardPerLine;
	public int randomValue;

	public List<Texture2D> cards;

	public Texture2D goodCard;
	public Texture2D badCard;

	private List<CardMemory> allCards;
	private CardMemory cardSelected = null;

    public float timeBeforeHideCard;
	private int playerTurn;

	public GameObject[] sound;
	private float lastSound = 0;

	void Start () {
		allCards = new List<CardMemory>();
		availablePlace = new List<Transform>();

        // Tiers add up: difficulty 1 uses entries 0 and 1. For example, 8 and 4 slots give 6 pairs
        // and 12 slots. An odd child count leaves one slot unused.
        for (int i = 0; i <= (int)GameManager.instance.difficulty; i++) {
            numberOfPair += (numberOfPlaceDifficulty[i].transform.childCount) / 2;
            for (int j = 0; j < numberOfPlaceDifficulty[i].transform.childCount; j++)
            {
                availablePlace.Add(numberOfPlaceDifficulty[i].transform.GetChild(j));
            }
        }
		playerTurn = 1;
		if(GameManager.instance.numberOfPlayer > 1){
			UITurn.instance.changeTurn (playerTurn);
		}

		for (int i = 0; i < (int)ScoreManager.Medal.NONE; i++) {
			// With 6 pairs the first three goals are (18/5→3, +1)*5 = 20, (24/5→4, +1)*5 = 25 and
			// (30/5→6, +1)*5 = 35.
			ScoreManager.instance.goals[i] = ((int)(((numberOfPair*3) + (i*numberOfPair) )/5f) + 1) * 5;
		}
		ScoreUI.instance.refresh ();

        for (int i = 0; i < numberOfPair; i++)
		{
			for (int j = 0; j < 2; j++)
			{
				GameObject card = Instantiate(cardModel, transform.position, transform.rotation) as GameObject;
				card.transform.parent = cardContener.transform;
				card.transform.localScale = Vector3.one;
				// Slots are consumed from the front and removed after use. Because slots number at
				// least twice the pairs, the list never runs out here.
				card.transform.localPosition = availablePlace[0].localPosition;

				Vector3 rotation = new Vector3(0,0, Random.Range(-10f,10f)); //z rotation
				card.transform.Rotate(rotation);

				GameObject hole = Instantiate(cardHole, transform.position, transform.rotation) as GameObject;
				hole.transform.parent = cardContener.transform;
				hole.transform.localScale = Vector3.one;
				// The hole sits 10 units behind its card and shares its tilt.
				hole.transform.localPosition = card.transform.localPosition + Vector3.forward * 10;

				hole.transform.Rotate(rotation);
				availablePlace.RemoveAt(0);

				CardMemory cardScript = card.GetComponent<CardMemory>();
				cardScript.manager = this;
				cardScript.id = i;

				// The last two ids get the bad and good faces, so cards must supply textures for
				// ids 0 to numberOfPair-3.
				if (i == numberOfPair-1) {
					cardScript.face.renderer.material.mainTexture = badCard;
					cardScript.badCard = true;
				} else if (i == numberOfPair-2) {
					cardScript.face.renderer.material.mainTexture = goodCard;
					cardScript.goodCard = true;
				} else {
					cardScript.face.renderer.material.mainTexture = cards[i];
				}

				allCards.Add(cardScript);
			}
		}

		// Each pass swaps the world position and rotation of two random cards, possibly a card
		// with itself. The holes stay put.
		for (int i = 0; i < randomValue; i++) {
			CardMemory card1 = allCards[Mathf.Clamp(Random.Range(0, allCards.Count),0, allCards.Count-1)];
			CardMemory card2 = allCards[Mathf.Clamp(Random.Range(0, allCards.Count),0, allCards.Count-1)];

			Vector3 pos = card1.transform.position;
			card1.transform.position = card2.transform.position;
			card2.transform.position = pos;

			Quaternion quat = card1.transform.rotation;
			card1.transform.rotation = card2.transform.rotation;
			card2.transform.rotation = quat;
		}

		Events.instance.GameStartEvent += onGameStart;

	}
	
	void OnDestroy() {
		Events.instance.GameStartEvent -= onGameStart;
	}

	private void onGameStart() {
		ScoreManager.instance.startTimer();
	}

	void Update () {
	}



	public void validCard(CardMemory selected)
	{
		// The first pick is stored until a second pick arrives.
		if (cardSelected == null)
		{
			cardSelected = selected;

			setActivePauseForAll(false);
		}
		else
		{
			// In solo play every attempt costs a point, whether or not it matches.
			if (GameManager.instance.numberOfPlayer == 1) {
                Events.instance.FireScoreGainEvent(1, playerTurn);
			}

			// Bad cards share an id but are excluded here, so picking both falls through to the
			// malus branch.
			if (cardSelected.id == selected.id && !cardSelected.badCard)
			{
				if (GameManager.instance.numberOfPlayer > 1) {
                    Events.instance.FireScoreGainEvent(1, playerTurn);
				}

				allCards.Remove(cardSelected);
				allCards.Remove(selected);

				// bonus
				bool bonus = cardSelected.goodCard && selected.goodCard;
				if (bonus){
					playSound(soundTypeMemory.BONUS);
					StartCoroutine(applyBonusCoroutine());
				}else{
					playSound(soundTypeMemory.GOOD);
				}

				// The game ends once only the bad pair remains.
				if (allCards.Where(c => !c.badCard).Count() <= 0)
				{
					if (GameManager.instance.numberOfPlayer > 1) {
                        Events.instance.FireScoreGainEvent(1, playerTurn);
                        Events.instance.FireWinnerEvent(ScoreManager.instance.getBestPlayerScore());
					} else {
                        Events.instance.FireWinnerEvent(1);
					}
                    Events.instance.FireGameStopEvent();
				}

				// After a bonus, the pause stays on until applyBonusCoroutine ends.
				if (!bonus) {
					setActivePauseForAll(false);
				}

				cardSelected = null;
			}
			else
			{
				// malus
				bool malus = cardSelected.badCard && selected.badCard;
				if (malus){
					playSound(soundTypeMemory.MALUS);
				}
				else if (Random.Range(0f,100f) < 33f){
					playSound(soundTypeMemory.BAD);
				}
				// In solo play outside story mode, the bad pair ends the game at once with 1000
				// points.
				if (malus && GameManager.instance.numberOfPlayer < 2 && !GameManager.instance.isInStory) {
                    Events.instance.FireScoreGainEvent(1000, playerTurn);
					ScoreUI.instance.displayWin = false;
                    Events.instance.FireWinnerEvent(1);
                    Events.instance.FireGameStopEvent();
				} else {
					// cardSelected stays set until this coroutine flips it back after the delay.
					StartCoroutine(hideCardCoroutine(selected));
					if (malus){
						StartCoroutine(applyMalusCoroutine());
					}
				}
			}
		}
	}
	
	IEnumerator hideCardCoroutine(CardMemory selected)
	{
		yield return new WaitForSeconds(timeBeforeHideCard);

		cardSelected.OnFlip(true);
		selected.OnFlip(true);
		cardSelected = null;

		if (GameManager.instance.numberOfPlayer > 1) {
			// Turns cycle: with 2 players, 2 becomes 3, which wraps to 1.
			playerTurn++;
			if (playerTurn > GameManager.instance.numberOfPlayer) {
				playerTurn = 1;
			}
			UITurn.instance.changeTurn(playerTurn);
		}
	}

	IEnumerator applyMalusCoroutine()
	{
		yield return new WaitForSeconds(timeBeforeHideCard);
		// Waits for the hide delay, the card's destroy time, then one more frame, before pausing
		// and shuffling.
		yield return new WaitForSeconds(cardModel.GetComponent<CardMemory>().cardTweener.GetComponent<CardTweener>().timeDestroy);
		yield return 0;
		setActivePauseForAll(true);
		List<CardMemory> notFlipped = allCards.Where(c => !c.flipped).ToList();
		// Each swap takes two cards, so 7 cards still face down give 3 swaps, with one card
		// untouched.
		int totalPairCount = notFlipped.Count/2;
		for(int i = 0; i < totalPairCount; i++) { 

			if (notFlipped.Count > 0){
				CardMemory firstCard = notFlipped[Mathf.Clamp(Random.Range(0, notFlipped.Count),0, notFlipped.Count-1)];
				CardMemory secondCard = notFlipped[Mathf.Clamp(Random.Range(0, notFlipped.Count),0, notFlipped.Count-1)];
				if (firstCard == secondCard) {
					// If the same card is picked twice, the next card in the list is taken
					// instead, wrapping to the start.
					secondCard = notFlipped[((notFlipped.IndexOf(firstCard) + 1) % notFlipped.Count)];
				}

				notFlipped.RemoveAll( c => c==firstCard || c==secondCard);

				Vector3 pos1 = firstCard.transform.position;
				Vector3 pos2 = secondCard.transform.position;
				Vector3 angles1 = firstCard.transform.eulerAngles;
				Vector3 angles2 = secondCard.transform.eulerAngles;

				Hashtable ht1 = new Hashtable();
				ht1.Add("time", 1f);
				ht1.Add("position", pos2);
				ht1.Add("easetype", iTween.EaseType.easeOutQuad);
				iTween.MoveTo(firstCard.gameObject, ht1);

				Hashtable ht2 = new Hashtable();
				ht2.Add("time", 1f);
				ht2.Add("position", pos1);
				ht2.Add("easetype", iTween.EaseType.easeOutQuad);
				iTween.MoveTo(secondCard.gameObject, ht2);

				Hashtable htr1 = new Hashtable();
				htr1.Add("time", 0.5f);
				htr1.Add("rotation", angles2);
				htr1.Add("easetype", iTween.EaseType.easeOutQuad);
				iTween.RotateTo(firstCard.gameObject, htr1);

				Hashtable htr2 = new Hashtable();
				htr2.Add("time", 0.5f);
				htr2.Add("rotation", angles1);
				htr2.Add("easetype", iTween.EaseType.easeOutQuad);
				iTween.RotateTo(secondCard.gameObject, htr2);
			}

		}

		yield return new WaitForSeconds(0.5f);
		setActivePauseForAll(false);
	}

	public IEnumerator applyBonusCoroutine(){

		yield return new WaitForSeconds(1f);
		setActivePauseForAll(true);
		foreach (CardMemory card in allCards){
			card.OnFlip(false);
		}
		// A value of 2.7 becomes a 2 second reveal.
		yield return new WaitForSeconds((int)lengthBonus[(int)GameManager.instance.difficulty]);
		foreach (CardMemory card in allCards){
			card.OnFlip(true);
		}
		yield return new WaitForSeconds(0.5f);
		setActivePauseForAll(false);
	}

	public void setActivePauseForAll(bool active){
		foreach (CardMemory card in allCards){
			card.setPauseActive(active);
		}
	}

	public void playSound(soundTypeMemory type){
		// Sounds within 3 seconds of the last one are dropped. Since lastSound starts at 0,
		// nothing plays during the first 3 seconds of Time.time.
		if (Time.time - lastSound > 3){
			Instantiate(sound[(int)type]);
			lastSound = Time.time;
		}
	}

}
