/*
 * Registers each level name with the method that builds it, and offers the small builders every
 * level uses. The Host constructor calls register before loading "Splash". splash then creates the
 * persistent managers, the UI camera and the popup prefabs, which GUIManager receives through its
 * UIElements list. Each helper returns what it made, so callers can chain calls or store it in a
 * script field.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The levels, built in code with only the objects, names and values their scripts read and look
/// up, blank placeholder art, and the buttons' UIButtonMessage wiring.
/// </summary>
public static partial class Scenes
{
	/// <summary>
	/// The order here is the order of GameLocalization.languages, filled index by index in splash.
	/// </summary>
	public static readonly string[] languages = { "EN", "FR", "DE", "ES", "IT" };

	public static void register()
	{
		Engine.register("Splash", splash);
		Engine.register("Video", video);
		Engine.register("MainMenu", mainMenu);
		Engine.register("Gallery", gallery);
		Engine.register("SlidingPuzzle", slidingPuzzle);
		Engine.register("Memory", memory);
		Engine.register("WhackAMole", whackAMole);
		Engine.register("Tower", tower);
	}

	#region helpers
	/// <summary>
	/// The parent is set before the object is deactivated, so a child created inactive stays
	/// inactive even when its parent is active.
	/// </summary>
	public static GameObject obj(string name, GameObject parent = null, bool active = true)
	{
		GameObject go = new GameObject(name);
		if (parent != null) go.transform.parent = parent.transform;
		if (!active) go.SetActive(false);
		return go;
	}

	public static UILabel text(string name, GameObject parent, string value = "")
	{
		UILabel label = obj(name, parent).AddComponent<UILabel>();
		// value is shown as is; in hud the game name passed here becomes the instruction text.
		label.text = value;
		return label;
	}

	/// <summary>
	/// A label whose text is the localized key.
	/// </summary>
	public static UILabel label(string name, GameObject parent, string key)
	{
		// The label first shows the raw key, and LocalizeText is handed the same key.
		UILabel label = text(name, parent, key);
		label.gameObject.AddComponent<LocalizeText>().key = key;
		return label;
	}

	public static UISprite sprite(string name, GameObject parent, string spriteName)
	{
		UISprite sprite = obj(name, parent).AddComponent<UISprite>();
		sprite.spriteName = spriteName;
		return sprite;
	}

	public static UITexture texture(string name, GameObject parent, Texture2D picture)
	{
		UITexture texture = obj(name, parent).AddComponent<UITexture>();
		texture.mainTexture = picture;
		return texture;
	}

	/// <summary>
	/// A blank texture whose only data is its name, 256 by 256 unless a size is given, as the 200
	/// by 200 moles are.
	/// </summary>
	public static Texture2D picture(string name, int width = 256, int height = 256)
	{
		return new Texture2D(width, height) { name = name };
	}

	public static SoundTrigger sound(GameObject go, string clip, SoundTrigger.Trigger trigger, SoundManager.SoundType type = SoundManager.SoundType.FX)
	{
		SoundTrigger sound = go.AddComponent<SoundTrigger>();
		// The trigger starts with one clip, named by the clip string. The sound type defaults to
		// FX, while the menu music passes Music.
		sound.audioClips.Add(new AudioClip(clip, 0.5f));
		sound.trigger = trigger;
		sound.type = type;
		return sound;
	}

	/// <summary>
	/// A tappable object that sends function to target on click, with a click sound and, given a
	/// key, its localized label.
	/// </summary>
	public static GameObject button(string name, GameObject parent, GameObject target, string function, string key = null)
	{
		// The BoxCollider makes the button tappable. target receives function on click, e.g. the
		// HUD's Start sends "gameStart" to the HUD root.
		GameObject go = obj(name, parent);
		go.AddComponent<BoxCollider>();
		UIButtonMessage message = go.AddComponent<UIButtonMessage>();
		message.target = target;
		message.functionName = function;
		sound(go, "click", SoundTrigger.Trigger.OnClick);
		// The label child is named after the button, e.g. "StartLabel".
		if (key != null) label(name + "Label", go, key);
		return go;
	}
	#endregion

	/// <summary>
	/// The persistent objects, kept across levels by their own DontDestroyOnLoad.
	/// </summary>
	static void splash()
	{
		GameObject game = obj("GameManager");
		GameManager gameManager = game.AddComponent<GameManager>();
		LoadingUI loading = obj("Loading", game).AddComponent<LoadingUI>();
		loading.overlay = texture("LoadingOverlay", loading.gameObject, picture("loading"));
		// The loading overlay starts as transparent black and inactive.
		loading.overlay.color = new Color(0, 0, 0, 0);
		loading.overlay.gameObject.SetActive(false);
		gameManager.loadingUI = loading;

		obj("Events").AddComponent<Events>();

		GUIManager guiManager = obj("GUIManager").AddComponent<GUIManager>();
		GameObject uiCamera = obj("UICamera", guiManager.gameObject);
		uiCamera.AddComponent<Camera>().orthographicSize = Screen.height / 2f;
		uiCamera.AddComponent<UICamera>();
		guiManager.atlasList = new List<UIAtlas>();
		// The parental-control prefab is appended before the four ending popups.
		guiManager.UIElements.Add(parentalControl());
		popups(guiManager.UIElements);

		obj("SoundManager").AddComponent<SoundManager>();
		obj("GalleryManager").AddComponent<GalleryManager>();
		obj("FacebookManager").AddComponent<FacebookManager>();
		obj("WinLoseManager").AddComponent<WinLoseManager>();
		obj("Manager").AddComponent<Manager>();
		GameLocalization localization = obj("GameLocalization").AddComponent<GameLocalization>();
		localization.languages = new TextAsset[languages.Length];
		// The entry for languages[i] is whatever Resources.Load returns for that code, cast to
		// TextAsset.
		for (int i = 0; i < languages.Length; i++)
			localization.languages[i] = (TextAsset)Resources.Load(languages[i]);

		texture("SplashScreen", obj("Splash"), picture("splash"));
	}

	static GameObject parentalControl()
	{
		GameObject popup = obj("ParentalControl");
		// The parental popup carries CloseThisTimed with its time set to 3.
		popup.AddComponent<CloseThisTimed>().time = 3f;
		label("ParentalText", popup, "Parental_Text");
		return Engine.prefab(popup);
	}

	static void video()
	{
		GameObject video = obj("VideoManager");
		video.AddComponent<VideoManager>().duration = 8f;
		button("Skip", video, video, "skip", "Video_Skip");
	}

	static void mainMenu()
	{
		GameObject menu = obj("MainMenuUI");
		MainMenuUI ui = menu.AddComponent<MainMenuUI>();
		label("Title", menu, "Menu_Title");
		foreach (string game in new[] { "SlidingPuzzle", "Memory", "WhackAMole", "Tower" })
			button(game, menu, menu, "launchGame", "Art_Game_" + game.ToUpper());
		button("Gallery", menu, menu, "goGallery", "Menu_Gallery");
		button("Video", menu, menu, "goVideo", "Menu_Video");
		button("Exit", menu, menu, "goExit", "Menu_Exit");
		// Flag has no key, so no label; its UISprite goes on the button object itself and is
		// stored as drapal.
		GameObject flag = button("Flag", menu, menu, "changeLanguage");
		ui.drapal = flag.AddComponent<UISprite>();

		ui.optionPanel = obj("Options", menu, false);
		ui.gameName = text("GameName", ui.optionPanel);
		ui.difficultyPanel = obj("Difficulty", ui.optionPanel);
		label("DifficultyTitle", ui.difficultyPanel, "Menu_Difficulty");
		ui.selectorDifficulty = new GameObject[3];
		string[] difficulties = { "EASY", "NORMAL", "HARD" };
		// Buttons and selectors run in parallel: index 0 is EASY, 1 NORMAL, 2 HARD, and all three
		// buttons send "changeDifficulty".
		for (int i = 0; i < 3; i++)
		{
			button(difficulties[i], ui.difficultyPanel, menu, "changeDifficulty", "Art_Diff_" + difficulties[i]);
			ui.selectorDifficulty[i] = sprite("Selector" + difficulties[i], ui.difficultyPanel, "selector").gameObject;
		}
		ui.playerPanel = obj("Players", ui.optionPanel);
		label("PlayersTitle", ui.playerPanel, "Menu_Players");
		ui.selectorPlayer = new GameObject[2];
		for (int i = 0; i < 2; i++)
		{
			// The player buttons are named "1" and "2" and both send "changePlayer".
			button("" + (i + 1), ui.playerPanel, menu, "changePlayer", i == 0 ? "Menu_OnePlayer" : "Menu_TwoPlayers");
			ui.selectorPlayer[i] = sprite("Selector" + (i + 1), ui.playerPanel, "selector").gameObject;
		}
		ui.startPanel = obj("StartPanel", ui.optionPanel);
		button("Start", ui.startPanel, menu, "startGame", "Menu_Start");
		ui.loadingLabel = label("LoadingLabel", ui.optionPanel, "Menu_Loading").gameObject;
		ui.loadingLabel.SetActive(false);
		button("Back", ui.optionPanel, menu, "backToMenu", "Menu_Back");

		ui.sap = obj("SpriteAnimationPlane", menu, false).AddComponent<SpriteAnimationPlane>();
		ui.sap.gameObject.AddComponent<Renderer>();
		ui.sap.FPS = 10f;
		ui.sap.textures = new List<Texture2D> { picture("curtain_01"), picture("curtain_02"), picture("curtain_03") };

		ui.storyPanel = obj("Story", menu, false);
		ui.introText = text("IntroText", ui.storyPanel);

		PtiDerAttitude ptiDer = obj("PtiDer", menu).AddComponent<PtiDerAttitude>();
		ptiDer.ptiDer = obj("PtiDerPicture", ptiDer.gameObject);
		ptiDer.ptiDer.AddComponent<Renderer>();
		ptiDer.attitude = new List<Texture2D> { picture("ptitder_start") };

		BackRetryUI backRetry = obj("BackRetry", menu).AddComponent<BackRetryUI>();
		backRetry.retryButton = button("Retry", backRetry.gameObject, backRetry.gameObject, "retry");
		button("Quit", backRetry.gameObject, backRetry.gameObject, "back");

		GameObject parents = obj("Parents", menu);
		parents.AddComponent<BoxCollider>();
		parents.AddComponent<WebButtonUnderParental>();
		label("ParentsLabel", parents, "Menu_Parents");

		SoundTrigger music = sound(obj("Music", menu), "menu_music", SoundTrigger.Trigger.OnStart, SoundManager.SoundType.Music);
		music.loop = true;
	}

	static void gallery()
	{
		GameObject root = obj("PlaceGallery");
		PlaceGallery place = root.AddComponent<PlaceGallery>();
		place.timeWakeup = 5f;
		label("GalleryTitle", root, "Gallery_Title");
		// The "00" format names the 36 slots Reward01 to Reward36. Each is a tappable button with
		// a UITexture and a RewardContainer.
		for (int i = 1; i <= 36; i++)
		{
			GameObject reward = button("Reward" + i.ToString("00"), root, root, "askMore");
			reward.AddComponent<UITexture>();
			reward.AddComponent<RewardContainer>();
		}
		place.indicator = obj("Indicator", root, false);
		button("BG", place.indicator, root, "setIndicatorDisable");
		place.previewBoard = texture("Preview", place.indicator, null);
		TweenScale grow = place.previewBoard.gameObject.AddComponent<TweenScale>();
		// The preview grows from 0.01 scale over 0.3 s, and its tween starts disabled.
		grow.from = Vector3.one * 0.01f;
		grow.duration = 0.3f;
		grow.enabled = false;
		place.labelIndicator = text("LabelIndicator", place.indicator);
		button("Back", root, root, "back", "Menu_Back");
	}
}
