/*
 * Checks the scoring rules on objects built without a level: medals for each goal type, the goal
 * text shown for a medal, the best combo and the best player, the tooltip's time and letter
 * conversions, and how UIViewport places its camera. scores resets the engine and builds a fresh
 * ScoreManager on each call, so no state carries over between calls.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

/// <summary>
/// The rules the games rest on, on objects made without a scene.
/// </summary>
public class RulesTests
{
	static ScoreManager scores(ScoreManager.GoalType type, int score, params int[] goals)
	{
		Engine.reset();
		ScoreManager manager = new GameObject("ScoreManager").AddComponent<ScoreManager>();
		manager.goalType = type;
		manager.goals = new List<int>(goals);
		manager.scorePlayer = new[] { new ScoreStruct(3) };
		// The value goes into both the score and timeGame, so the same number is read whether the
		// goal type counts points or seconds.
		manager.scorePlayer[0].score = score;
		manager.timeGame = score;
		return manager;
	}

	[Fact]
	public void ScoreGoalsAreDescendingThresholdsAndShowTheNextRankUp()
	{
		// Goals run gold, silver, bronze: with 100, 50 and 20, a score of 100 is gold, 60 silver
		// and 10 nothing.
		Assert.Equal(ScoreManager.Medal.GOLD, scores(ScoreManager.GoalType.SCORE, 100, 100, 50, 20).getMedal());
		ScoreManager silver = scores(ScoreManager.GoalType.SCORE, 60, 100, 50, 20);
		Assert.Equal(ScoreManager.Medal.SILVER, silver.getMedal());
		// Silver shows the gold goal, 100, and gold has nothing above it, so it shows --.
		Assert.Equal("100", silver.getMedalGoalToString(ScoreManager.Medal.SILVER));
		Assert.Equal("--", silver.getMedalGoalToString(ScoreManager.Medal.GOLD));
		Assert.Equal(ScoreManager.Medal.NONE, scores(ScoreManager.GoalType.SCORE, 10, 100, 50, 20).getMedal());
	}

	[Fact]
	public void SecondsGoalsAreAscendingLimitsShownAsTime()
	{
		ScoreManager silver = scores(ScoreManager.GoalType.SECONDS, 75, 60, 90, 120);
		Assert.Equal(ScoreManager.Medal.SILVER, silver.getMedal());
		// 75 seconds misses the 60-second gold but is within 90, so it earns silver; 90 seconds
		// prints as 01:30, and 121 is over the 120 bronze limit.
		Assert.Equal("01:30", silver.getMedalGoalToString(ScoreManager.Medal.SILVER));
		ScoreManager none = scores(ScoreManager.GoalType.SECONDS, 121, 60, 90, 120);
		Assert.Equal(ScoreManager.Medal.NONE, none.getMedal());
		Assert.Equal("--", none.getMedalGoalToString(ScoreManager.Medal.NONE));
	}

	[Fact]
	public void NegativeScoreGoalsCountTriesAndABlockedScoreWinsNothing()
	{
		// Fewer is better here: 20 meets the gold 20, and 30 passes only the bronze 35.
		Assert.Equal(ScoreManager.Medal.GOLD, scores(ScoreManager.GoalType.SCORENEG, 20, 20, 25, 35).getMedal());
		Assert.Equal(ScoreManager.Medal.BRONZE, scores(ScoreManager.GoalType.SCORENEG, 30, 20, 25, 35).getMedal());
		Assert.Equal(ScoreManager.Medal.NONE, scores(ScoreManager.GoalType.SCORENEG, 1006, 20, 25, 35).getMedal());
	}

	[Fact]
	public void ABrokenComboKeepsTheBestAndTheBestScoreWinsTiesToPlayerOne()
	{
		ScoreStruct tally = new ScoreStruct(3) { combo = 5 };
		tally.addBestCombo();
		tally.combo = 3;
		tally.addBestCombo();
		Assert.Equal(5, tally.bestCombo);
		// addBestCombo keeps the larger of the best and the current combo and then clears the
		// combo: 5 then 3 leaves a best of 5.
		Assert.Equal(0, tally.combo);

		ScoreManager manager = scores(ScoreManager.GoalType.SCORE, 40, 100, 50, 20);
		manager.scorePlayer = new[] { new ScoreStruct(3) { score = 40 }, new ScoreStruct(3) { score = 40 } };
		// Players count from 1, and a tie goes to the first.
		Assert.Equal(1, manager.getBestPlayerScore());
		manager.scorePlayer[1].score = 41;
		Assert.Equal(2, manager.getBestPlayerScore());
	}

	[Fact]
	public void TooltipConvertsTimesAndNumbersThatSortInPlaceOrder()
	{
		Assert.Equal("02:05", Tooltip.convetTimeToString(125));
		Assert.Equal("aaaaA", Tooltip.convertNumberToLetter(0));
		Assert.Equal("aaaaZ", Tooltip.convertNumberToLetter(25));
		Assert.Equal("aaaBA", Tooltip.convertNumberToLetter(26));
		// Five base-26 letters, the leading zero digits written as lower-case a and the rest upper
		// case: 1400 is 2·676 + 1·26 + 22, giving C, B and W; 125 seconds is 2 minutes 5.
		Assert.Equal("aaCBW", Tooltip.convertNumberToLetter(1400));
	}

	[Fact]
	public void UIViewportFitsItsCameraBetweenTheTwoCorners()
	{
		Engine.reset();
		Engine.build(() =>
		{
			GameObject main = new GameObject("Main");
			main.tag = "MainCamera";
			main.AddComponent<Camera>().orthographicSize = 384;
			GameObject topLeft = new GameObject("TopLeft");
			topLeft.transform.position = new Vector3(-412, 300, 0);
			GameObject bottomRight = new GameObject("BottomRight");
			bottomRight.transform.position = new Vector3(88, 0, 0);
			GameObject view = new GameObject("View");
			view.AddComponent<Camera>();
			UIViewport viewport = view.AddComponent<UIViewport>();
			viewport.topLeft = topLeft.transform;
			viewport.bottomRight = bottomRight.transform;
			viewport.fullSize = 2f;
		});
		// The screen is 1024 by 768 and the main camera's size is 384, so world units match pixels
		// with the origin at the screen centre: TopLeft (-412, 300) lands at pixel (100, 684) and
		// BottomRight (88, 0) at (600, 384). The view's rect spans those corners, 500 by 300
		// pixels from (100, 384), and its size is fullSize times the height fraction, 2 × 300 /
		// 768.
		Engine.frame();
		Camera camera = GameObject.Find("View").GetComponent<Camera>();
		Assert.Equal(100f / 1024, camera.rect.x, 4);
		Assert.Equal(0.5f, camera.rect.y, 4);
		Assert.Equal(500f / 1024, camera.rect.width, 4);
		Assert.Equal(300f / 768, camera.rect.height, 4);
		Assert.Equal(2f * 300 / 768, camera.orthographicSize, 4);
	}
}
