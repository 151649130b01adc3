/*
 * Plays the whack-a-mole from the main menu and checks scoring, combos, lives, bonuses, the fever
 * phase, the ending movies and popup, and the two-player colours. Moles rise at random, so tap and
 * tapSoon poll the board: a mole counts as risen while its BoxCollider is enabled, and tapSoon
 * waits in 0.1-second steps until one that fits can be clicked.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

/// <summary>
/// The whack-a-mole and its ending popup, from the menu as the host runs it.
/// </summary>
public class MoleTests
{
	/// <summary>
	/// Taps the first risen mole that fits, if there is one.
	/// </summary>
	static MoleCollider tap(Play play, Func<MoleCollider, bool> which)
	{
		MoleCollider[] up = Object.FindObjectsOfType(typeof(MoleCollider)).Cast<MoleCollider>().Where(m => m.GetComponent<BoxCollider>().enabled).ToArray();
		for (int k = 0; k < up.Length; k++)
			if (which(up[k]))
			{
				// k counts only the risen moles, so the #n suffix is the mole's 1-based place in
				// that filtered list.
				play.run("click Mole#" + (k + 1));
				return up[k];
			}
		return null;
	}

	static MoleCollider tapSoon(Play play, Func<MoleCollider, bool> which)
	{
		// 400 tries of 0.1 seconds give up after 40 seconds of waiting with an exception, which
		// fails the test.
		for (int i = 0; i < 400; i++)
		{
			MoleCollider mole = tap(play, which);
			if (mole != null) return mole;
			play.run("wait 0.1");
		}
		throw new Exception("no such mole rose");
	}

	static ScoreStruct p1 { get { return ScoreManager.instance.getPlayerScore(1); } }

	[Fact]
	public void TapsScoreWithTheComboBadMolesSmokeBonusesSlowAndTheRoundEndsInFever()
	{
		using (Play play = PuzzleTests.start("WhackAMole", "EASY", "1"))
		{
			play.run("click Start");
			int combo = p1.combo, score = p1.score;
			tapSoon(play, m => !m.isBad && !m.isBonus);
			Assert.Equal(combo + 1, p1.combo);
			// Each good tap adds 10 times one more than the new combo: from combo 0 and score 0
			// the tap gives combo 1 and score 20.
			Assert.Equal(score + 10 * (1 + combo + 1), p1.score);
			play.run("wait 2.2");
			// The combo falls back to 0 when no mole is tapped for 2.2 seconds.
			Assert.Equal(0, p1.combo);

			tapSoon(play, m => m.isBad);
			// A bad mole costs one of three lives, hides the third life icon, leaves smoke and
			// shakes the field with an iTween.
			Assert.Equal(2, p1.life);
			Assert.False(Play.get<UISprite>("LifeP1_3").enabled);
			Assert.NotNull(Host.find("Smoke(Clone)", false));
			Assert.NotNull(Host.find("Field", false).GetComponent<iTween>());

			tapSoon(play, m => m.isBonus);
			Assert.Equal(0.3f, Time.timeScale);

			// Good moles keep being tapped while the round runs down; Fever shows once 8 seconds
			// or less are left.
			while (ScoreManager.instance.getTimeLeft() > 8 && !ScoreManager.instance.isTimeOver())
				if (tap(play, m => !m.isBad && !m.isBonus) == null) play.run("wait 0.1");
			Assert.NotNull(Host.find("Fever", false));
			while (Host.find("EndingPopupWhackAMole", false) == null)
				if (tap(play, m => !m.isBad && !m.isBonus) == null) play.run("wait 0.1");
			play.run("wait 0.1");
			// The movie is only logged, so the transcript shows which ending played.
			Assert.Contains("movie YOU WIN", play.transcript.ToString());

			ScoreManager.Medal won = ScoreUI.instance.medalWon;
			Assert.Equal(p1.score.ToString("000000"), Play.get<UILabel>("Score").text);
			play.run("wait 4");
			Transform medals = Host.find("EndingPopupWhackAMole", false).transform.Find("Solo").Find("Medals");
			for (int i = 0; i < 3; i++)
				Assert.Equal(i >= (int)won, medals.GetChild(i).GetComponent<UISprite>().color == Color.white);
			play.run("click PopupQuit", "wait 3", "click Gallery", "wait 3");
			for (int i = 0; i < 3; i++)
				Assert.Equal(i >= (int)won, Play.get<UITexture>("Reward" + (19 + i)).color == Color.white);
		}
	}

	[Fact]
	public void AnEmptySlotInTheBonusListIsNeverPicked()
	{
		using (Play play = new Play().menu())
		{
			play.run("click WhackAMole", "click EASY", "click 1", "click Start");
			while (Application.loadedLevelName != "WhackAMole") Engine.frame();
			foreach (MoleCharacter mole in Object.FindObjectsOfType(typeof(MoleCharacter)))
			{
				// With a 100 chance on every difficulty each mole turns bonus, so a null slot
				// would come up at once if it could be picked; this is set after the level loads
				// and before its Start.
				mole.bonusCharacters.Add(null);
				mole.chanceToBeBonusDifficulty = new[] { 100f, 100f, 100f };
			}
			play.run("wait 3", "click Start", "wait 3");
			// The transcript must hold no exception text after the bonus moles start rising.
			Assert.DoesNotContain("Exception", play.transcript.ToString());
			tapSoon(play, m => m.isBonus);
		}
	}

	[Fact]
	public void LosingEveryLifePlaysTheLoseMovieAndThePopup()
	{
		using (Play play = PuzzleTests.start("WhackAMole", "HARD", "1"))
		{
			play.run("click Start");
			// Three bad taps on HARD take all three lives.
			for (int i = 0; i < 3; i++) tapSoon(play, m => m.isBad);
			play.run("wait 3");
			Assert.Contains("movie YOU LOSE", play.transcript.ToString());
			Assert.NotNull(Host.find("EndingPopupWhackAMole", false));
		}
	}

	[Fact]
	public void TwoPlayersTapMolesOfTheirColour()
	{
		using (Play play = PuzzleTests.start("WhackAMole", "EASY", "2"))
		{
			play.run("click Start");
			MoleCollider mole = tapSoon(play, m => true);
			int player = mole.GetComponent<MoleCharacter>().targetPlayer;
			// Player one's moles are tinted red and player two's blue.
			Assert.Equal(player == 1 ? new Color(1f, 0.3f, 0.3f, 1f) : new Color(0.3f, 0.3f, 1f, 1f), mole.GetComponent<MoleCharacter>().colorOfSprite);
			Assert.Equal(20, ScoreManager.instance.getPlayerScore(player).score);
			// 3 - player names the other player, 1 giving 2 and 2 giving 1; the tap's 20 points go
			// only to the mole's owner.
			Assert.Equal(0, ScoreManager.instance.getPlayerScore(3 - player).score);
		}
	}
}
