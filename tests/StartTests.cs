/*
 * Drives the game from a fresh start through Play, sending scripted wait, click, hold and key
 * commands and then checking both the text log they return and the live objects reached through
 * Play.get and Host.find. Each test opens its own Play in a using block, and some open several
 * Play sessions to start over. The tests cover the boot sequence, the language choice, game setup
 * from the menu, the gallery, the parents' button and the volume keys.
 */
using System.Globalization;
using UnityEngine;
using Xunit;

/// <summary>
/// The boot, the language, the menu, the gallery, the parents' link and the volumes, from the
/// start as the host runs it.
/// </summary>
public class StartTests
{
	[Fact]
	public void BootPlaysTheIntroThenLoadsTheMenuBehindTheOverlay()
	{
		using (Play play = new Play())
		{
			// After 4.5 seconds the log must already show the Video level and the intro movie
			// named after the current language.
			string log = play.run("wait 4.5");
			Assert.Contains("level Video", log);
			Assert.Contains("movie JEUX_VIDEO_" + GameLocalization.instance.currentLanguage + ".mp4", log);
			// At 13.1 seconds the level is still Video, but the overlay is fully opaque, so the
			// menu loads hidden; two seconds later MainMenu is up and the overlay is gone.
			play.run("wait 8.6");
			Assert.Equal("Video", Application.loadedLevelName);
			Assert.Equal(1f, Play.get<UITexture>("LoadingOverlay").color.a);
			play.run("wait 2");
			Assert.Equal("MainMenu", Application.loadedLevelName);
			Assert.Null(Host.find("LoadingOverlay", false));
		}
	}

	[Fact]
	public void TheSystemLanguageIsTakenOnceAndTheFlagChoiceIsKept()
	{
		// The UI culture is process-wide, so it is saved here and restored in the finally block
		// for the tests that follow.
		CultureInfo before = CultureInfo.CurrentUICulture;
		try
		{
			// A Dutch culture must give the title Mini-games; the "label Title: " prefix is cut
			// from the look output so only the text is compared.
			CultureInfo.CurrentUICulture = new CultureInfo("nl-NL");
			using (Play other = new Play())
				Assert.Equal("Mini-games", other.menu().run("look Title").Trim().Substring("label Title: ".Length));

			CultureInfo.CurrentUICulture = new CultureInfo("fr-FR");
			using (Play play = new Play())
			{
				Assert.Contains("label Title: Mini-jeux", play.menu().run("look Title"));
				// One click on the flag moves French to German, and the flag sprite becomes
				// langDE.
				Assert.Contains("label Title: Minispiele", play.run("click Flag", "look Title"));
				Assert.Equal("langDE", Play.get<UISprite>("Flag").spriteName);

				CultureInfo.CurrentUICulture = new CultureInfo("it-IT");
				// A new Host over the same output and prefs acts as a restart; the German choice
				// survives even though the culture is now Italian.
				play.host = new Host(play.output, play.prefs);
				Assert.Contains("label Title: Minispiele", play.menu().run("look Title"));
			}
		}
		finally
		{
			CultureInfo.CurrentUICulture = before;
		}
	}

	[Fact]
	public void TheMenuSetsUpAGameAndStartsIt()
	{
		using (Play play = new Play())
		{
			// Opening a game shows its options under the localized name, and Back closes them.
			play.menu().run("click SlidingPuzzle");
			Assert.Equal(GameLocalization.instance.Get("Art_Game_SLIDINGPUZZLE"), Play.get<UILabel>("GameName").text);
			play.run("click Back");
			Assert.Null(Host.find("Options", false));

			Assert.Contains("movie JEUX_VIDEO_", play.run("click Video", "wait 13"));
			Assert.Equal("MainMenu", Application.loadedLevelName);

			// HARD moves the selector off NORMAL and 2 picks two players; Start shows the loading
			// label, and two seconds later Memory runs with those settings.
			play.run("click Memory", "click HARD", "click 2");
			Assert.NotNull(Host.find("SelectorHARD", false));
			Assert.Null(Host.find("SelectorNORMAL", false));
			Assert.NotNull(Host.find("Selector2", false));
			play.run("click Start");
			Assert.NotNull(Host.find("LoadingLabel", false));
			play.run("wait 2");
			Assert.Equal("Memory", Application.loadedLevelName);
			Assert.Equal(GameManager.Difficulty.HARD, GameManager.instance.difficulty);
			Assert.Equal(2, GameManager.instance.numberOfPlayer);
		}
		using (Play play = new Play())
		{
			Assert.Contains("quit", play.menu().run("key Escape"));
			Assert.True(Engine.quit);
		}
		using (Play play = new Play())
			Assert.Contains("quit", play.menu().run("click Exit"));
	}

