/*
 * Plays the sliding puzzle from the main menu and checks sliding by drag and by touch, the solved
 * win, the board tilt, the two-player race, the timer with pause, back and retry, the ending popup
 * with its medals and gallery rewards, and the share button. The memory and mole tests also enter
 * their games through start. solution reads the board's current layout and searches breadth first
 * for the shortest list of moves, and solve replays it through slide, which retries each drag
 * until the tile moves. Each test disposes its Play through using.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

/// <summary>
/// The sliding puzzle, the HUD and pause, its ending popup and the share button, from the menu
/// as the host runs it.
/// </summary>
public class PuzzleTests
{
	public static Play start(string game, string difficulty, string players)
	{
		Play play = new Play().menu();
		// The final wait 3 gives the level time to load before its name is checked; the caller
		// owns the returned Play and must dispose it.
		play.run("click " + game, "click " + difficulty, "click " + players, "click Start", "wait 3");
		Assert.Equal(game, Application.loadedLevelName);
		return play;
	}

	static SlidingCard[] cards(string grid)
	{
		Transform board = Host.find(grid, false).transform;
		SlidingCard[] cards = new SlidingCard[board.childCount];
		// Cards come in sibling order under the grid.
		for (int i = 0; i < cards.Length; i++) cards[i] = board.GetChild(i).GetComponent<SlidingCard>();
		return cards;
	}

	/// <summary>
	/// The tiles to slide, in order, to solve the board, found breadth first.
	/// </summary>
	static List<string> solution(string grid, int width)
	{
		SlidingCard[] board = cards(grid);
		char[] state = new char[board.Length];
		string[] names = new string[board.Length];
		foreach (SlidingCard card in board)
		{
			// state holds, at each board position, a letter for the card's solved place, and names
			// maps a solved place back to the card's object name; the card whose solved place is
			// the last one is taken as the empty cell.
			state[card.actualPlace] = (char)('a' + card.realPlace);
			names[card.realPlace] = card.name;
		}
		string goal = "";
		for (int i = 0; i < board.Length; i++) goal += (char)('a' + i);
		// previous records, for each state reached, the state it came from; the start maps to
		// null, which ends the walk back. If the goal cannot be reached the queue empties and
		// Dequeue throws.
		Dictionary<string, string> previous = new Dictionary<string, string> { { new string(state), null } };
		Queue<string> queue = new Queue<string>();
		queue.Enqueue(new string(state));
		while (!previous.ContainsKey(goal))
		{
			string current = queue.Dequeue();
			int empty = current.IndexOf((char)('a' + board.Length - 1));
			foreach (int next in new[] { empty - 1, empty + 1, empty - width, empty + width })
			{
				// Cells off the board and side steps that would wrap across rows are skipped: with
				// width 3 and the empty cell at 3 (row 1, column 0), 2 lies in row 0 and column 2
				// and is refused, while 0 and 6 share its column.
				if (next < 0 || next >= board.Length || (next / width != empty / width && next % width != empty % width)) continue;
				char[] moved = current.ToCharArray();
				// The neighbour's tile moves into the empty cell and the empty marker takes the
				// neighbour's place.
				moved[empty] = moved[next];
				moved[next] = current[empty];
				string key = new string(moved);
				if (previous.ContainsKey(key)) continue;
				previous[key] = current;
				queue.Enqueue(key);
			}
		}
		List<string> tiles = new List<string>();
		for (string s = goal; previous[s] != null; s = previous[s])
			tiles.Insert(0, names[s[previous[s].IndexOf((char)('a' + board.Length - 1))] - 'a']);
		return tiles;
	}

	/// <summary>
	/// Drags the tile onto the empty cell until the move is taken: input waits while the board
	/// tilts.
	/// </summary>
	static void slide(Play play, string tile, string suffix = "")
	{
		SlidingCard card = Host.find(tile + suffix, false).GetComponent<SlidingCard>();
		int place = card.actualPlace;
		// Up to 30 drags 0.4 seconds apart, 12 seconds in all, before the assert fails; the empty
		// cell is named zzzzz plus the board's suffix.
		for (int i = 0; i < 30 && card.actualPlace == place; i++)
			play.run("drag " + tile + suffix + " zzzzz" + suffix, "wait 0.4");
		Assert.NotEqual(place, card.actualPlace);
	}

	static void solve(Play play, int width, string grid = "Grid", string suffix = "")
	{
		foreach (string tile in solution(grid + suffix, width)) slide(play, tile, suffix);
	}

	[Fact]
	public void SlidingATileNextToTheEmptyCellMovesItAndSolvingWins()
	{
		using (Play play = start("SlidingPuzzle", "EASY", "1"))
		{
			play.run("click Start");
			SlidingCard empty = Host.find("zzzzz", false).GetComponent<SlidingCard>();
			foreach (SlidingCard card in cards("Grid"))
				if (!card.isEmpty && card.actualPlace != empty.actualPlace - 1 && card.actualPlace != empty.actualPlace - 3)
				{
					int place = card.actualPlace;
					play.run("drag " + card.name + " zzzzz", "wait 0.4");
					Assert.Equal(place, card.actualPlace);
					break;
				}
			SlidingCard next = Host.find(solution("Grid", 3)[0], false).GetComponent<SlidingCard>();
			int from = next.actualPlace;
			// A new Touch is in the Began phase, the enum's first value, at the tile's screen
			// point.
			Touch touch = new Touch { position = (Vector2)Host.screenPoint(next.gameObject) };
			Input.touch(touch);
			play.run("wait 0.1");
			touch.phase = TouchPhase.Moved;
			touch.position = (Vector2)Host.screenPoint(empty.gameObject);
			Input.touch(touch);
			play.run("wait 0.1");
			// An empty touch list ends the touch.
			Input.touch();
			Assert.NotEqual(from, next.actualPlace);
			// solve reads the board afresh, so the moves already made are taken into account.
			solve(play, 3);
			play.run("wait 0.5");
			Assert.Equal("ptider_win", Play.get<UISprite>("CharacterP1").spriteName);
			Assert.Equal("Victory!", Play.get<UILabel>("text").text);
		}
	}

	[Fact]
	public void ASoloBoardTiltsAndPlayGoesOnAfterIt()
	{
		using (Play play = start("SlidingPuzzle", "EASY", "1"))
		{
			// Set before Start so that the first slide is followed by a tilt.
			Play.get<SlidingPuzzleManager>("SlidingPuzzle").chanceBeingRolled[0] = 100;
			play.run("click Start");
			slide(play, solution("Grid", 3)[0]);
			play.run("wait 0.6");
			Assert.NotNull(Host.find("OulalaStep2", false));
			play.run("wait 1");
			Assert.True(Play.get<RotateDrag>("Pivot").enabled);
			play.run("wait 4");
			Assert.Null(Host.find("AnimOulala", false));
			// Once the tilt animation is gone the pivot is back at zero rotation, and a slide is
			// taken again.
			Assert.Equal(Vector3.zero, Host.find("Pivot", false).transform.eulerAngles);
			slide(play, solution("Grid", 3)[0]);
		}
	}

	[Fact]
	public void TwoPlayersGetTwoBoardsAndTheFirstSolvedWins()
	{
		using (Play play = start("SlidingPuzzle", "EASY", "2"))
		{
			play.run("click Start");
			Assert.Equal(9, cards("Grid#2").Length);
			// The second player's grid and empty cell carry the #2 suffix; solving that board
			// first makes player two win.
			solve(play, 3, "Grid", "#2");
			play.run("wait 0.5");
			Assert.Equal(GameLocalization.instance.Get("Lose"), Host.find("PanelP1", false).transform.Find("text").GetComponent<UILabel>().text);
			Assert.Equal(GameLocalization.instance.Get("Victory"), Host.find("PanelP2", false).transform.Find("text").GetComponent<UILabel>().text);
			Assert.Equal(2, ScoreUI.instance.playerWon);
		}
	}

	[Fact]
	public void StartRunsTheTimerAndPauseStopsTimeWithBackAndRetry()
	{
		using (Play play = start("SlidingPuzzle", "EASY", "1"))
		{
			play.run("click Start", "wait 2.5");
			Assert.Null(Host.find("Instructions", false));
			// After 2.5 seconds of play the seconds label reads 02.
			Assert.Equal("02", Play.get<UILabel>("TimeSec").text);
			play.run("click PauseButton");
			Assert.Equal(0f, Time.timeScale);
			Assert.NotNull(Host.find("Pause", false));
			play.run("wait 3");
			// With time scale 0 the timer stays at 02 through the 3 seconds waited.
			Assert.Equal("02", Play.get<UILabel>("TimeSec").text);
			play.run("key Escape");
			Assert.Equal(1f, Time.timeScale);
			// The first Escape closes the pause; the second opens it again for Retry.
			Assert.Null(Host.find("BackAndRetry", false));
			play.run("key Escape");
			// Retry reloads the level, sets the time scale back to 1 and shows the instructions
			// again.
			Assert.Contains("level SlidingPuzzle", play.run("click Retry", "wait 0.1"));
			Assert.Equal(1f, Time.timeScale);
			Assert.NotNull(Host.find("Instructions", false));
			play.run("click Start", "click PauseButton", "click Back", "wait 3");
			Assert.Equal("MainMenu", Application.loadedLevelName);
		}
	}

	static Play solved()
	{
		Play play = start("SlidingPuzzle", "EASY", "1");
		play.run("click Start");
		solve(play, 3);
		return play;
	}

	[Fact]
	public void ThePopupShowsTheTimeLightsTheMedalsWonAndTheGalleryShowsThem()
	{
		using (Play play = solved())
		{
			play.run("wait 0.5");
			// The time shown half a second after the solve is the one the popup must repeat.
			string time = Play.get<UILabel>("TimeMin").text + ":" + Play.get<UILabel>("TimeSec").text;
			ScoreManager.Medal won = ScoreUI.instance.medalWon;
			Assert.Contains("movie YOU WIN", play.run("wait 1"));
			play.run("wait 6");
			GameObject popup = Host.find("EndingPopupSlidingPuzzle", false);
			Assert.Equal(time, Play.get<UILabel>("Min").text + ":" + Play.get<UILabel>("Sec").text);
			Assert.Equal("<01:00", popup.transform.Find("Solo").Find("Objectives").Find("GOLD").GetComponent<UILabel>().text);
			Transform medals = popup.transform.Find("Solo").Find("Medals");
			for (int i = 0; i < 3; i++)
				Assert.Equal(i >= (int)won, medals.GetChild(i).GetComponent<UISprite>().color == Color.white);
			Assert.NotNull(Host.find("PopupQuit", true));

			play.run("click PopupQuit", "wait 3", "click Gallery", "wait 3");
			for (int i = 0; i < 3; i++)
				Assert.Equal(i >= (int)won, Play.get<UITexture>("Reward0" + (i + 1)).color == Color.white);
		}
	}

	[Fact]
	public void HoldingShareThreeSecondsPostsTheTimeAndAShortPressShowsTheParentalControl()
	{
		using (Play play = solved())
		{
			play.run("wait 6");
			string time = Play.get<UILabel>("Min").text + ":" + Play.get<UILabel>("Sec").text;
			// Holding Share for 3 seconds posts the score text; a short click posts nothing and
			// opens the parental control.
			string log = play.run("hold Share 3");
			Assert.Contains("facebook post: ", log);
			Assert.Contains("I scored " + time + " in Sliding puzzle (Easy)!", log);
			Assert.Null(Host.find("ParentalControl", false));
			Assert.DoesNotContain("facebook post", play.run("click Share"));
			Assert.NotNull(Host.find("ParentalControl", false));
		}
	}
}
