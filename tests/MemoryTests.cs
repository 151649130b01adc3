/*
 * Drives the memory game from the main menu through PuzzleTests.start and scripted Play commands,
 * then checks card state, score labels, medals and the gallery. Cards are chosen by their id,
 * goodCard or badCard flags and clicked by their place in deck(), which every pick recomputes. The
 * wait after each pick gives the game time to flip a missed pair back, run the bonus or open the
 * ending popup before the asserts read it.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

/// <summary>
/// The memory and its ending popup, from the menu as the host runs it.
/// </summary>
public class MemoryTests
{
	static CardMemory[] deck()
	{
		return Object.FindObjectsOfType(typeof(CardMemory)).Cast<CardMemory>().ToArray();
	}

	static CardMemory[] pair(Func<CardMemory, bool> which)
	{
		return deck().Where(which).ToArray();
	}

	static void pick(Play play, CardMemory first, CardMemory second, float wait = 1f)
	{
		CardMemory[] cards = deck();
		// The suffix is the card's 1-based place in deck(), so the host's numbering of Card(Clone)
		// objects has to follow the FindObjectsOfType order; a card missing from the deck gives
		// #0.
		play.run("click Card(Clone)#" + (Array.IndexOf(cards, first) + 1), "wait 0.2",
			"click Card(Clone)#" + (Array.IndexOf(cards, second) + 1), "wait " + wait);
	}

	[Fact]
	public void APairStaysUpAMissFlipsBackTheBonusShowsAllAndAllPairsWin()
	{
		using (Play play = PuzzleTests.start("Memory", "EASY", "1"))
		{
			play.run("click Start");
			CardMemory[] first = pair(c => c.id == 0), second = pair(c => c.id == 1), bonus = pair(c => c.goodCard);
			pick(play, first[0], first[1]);
			Assert.True(first[0].flipped && first[1].flipped);
			// The score counts picks, not pairs: one pick reads 000001, and the four picks of this
			// game end on 000004.
			Assert.Equal("000001", Play.get<UILabel>("ScoreP1Value").text);

			pick(play, second[0], bonus[0], 2f);
			// A miss flips both cards back within the 2 seconds waited and still adds a pick.
			Assert.False(second[0].flipped || bonus[0].flipped);
			Assert.Equal("000002", Play.get<UILabel>("ScoreP1Value").text);

			pick(play, bonus[0], bonus[1], 1.5f);
			// The bonus pair turns every other card face up for a moment, except the matched id 0
			// pair and the bonus cards themselves; 3.5 seconds later they are face down again.
			Assert.True(deck().Where(c => c.id != 0 && !c.goodCard).All(c => c.flipped));
			play.run("wait 3.5");
			Assert.True(deck().Where(c => c.id != 0 && !c.goodCard).All(c => !c.flipped));

			// Matching the last pair ends the game; four picks earn gold, which lights all three
			// medals and gallery rewards 28 to 30.
			pick(play, second[0], second[1], 8f);
			Assert.Equal(ScoreManager.Medal.GOLD, ScoreUI.instance.medalWon);
			Assert.Equal("000004", Play.get<UILabel>("Score").text);
			Transform medals = Host.find("EndingPopupMemory", false).transform.Find("Solo").Find("Medals");
			for (int i = 0; i < 3; i++) Assert.Equal(Color.white, medals.GetChild(i).GetComponent<UISprite>().color);
			play.run("click PopupQuit", "wait 3", "click Gallery", "wait 3");
			for (int i = 28; i <= 30; i++) Assert.Equal(Color.white, Play.get<UITexture>("Reward" + i).color);
		}
	}

	[Fact]
	public void ThePenaltyPairEndsASoloGameWithTheLoseFace()
	{
		using (Play play = PuzzleTests.start("Memory", "NORMAL", "1"))
		{
			play.run("click Start");
			CardMemory[] penalty = pair(c => c.badCard);
			// In solo play the penalty pair ends the game at once, with no score, the lose face
			// and no medal.
			pick(play, penalty[0], penalty[1], 5f);
			Assert.Equal("--", Play.get<UILabel>("Score").text);
			Assert.Equal("ui_ptider", Play.get<UISprite>("PtiDerFace").spriteName);
			Assert.Equal(GameLocalization.instance.Get("Lose"), Play.get<UILabel>("Congrats").text);
			Assert.Equal(ScoreManager.Medal.NONE, ScoreUI.instance.medalWon);
		}
	}

	[Fact]
	public void TwoPlayersTakeTurnsThePenaltyShufflesAndTheBetterScoreWins()
	{
		using (Play play = PuzzleTests.start("Memory", "EASY", "2"))
		{
			play.run("click Start");
			Assert.NotNull(Host.find("TurnP1", false));
			CardMemory[] first = pair(c => c.id == 0), second = pair(c => c.id == 1), bonus = pair(c => c.goodCard), penalty = pair(c => c.badCard);
			pick(play, first[0], second[0], 2f);
			// A miss hands the turn to the other player.
			Assert.NotNull(Host.find("TurnP2", false));

			Vector3[] before = deck().Select(c => c.transform.position).ToArray();
			pick(play, penalty[0], penalty[1], 4f);
			// The penalty pair moves the cards around and hands the turn back to player one.
			Assert.NotEqual(before, deck().Select(c => c.transform.position).ToArray());
			Assert.NotNull(Host.find("TurnP1", false));

			pick(play, first[0], first[1]);
			pick(play, second[0], second[1]);
			pick(play, bonus[0], bonus[1], 4f);
			// playerWon counts from 1; player one takes three pairs against none.
			Assert.Equal(1, ScoreUI.instance.playerWon);
			Assert.Equal(GameLocalization.instance.Get("Victory"), Play.get<UILabel>("P1Victory").text);
		}
	}
}