	[Fact]
	public void TheGalleryShowsLockedRewardsAndDescribesTheTappedOne()
	{
		using (Play play = new Play())
		{
			play.menu();
			// Bronze on the easy sliding puzzle is recorded directly, so only Reward03 shows in
			// full white and the other 35 rewards stay black at 0.6 alpha.
			GalleryManager.instance.validCondition(GalleryManager.LevelsGallery.SLIDINGPUZZLE, ScoreManager.Medal.BRONZE, GameManager.Difficulty.EASY);
			play.run("click Gallery", "wait 3");
			Assert.Equal("Gallery", Application.loadedLevelName);
			for (int i = 1; i <= 36; i++)
				Assert.Equal(i == 3 ? Color.white : new Color(0, 0, 0, 0.6f), Play.get<UITexture>("Reward" + i.ToString("00")).color);

			// Tapping a locked reward shows its unlock rule and tapping it again hides it; a tap
			// on the background also leaves the indicator closed.
			play.run("click Reward05");
			Assert.Equal("To unlock this picture, win the silver medal in \"Sliding puzzle\" (Normal)", Play.get<UILabel>("LabelIndicator").text);
			play.run("click Reward05");
			Assert.Null(Host.find("Indicator", false));
			play.run("click Reward05", "click Reward03", "click BG");
			Assert.Null(Host.find("Indicator", false));
			play.run("click Back", "wait 3");
			Assert.Equal("MainMenu", Application.loadedLevelName);
		}
	}

	[Fact]
	public void HoldingTheParentsButtonOpensTheLinkAndAShortPressShowsTheParentalControl()
	{
		using (Play play = new Play())
		{
			// A three-second hold opens the link without the parental control; a plain click shows
			// the control, which closes by itself within 3.5 seconds.
			Assert.Contains("open link", play.menu().run("hold Parents 3"));
			Assert.Null(Host.find("ParentalControl", false));
			Assert.DoesNotContain("open link", play.run("click Parents"));
			Assert.NotNull(Host.find("ParentalControl", false));
			play.run("wait 3.5");
			Assert.Null(Host.find("ParentalControl", false));
		}
	}

	[Fact]
	public void TheArrowKeysMoveTheVolumesAndTheSoundsFollow()
	{
		using (Play play = new Play())
		{
			// Down for one second, then Left and Up for half a second each, leaves both Music and
			// FX at 0.85 to three places; the music source and the click sound follow, and two
			// more seconds of Up bring Music to 1.
			play.menu().run("key DownArrow 1", "key LeftArrow 0.5", "key UpArrow 0.5");
			Assert.Equal(0.85f, SoundManager.instance.getSoundTypeVolume(SoundManager.SoundType.Music), 3);
			Assert.Equal(0.85f, SoundManager.instance.getSoundTypeVolume(SoundManager.SoundType.FX), 3);
			Assert.Equal(0.85f, Play.get<AudioSource>("Music").volume, 3);
			Assert.Contains("sound click (volume 0.85)", play.run("click Memory"));
			play.run("key UpArrow 2");
			Assert.Equal(1f, SoundManager.instance.getSoundTypeVolume(SoundManager.SoundType.Music));
		}
	}
}
