/*
 * Plays the tower game, started through PuzzleTests.start, by timing taps against the swinging
 * dog. The helpers find each player's TowerManager and the x of its top cube, and drop waits until
 * the dog lines up over that x, or well away from it, before tapping. The tests check score,
 * lives, combo, tilt, rope and camera heights, the medal and its gallery reward, and the
 * two-player split screen and win.
 */
using System;
using UnityEngine;
using Xunit;

/// <summary>
/// The tower and its ending popup, from the menu as the host runs it.
/// </summary>
public class TowerTests
{
	static TowerManager manager(int player)
	{
		return Play.get<TowerManager>("Player" + player);
	}

	static float top(int player)
	{
		TowerManager tower = manager(player);
		// The last cube in getAllCube counts as the top; with no cubes yet the base block is the
		// target.
		return tower.getAllCube().Count > 0 ? tower.getAllCube()[tower.getAllCube().Count - 1].transform.position.x : tower.baseBlock.transform.position.x;
	}

	/// <summary>
	/// Waits for the swinging dog to hang over the top (or well aside of it), taps that side and
	/// lets the dog fall.
	/// </summary>
	static void drop(Play play, int player, bool land)
	{
		// The second player's rope is named Rope#2, and the rope's first child is the dog.
		Transform rope = Host.find("Rope" + (player == 2 ? "#2" : ""), false).transform;
		// Polls for up to 300 steps of 0.03 seconds and taps anyway if no spot comes; within 20
		// units counts as a landing and beyond 110 as a miss.
		for (int i = 0; i < 300; i++)
		{
			float offset = Math.Abs(rope.GetChild(0).position.x - top(player));
			if (land ? offset < 20 : offset > 110) break;
			play.run("wait 0.03");
		}
		play.run("click Player" + player, "wait 2.5");
	}

	[Fact]
	public void LandedDogsStackScoreAndRaiseTheTowerMissesCostLivesAndTheRoundEndsWithTheMedal()
	{
		using (Play play = PuzzleTests.start("Tower", "EASY", "1"))
		{
			Assert.Null(Host.find("Player2", false));
			play.run("click Start");
			float cameraY = Host.find("CameraP1", false).transform.position.y;
			drop(play, 1, true);
			Assert.Single(manager(1).getAllCube());
			Assert.Equal(20, ScoreManager.instance.getPlayerScore(1).score);
			float offset = manager(1).getAllCube()[0].transform.localPosition.x - manager(1).baseBlock.transform.localPosition.x;
			// The tilt follows the cube's offset from the base: an offset of 40 gives z = -40/80*2
			// = -1.
			Assert.Equal(-offset / 80 * 2, Play.get<TweenRotation>("TowerP1").to.z, 3);
			Assert.Equal(360f, Play.get<CalibrateRope>("Rope").actualY);
			Assert.Equal(cameraY + 60, Host.find("CameraP1", false).transform.position.y, 1);

			drop(play, 1, true);
			drop(play, 1, true);
			// Three landings total 90 points, more than three times the 20 from the first.
			Assert.Equal(90, ScoreManager.instance.getPlayerScore(1).score);
			// A miss stacks nothing, leaves two lives and resets the combo.
			drop(play, 1, false);
			Assert.Equal(3, manager(1).getAllCube().Count);
			Assert.Equal(2, ScoreManager.instance.getPlayerScore(1).life);
			Assert.Equal(0, ScoreManager.instance.getPlayerScore(1).combo);

			// Two more misses end the round with bronze; only the third medal is lit, and the
			// gallery unlocks Reward12 but not Reward11.
			drop(play, 1, false);
			drop(play, 1, false);
			Assert.Equal(ScoreManager.Medal.BRONZE, ScoreUI.instance.medalWon);
			play.run("wait 5");
			Transform medals = Host.find("EndingPopupTower", false).transform.Find("Solo").Find("Medals");
			for (int i = 0; i < 3; i++) Assert.Equal(i == 2, medals.GetChild(i).GetComponent<UISprite>().color == Color.white);
			Assert.Equal("dog_dead", Host.find("DogSprite", false).GetComponent<UISprite>().spriteName);
			play.run("click PopupQuit", "wait 3", "click Gallery", "wait 3");
			Assert.Equal(Color.white, Play.get<UITexture>("Reward12").color);
			Assert.NotEqual(Color.white, Play.get<UITexture>("Reward11").color);
		}
	}

	[Fact]
	public void EachSideDropsItsOwnDogsAndALeadOfTheMaximumWins()
	{
		using (Play play = PuzzleTests.start("Tower", "EASY", "2"))
		{
			play.run("click Start");
			// Player 2's camera covers the right half of the screen.
			Assert.Equal(new Rect(Screen.width * 0.5f, 0, Screen.width * 0.5f, Screen.height), Play.get<Camera>("CameraP2").pixelRect);
			drop(play, 2, true);
			Assert.Single(manager(2).getAllCube());
			Assert.Empty(manager(1).getAllCube());
			// Six landings against one give player 1 the win and turn all five of player 1's case
			// sprites red.
			for (int i = 0; i < 6; i++) drop(play, 1, true);
			Assert.Equal(6, manager(1).getAllCube().Count);
			Assert.Equal(1, ScoreUI.instance.playerWon);
			for (int i = 1; i <= 5; i++)
				Assert.Equal(new Color(1f, 0.3f, 0.3f, 1f), Host.find("CasesP1", false).transform.Find("" + i).GetComponent<UISprite>().color);
			play.run("wait 3");
			Assert.NotNull(Host.find("EndingPopupTower", false));
		}
	}
}
