/*
 * Builds in code the levels of four games (sliding puzzle, memory, whack-a-mole and tower), along
 * with the parts they share: the HUD, the ending popups, sound prefabs, cameras and the victory
 * characters. Each level builder first creates a ScoreManager through scoreManager, then its level
 * root with the manager script and its tuning values, then the HUD through hud and an Anim or turn
 * object. The popup builder creates every part a popup script could want and uses reflection to
 * hand each part to the public field whose name matches its dictionary key. Sound, effect, tile,
 * card and popup objects are passed to Engine.prefab, and the returned objects or the passed-in
 * objects are stored on the managers.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

/// <summary>
/// What the four games share: the HUD, the ending popups and the sounds, then the sliding puzzle.
/// </summary>
public static partial class Scenes
{
	/// <summary>
	/// The order gold, silver, bronze is the child order under the HUD goal and under each popup's
	/// medal, reward and objective roots. Each name lowercased gives its sprite, so "GOLD" becomes
	/// "medal_gold".
	/// </summary>
	static readonly string[] medals = { "GOLD", "SILVER", "BRONZE" };

	/// <summary>
	/// The HUD of every game: ScoreUI with its time, goal, scores, lives, combo bars, the
	/// instructions with their Start button, the pause and the back and retry buttons.
	/// The instruction labels hold the game's key prefix, as ScoreUI reads it.
	/// </summary>
	static ScoreUI hud(string game)
	{
		GameObject root = obj("HUD");
		// Every widget created below is stored in a ScoreUI field, so the script reaches its parts
		// without looking them up by name.
		ScoreUI ui = root.AddComponent<ScoreUI>();
		ui.timeRoot = obj("Time", root);
		ui.timeMin = text("TimeMin", ui.timeRoot, "00");
		ui.timeSec = text("TimeSec", ui.timeRoot, "00");
		ui.goalRoot = obj("Goal", root);
		ui.goal = text("GoalValue", ui.goalRoot);
		ui.medalRoot = new List<GameObject>();
		// The medal sprites are children of goalRoot, so they show and hide with it.
		foreach (string medal in medals) ui.medalRoot.Add(sprite(medal, ui.goalRoot, "medal_" + medal.ToLower()).gameObject);

		ui.scoreP1Root = obj("ScoreP1", root);
		ui.scoreP1 = text("ScoreP1Value", ui.scoreP1Root);
		ui.comboP1 = text("ComboP1", ui.scoreP1Root);
		ui.timeComboP1 = sprite("ComboBarP1", ui.scoreP1Root, "combo_bar");
		// LifeP1_1 to LifeP1_3 live under scoreP1Root and hide along with that score block.
		ui.lifeP1 = lives("LifeP1_", ui.scoreP1Root);

		// All of the second player's timer, score, combo and lives sit under P2Root, so switching
		// that one object shows or hides the whole second-player column.
		ui.P2Root = obj("P2", root);
		ui.timeRootP2 = obj("TimeP2", ui.P2Root);
		ui.timeMinP2 = text("TimeMinP2", ui.timeRootP2, "00");
		ui.timeSecP2 = text("TimeSecP2", ui.timeRootP2, "00");
		ui.scoreP2Root = obj("ScoreP2", ui.P2Root);
		ui.scoreP2 = text("ScoreP2Value", ui.scoreP2Root);
		ui.comboP2 = text("ComboP2", ui.scoreP2Root);
		ui.timeComboP2 = sprite("ComboBarP2", ui.scoreP2Root, "combo_bar");
		ui.lifeP2 = lives("LifeP2_", ui.scoreP2Root);

		ui.start = obj("Instructions", root);
		ui.instructionTitle = text("InstructionTitle", ui.start, game);
		ui.instructionDesc = text("InstructionDesc", ui.start, game);
		// The Start button's target is the HUD root, which carries ScoreUI, so the click sends
		// "gameStart" to ScoreUI.
		button("Start", ui.start, root, "gameStart", "Hud_Start");

		ui.pauseButton = button("PauseButton", root, root, "onPause");
		// The pause panel, the back-and-retry row and the fever banner start inactive. Retry and
		// Back send "retry" and "quit" to the HUD root as well.
		ui.pause = obj("Pause", root, false);
		label("PauseTitle", ui.pause, "Pause_Title");
		ui.backAndRetryRoot = obj("BackAndRetry", root, false);
		button("Retry", ui.backAndRetryRoot, root, "retry", "Hud_Retry");
		button("Back", ui.backAndRetryRoot, root, "quit", "Menu_Back");
		ui.fever = obj("Fever", root, false);
		label("FeverTitle", ui.fever, "Fever");
		ui.playerWin = text("PlayerWin", root);
		ui.timeBeforeEndPopup = 2f;
		return ui;
	}

	/// <summary>
	/// Makes three sprites named name plus 1, 2 and 3, all drawn with "life". Three is the same
	/// count as lifeAtStart in scoreManager.
	/// </summary>
	static UISprite[] lives(string name, GameObject parent)
	{
		UISprite[] lives = new UISprite[3];
		for (int i = 0; i < lives.Length; i++) lives[i] = sprite(name + (i + 1), parent, "life");
		return lives;
	}

	/// <summary>
	/// The four ending popups, one builder for all: each gets the parts its script has a field
	/// for, by the field's name.
	/// </summary>
	static void popups(List<GameObject> elements)
	{
		// Each popup is appended to the list in the order sliding puzzle, memory, whack-a-mole,
		// tower, and each is tied to its gallery level.
		elements.Add(popup("EndingPopupSlidingPuzzle", typeof(EngindPopupSliding), GalleryManager.LevelsGallery.SLIDINGPUZZLE));
		elements.Add(popup("EndingPopupMemory", typeof(EndingPopupMemory), GalleryManager.LevelsGallery.MEMORY));
		elements.Add(popup("EndingPopupWhackAMole", typeof(EndingPopupMole), GalleryManager.LevelsGallery.WHACKAMOLE));
		elements.Add(popup("EndingPopupTower", typeof(EndingPopupTower), GalleryManager.LevelsGallery.TOWER));
	}

	/// <summary>
	/// has asks Type.GetField, which finds only public fields. Parts such as the medal, reward and
	/// objective roots are always created under the popup, but a part reaches the script only if a
	/// public field carries its key. Each matched field must accept the part's type, or
	/// FieldInfo.SetValue throws.
	/// </summary>
	static GameObject popup(string name, Type type, GalleryManager.LevelsGallery level)
	{
		GameObject root = obj(name);
		Component script = root.AddComponent(type);
		Dictionary<string, object> parts = new Dictionary<string, object>();
		Func<string, bool> has = field => type.GetField(field) != null;

		GameObject solo = obj("Solo", root);
		foreach (string field in new[] { "score", "min", "sec", "difficulty" })
			if (has(field)) parts[field] = text(char.ToUpper(field[0]) + field.Substring(1), solo);
		if (has("miniature")) parts["miniature"] = sprite("Miniature", solo, "");
		if (has("ptiDerFace")) parts["ptiDerFace"] = sprite("PtiDerFace", solo, "ui_ptider_happy");
		if (has("congrats")) parts["congrats"] = label("Congrats", solo, "Congrats");
		GameObject medalRoot = obj("Medals", solo), rewardRoot = obj("Rewards", solo), objectiveRoot = obj("Objectives", solo);
		foreach (string medal in medals)
		{
			UISprite sprite = Scenes.sprite(medal, medalRoot, "medal_" + medal.ToLower());
			// Medals start as dark, 60%-opaque silhouettes with a disabled TweenScale. The
			// matching reward texture has no picture yet, and the objective label is grey.
			sprite.color = new Color(0, 0, 0, 0.6f);
			sprite.gameObject.AddComponent<TweenScale>().enabled = false;
			texture(medal, rewardRoot, null).color = new Color(0, 0, 0, 0.6f);
			text(medal, objectiveRoot).color = new Color(0.5f, 0.5f, 0.5f, 1);
		}
		// SetPictures on the reward root is given the gallery level the popup belongs to.
		rewardRoot.AddComponent<SetPictures>().level = level;
		parts["soloRoot"] = solo;
		parts["medalRoot"] = medalRoot;
		parts["rewardRoot"] = rewardRoot;
		parts["objectiveRoot"] = objectiveRoot;

		// Two-player parts exist only when the script has a multiRoot field. For p = 2 the keys
		// are "P2Face", "P2VictoryLabel", "P2Score", "P2WinFace" and "P2LoseFace". The win and
		// lose faces are bare textures, not objects in the hierarchy.
		if (has("multiRoot"))
		{
			GameObject multi = obj("Multi", root);
			parts["multiRoot"] = multi;
			for (int p = 1; p <= 2; p++)
			{
				parts["P" + p + "Face"] = sprite("P" + p + "Face", multi, "");
				parts["P" + p + "VictoryLabel"] = text("P" + p + "Victory", multi);
				parts["P" + p + "Score"] = text("P" + p + "Score", multi);
				parts["P" + p + "WinFace"] = picture("face_p" + p + "_win");
				parts["P" + p + "LoseFace"] = picture("face_p" + p + "_lose");
			}
		}

		GameObject facebook = obj("Facebook", root);
		GameObject share = obj("Share", facebook);
		// The BoxCollider makes the share object tappable.
		share.AddComponent<BoxCollider>();
		parts["fbButton"] = share.AddComponent<FBButtonUnderParental>();
		label("ShareLabel", share, "Popup_Share");
		parts["facebookRoot"] = facebook;

		// Both the popup buttons and the continue row start inactive. Their messages go to the
		// popup root, where the popup script sits.
		GameObject buttons = obj("PopupButtons", root, false);
		button("PopupRetry", buttons, root, "retry", "Hud_Retry");
		button("PopupQuit", buttons, root, "quit", "Menu_Back");
		parts["backAndRetryRoot"] = buttons;
		GameObject next = obj("ContinueRoot", root, false);
		button("Continue", next, root, "storyNext", "Popup_Continue");
		parts["continueRoot"] = next;

		foreach (FieldInfo field in type.GetFields())
			if (parts.ContainsKey(field.Name)) field.SetValue(script, parts[field.Name]);
		return Engine.prefab(root);
	}

	/// <summary>
	/// Sound prefabs that play their clip once instantiated.
	/// </summary>
	static GameObject[] sounds(params string[] clips)
	{
		// The result follows the order of the clips, so sounds("taquin_happy", "taquin_hurry",
		// "taquin_bad")[1] is "Sound_taquin_hurry". Each object gets a SoundTrigger that fires on
		// start. The array holds the objects passed to Engine.prefab, not its return values.
		GameObject[] prefabs = new GameObject[clips.Length];
		for (int i = 0; i < clips.Length; i++)
		{
			prefabs[i] = obj("Sound_" + clips[i]);
			sound(prefabs[i], clips[i], SoundTrigger.Trigger.OnStart);
			Engine.prefab(prefabs[i]);
		}
		return prefabs;
	}

	static Camera camera(string name, GameObject parent, int mask)
	{
		Camera camera = obj(name, parent).AddComponent<Camera>();
		// An orthographic size of half the screen height makes one world unit one pixel tall. The
		// camera sits 500 units back along -z, looking toward its parent.
		camera.orthographicSize = Screen.height / 2f;
		// mask is a layer bit set. The puzzle passes 1 << 8 = 256 for Player1Object, while the
		// tower passes -1 so its cameras draw every layer.
		camera.cullingMask = mask;
		camera.transform.localPosition = new Vector3(0, 0, -500);
		return camera;
	}

	/// <summary>
	/// The victory character and panels the games' Anim scripts show.
	/// </summary>
	static void characters(GameObject root, out UISprite characP1, out UISprite characP2, out GameObject panelP1, out GameObject panelP2)
	{
		// Both characters get a disabled TweenScale. Only CharacterP2 is hidden here, and each
		// panel starts inactive with a child label named "text".
		characP1 = sprite("CharacterP1", root, "ptider");
		characP2 = sprite("CharacterP2", root, "ptider_p2");
		characP2.gameObject.SetActive(false);
		characP1.gameObject.AddComponent<TweenScale>().enabled = false;
		characP2.gameObject.AddComponent<TweenScale>().enabled = false;
		panelP1 = obj("PanelP1", root, false);
		text("text", panelP1);
		panelP2 = obj("PanelP2", root, false);
		text("text", panelP2);
	}

	static ScoreManager scoreManager(ScoreManager.GoalType type, params int[] goals)
	{
		ScoreManager scores = obj("ScoreManager").AddComponent<ScoreManager>();
		scores.goalType = type;
		// goals is copied into a new list in the order given, e.g. 60, 120, 180 for the sliding
		// puzzle, and every game starts with 3 lives.
		scores.goals = new List<int>(goals);
		scores.lifeAtStart = 3;
		return scores;
	}

	static void slidingPuzzle()
	{
		// The returned manager is not kept; it stays in the scene as its own root object.
		scoreManager(ScoreManager.GoalType.SECONDS, 60, 120, 180);
		GameObject level = obj("SlidingPuzzle");
		// This camera draws only the Player1Object layer, and the tile prefab is put on that
		// layer, so the tiles are what it shows and picks.
		Camera camera = Scenes.camera("PuzzleCamera", level, 1 << LayerMask.NameToLayer("Player1Object"));

		GameObject pivot = obj("Pivot", level);
		// The pivot turns about the z axis and its RotateDrag starts disabled. pivotTab hands the
		// pivot to the manager.
		RotateDrag drag = pivot.AddComponent<RotateDrag>();
		drag.axis = Vector3.forward;
		drag.enabled = false;
		GameObject board = obj("Board", pivot);
		GameObject background = obj("Background", board);
		background.AddComponent<Renderer>().material.mainTexture = picture("board_p1");
		GameObject grid = obj("Grid", board);
		// The grid's origin sits 300 left and 200 up of the board's centre.
		grid.transform.localPosition = new Vector3(-300, 200, 0);
		UIGrid uiGrid = grid.AddComponent<UIGrid>();

		// The tile prefab needs the BoxCollider to be tapped, plus a Picture child with its own
		// Renderer and a glow sprite stored as its effect.
		GameObject tile = obj("Tile");
		tile.layer = LayerMask.NameToLayer("Player1Object");
		tile.AddComponent<BoxCollider>();
		SlidingCard card = tile.AddComponent<SlidingCard>();
		card.caseObject = obj("Picture", tile);
		card.caseObject.AddComponent<Renderer>();
		card.effect = sprite("Effect", tile, "tile_glow").gameObject;
		Engine.prefab(tile);

		SlidingPuzzleManager manager = level.AddComponent<SlidingPuzzleManager>();
		manager.UICamera = camera;
		manager.sound = sounds("taquin_happy", "taquin_hurry", "taquin_bad");
		// These three arrays are indexed by difficulty: grids of 3x3, 4x3 and 5x4 with roll
		// chances 10, 20 and 30.
		manager.numberCaseHorizontal = new[] { 3, 4, 5 };
		manager.numberCaseVertical = new[] { 3, 3, 4 };
		manager.chanceBeingRolled = new[] { 10, 20, 30 };
		manager.listPhoto = new List<Texture2D>();
		// Nine photos are added, three per difficulty in difficulty order, so the photo at index d
		// * 3 + i - 1 is named, for example, "taquin_4x3_2" at d = 1, i = 2.
		for (int d = 0; d < 3; d++)
			for (int i = 1; i <= 3; i++)
				manager.listPhoto.Add(picture("taquin_" + manager.numberCaseHorizontal[d] + "x" + manager.numberCaseVertical[d] + "_" + i));
		manager.boardP2 = picture("board_p2");
		manager.model = sprite("Snapshot", level, "");
		manager.defaultTaquinObject = tile;
		manager.grid = uiGrid;
		// In two-player mode the boards are scaled to 0.6 and placed at x = -300 and x = 200 under
		// Boards.
		manager.rescaleMulti = new Vector3(0.6f, 0.6f, 1);
		GameObject boards = obj("Boards", level);
		manager.positionP1Multi = obj("PositionP1", boards);
		manager.positionP1Multi.transform.localPosition = new Vector3(-300, 0, 0);
		manager.positionP2Multi = obj("PositionP2", boards);
		manager.positionP2Multi.transform.localPosition = new Vector3(200, 0, 0);
		manager.pivotTab = pivot;
		manager.minForceRotation = 20f;
		manager.maxForceRotation = 30f;
		manager.timePivoted = 3.5f;
		manager.speedTween = 0.3f;

		// The AnimOulala root starts inactive. When each step's tween finishes, it calls
		// onAnimStep1Finished or onAnimStep2Finished on that root.
		AnimOulala oulala = obj("AnimOulala", level, false).AddComponent<AnimOulala>();
		oulala.step1 = sprite("OulalaStep1", oulala.gameObject, "oulala_1").gameObject;
		oulala.step2 = sprite("OulalaStep2", oulala.gameObject, "oulala_2").gameObject;
		TweenPosition step1 = oulala.step1.AddComponent<TweenPosition>();
		step1.from = new Vector3(0, -200, 0);
		step1.duration = 0.5f;
		step1.eventReceiver = oulala.gameObject;
		step1.callWhenFinished = "onAnimStep1Finished";
		TweenPosition step2 = oulala.step2.AddComponent<TweenPosition>();
		step2.from = new Vector3(0, 200, 0);
		// Step 2 moves from y = 200 to y = 400 over 1 second while its TweenRotation turns it to
		// 20 degrees about z.
		step2.to = new Vector3(0, 400, 0);
		step2.duration = 1f;
		step2.eventReceiver = oulala.gameObject;
		step2.callWhenFinished = "onAnimStep2Finished";
		TweenRotation turn = oulala.step2.AddComponent<TweenRotation>();
		turn.to = new Vector3(0, 0, 20);
		turn.duration = 1f;
		oulala.animModel = sprite("OulalaFace", oulala.gameObject, "oulala_face").gameObject;
		oulala.animModel.SetActive(false);
		manager.animOulala = oulala;

		// hud receives "SlidingPuzzle", which becomes the text of the instruction labels.
		ScoreUI ui = hud("SlidingPuzzle");
		ui.timeBeforeVideo = 1f;
		ui.displayWin = true;
		AnimSlidingPuzzle anim = obj("AnimSlidingPuzzle").AddComponent<AnimSlidingPuzzle>();
		// The out arguments write straight into the AnimSlidingPuzzle fields. CharacterP1 is then
		// hidden too, so in this level both characters start hidden.
		characters(anim.gameObject, out anim.characP1, out anim.characP2, out anim.panelP1, out anim.panelP2);
		anim.characP1.gameObject.SetActive(false);
		// The hint label sits under the HUD and carries separate localization keys for solo and
		// two-player play.
		changeText hint = text("Hint", ui.gameObject).gameObject.AddComponent<changeText>();
		hint.keySolo = "SlidingPuzzle_Hint_Solo";
		hint.keyMulti = "SlidingPuzzle_Hint_Multi";
	}
}

public static partial class Scenes
{
	static void memory()
	{
		// The memory game uses the SCORENEG goal type, with all three goals set to 0.
		scoreManager(ScoreManager.GoalType.SCORENEG, 0, 0, 0);
		GameObject level = obj("Memory");
		GameObject cards = obj("Cards", level);

		GameObject tweener = obj("CardTweener");
		// The CardTweener prefab also carries a ping-pong TweenPosition of 0.3 s. The card model
		// stores this prefab in cardTweener.
		CardTweener flip = tweener.AddComponent<CardTweener>();
		flip.timeDestroy = 0.6f;
		flip.timeFlip = 0.5f;
		flip.heightJump = 20f;
		TweenPosition jump = tweener.AddComponent<TweenPosition>();
		jump.style = UITweener.Style.PingPong;
		jump.duration = 0.3f;
		Engine.prefab(tweener);

		GameObject model = obj("Card");
		// The collider is sized 100 by 140, the card's footprint. The face is turned 180 degrees
		// about y so that it faces the other way from the back.
		model.AddComponent<BoxCollider>().size = new Vector3(100, 140, 1);
		CardMemory card = model.AddComponent<CardMemory>();
		card.cardTweener = tweener;
		card.face = obj("Face", model);
		card.face.transform.localRotation = Quaternion.Euler(0, 180, 0);
		card.face.AddComponent<Renderer>();
		card.back = obj("Back", model);
		card.back.AddComponent<Renderer>().material.mainTexture = picture("card_back");
		// This UIButtonMessage is given no target, only the function name "selection".
		model.AddComponent<UIButtonMessage>().functionName = "selection";
		Engine.prefab(model);

		MemoryManager manager = level.AddComponent<MemoryManager>();
		manager.cardModel = model;
		manager.cardHole = Engine.prefab(sprite("CardHole", null, "card_hole").gameObject);
		manager.cardContener = cards;
		manager.numberOfPlaceDifficulty = new GameObject[3];
		// row carries over from one difficulty to the next. d = 0 takes rows 0 and 1 (eight
		// places), d = 1 takes row 2 and d = 2 takes row 3 (four places each). A place at row 3,
		// column 2 lands at (75, -225), because x = -225 + 150 * column and y = 225 - 150 * row.
		int row = 0;
		for (int d = 0; d < 3; d++)
		{
			// Each container is named after its GameManager.Difficulty value and holds only that
			// difficulty's own rows.
			manager.numberOfPlaceDifficulty[d] = obj("Places" + (GameManager.Difficulty)d, level);
			for (int end = row + (d == 0 ? 2 : 1); row < end; row++)
				for (int column = 0; column < 4; column++)
					obj("Place", manager.numberOfPlaceDifficulty[d]).transform.localPosition = new Vector3(-225 + 150 * column, 225 - 150 * row, 0);
		}
		manager.lengthBonus = new[] { 3f, 2.5f, 2f };
		manager.numberOfCardPerLine = 4;
		manager.randomValue = 20;
		manager.cards = new List<Texture2D>();
		// The card faces are memory_01 through memory_06, with separate bonus and penalty
		// textures.
		for (int i = 1; i <= 6; i++) manager.cards.Add(picture("memory_0" + i));
		manager.goodCard = picture("memory_bonus");
		manager.badCard = picture("memory_penalty");
		manager.timeBeforeHideCard = 1f;
		manager.sound = sounds("memory_good", "memory_bad", "memory_bonus", "memory_malus");

		ScoreUI ui = hud("Memory");
		ui.blockAt1000 = true;
		ui.timeBeforeVideo = 1f;
		ui.displayWin = true;
		// Both turn panels start hidden.
		UITurn turn = obj("UITurn").AddComponent<UITurn>();
		turn.turnPanel1 = label("TurnP1", turn.gameObject, "Turn_P1").gameObject;
		turn.turnPanel2 = label("TurnP2", turn.gameObject, "Turn_P2").gameObject;
		turn.turnPanel1.SetActive(false);
		turn.turnPanel2.SetActive(false);
	}
}

public static partial class Scenes
{
	/// <summary>
	/// Effects that play where they are made and go away after a while.
	/// </summary>
	static GameObject effect(string name, string spriteName, float life)
	{
		// The sprite has no parent. Translate moves it upward in local space, and destroyThisTimed
		// is set to life, e.g. 1.5 for the smoke.
		GameObject fx = sprite(name, null, spriteName).gameObject;
		Translate drift = fx.AddComponent<Translate>();
		drift.direction = Vector3.up;
		drift.islocal = true;
		drift.destroyThisTimed = life;
		return Engine.prefab(fx);
	}

	/// <summary>
	/// The characters' sprite names are indexes into the manager's image arrays: 0 and 1 good,
	/// 2 bad, 3 bonus.
	/// </summary>
	static void whackAMole()
	{
		// Goals 600, 400 and 200 are kept in that order, with a 60-second game and a 2-second
		// combo window.
		ScoreManager scores = scoreManager(ScoreManager.GoalType.SCORE, 600, 400, 200);
		scores.timeGame = 60f;
		scores.timeForCombo = 2f;
		GameObject level = obj("WhackAMole");
		GameObject field = obj("Field", level);

		MoleManager manager = level.AddComponent<MoleManager>();
		// The smoke prefab and the field it shakes go to SmokeEffect. The manager keeps only the
		// SmokeEffect object.
		SmokeEffect smoke = obj("SmokeEffect", level).AddComponent<SmokeEffect>();
		smoke.smokeObject = effect("Smoke", "smoke", 1.5f);
		smoke.shakeRoot = field;
		smoke.percentDisplay = new Vector2(0.6f, 0.6f);
		smoke.timeSmoke = 2f;
		smoke.frequenceSmoke = 0.3f;
		manager.smokeEffect = smoke.gameObject;
		manager.losingRatioPerTimeStep = 0.1f;
		manager.minRatio = 0.5f;
		manager.feverRatio = 0.3f;
		manager.timeStep = 10f;
		manager.timeBeforeEndFever = 10f;
		manager.scaleSlowDown = 1f;
		manager.timeSlowDown = 2f;
		manager.sound = sounds("mole_hit", "mole_bonus", "mole_malus");
		manager.indexRatioImage = new[] { 0.8f, 0.8f, 0.9f, 0.7f };
		manager.indexWidthImage = new[] { 0.7f, 0.7f, 0.8f, 0.6f };

		// The six moles form a 3-by-2 grid. Column i % 3 gives x = -300, 0 or 300, and row i / 3
		// gives y = 150 or -150, so mole 4 sits at (0, -150).
		for (int i = 0; i < 6; i++)
		{
			// Each mole starts on sprite "0", 200 pixels square, with fillAmount 0.8.
			UISprite mole = sprite("Mole", field, "0");
			mole.width = mole.height = 200;
			mole.fillAmount = 0.8f;
			mole.transform.localPosition = new Vector3(-300 + 300 * (i % 3), 150 - 300 * (i / 3), 0);
			mole.gameObject.AddComponent<BoxCollider>();
			mole.gameObject.AddComponent<TweenColor>().enabled = false;
			MoleApparition apparition = mole.gameObject.AddComponent<MoleApparition>();
			apparition.moleManager = manager;
			apparition.refreshPeriod = 1f;
			apparition.chanceToAppearOnPeriod = 40f;
			// The stand-up times and the bad and bonus chances are per-difficulty arrays of three
			// values.
			apparition.lenghtStandUpDifficulty = new[] { 2f, 1.5f, 1f };
			apparition.speedMoveUpAnim = apparition.speedMoveDownAnim = 0.3f;
			apparition.moveUpAnim = apparition.moveDownAnim = iTween.EaseType.easeOutQuad;
			MoleCharacter character = mole.gameObject.AddComponent<MoleCharacter>();
			character.goodCharacters = new List<Texture2D> { picture("0", 200, 200), picture("1", 200, 200) };
			character.badCharacters = new List<Texture2D> { picture("2", 200, 200) };
			character.bonusCharacters = new List<Texture2D> { picture("3", 200, 200) };
			character.chanceToBeBadDifficulty = new[] { 15f, 20f, 25f };
			character.chanceToBeBonusDifficulty = new[] { 10f, 8f, 5f };
			mole.gameObject.AddComponent<MoleCollider>();
			// The tap message has no target set, only the function name "tap".
			mole.gameObject.AddComponent<UIButtonMessage>().functionName = "tap";
		}

		PlayFX fx = obj("PlayFX", level).AddComponent<PlayFX>();
		// The effects are listed in the order slap, explosion, slow motion, and the slow motion
		// lasts 1 instead of 0.5.
		fx.fxs = new List<GameObject> { effect("Baffe", "fx_baffe", 0.5f), effect("Explosion", "fx_explosion", 0.5f), effect("Slowmotion", "fx_slowmotion", 1f) };

		ScoreUI ui = hud("WhackAMole");
		ui.timerDecrease = true;
		AnimWhackAMole anim = obj("AnimWhackAMole").AddComponent<AnimWhackAMole>();
		characters(anim.gameObject, out anim.characP1, out anim.characP2, out anim.panelP1, out anim.panelP2);
	}
}

public static partial class Scenes
{
	static GameObject skyPrefab(string name)
	{
		// The sprite name is the lowercased object name, so "Cloud1" draws "cloud1". The object is
		// deactivated before it becomes a prefab.
		GameObject sky = sprite(name, null, name.ToLower()).gameObject;
		sky.SetActive(false);
		return Engine.prefab(sky);
	}

	/// <summary>
	/// A side per player: its root with TowerManager (tapped to drop the dog) and
	/// TowerMultiScoreUI, its camera with the sky two levels down, the swinging rope, the tower on
	/// its base block, and the railings.
	/// </summary>
	static void tower()
	{
		// Physics.gravity is global to the physics scene, not tied to this level's objects.
		Physics.gravity = new Vector3(0, -800, 0);
		scoreManager(ScoreManager.GoalType.SCORE, 300, 150, 60);

		GameObject dog = obj("Dog");
		// The dog is scaled 80 by 60 and its Rigidbody starts without gravity. DogPilot gets its
		// sprite, parachute and the sprite names for the happy, missed and dead states.
		dog.transform.localScale = new Vector3(80, 60, 1);
		dog.AddComponent<TowerBlock>();
		DogPilot pilot = dog.AddComponent<DogPilot>();
		dog.AddComponent<Rigidbody>().useGravity = false;
		dog.AddComponent<BoxCollider>();
		pilot.dog = sprite("DogSprite", dog, "dog_hang");
		pilot.dog.gameObject.AddComponent<UISpriteAnimation>().enabled = false;
		pilot.parachute = sprite("Parachute", dog, "parachute").gameObject;
		pilot.spriteAnimName = "dog_happy_";
		pilot.spriteMissName = "dog_miss";
		pilot.spriteDeadName = "dog_dead";
		pilot.fallPerSecond = 200f;
		pilot.speedDecal = 0.1f;
		Engine.prefab(dog);
		GameObject sky = skyPrefab("Sky");
		List<GameObject> skyObjects = new List<GameObject> { skyPrefab("Cloud1"), skyPrefab("Cloud2"), skyPrefab("Zeppelin") };

		ScoreUI ui = hud("Tower");
		// The slider lives under the HUD's P2Root and holds two rows of five "case" sprites named
		// "1" to "5", one row per player.
		GameObject slider = obj("Slider", ui.P2Root);
		GameObject[] cases = { obj("CasesP1", slider), obj("CasesP2", slider) };
		foreach (GameObject root in cases)
			for (int i = 1; i <= 5; i++) sprite("" + i, root, "case");

		TowerManager[] managers = new TowerManager[2];
		for (int p = 1; p <= 2; p++)
		{
			GameObject root = obj("Player" + p);
			// Player 2's side sits 2000 units to the right, so each camera, rope and tower stays
			// on its own side of the world.
			root.transform.localPosition = new Vector3(p == 1 ? 0 : 2000, 0, 0);
			TowerManager manager = managers[p - 1] = root.AddComponent<TowerManager>();
			manager.playerNumberManager = p;
			manager.dogModel = dog;
			// The 512 by 768 collider makes the whole side tappable, which is how TowerManager
			// gets the taps that drop the dog.
			root.AddComponent<BoxCollider>().size = new Vector3(512, 768, 1);
			TowerMultiScoreUI bar = root.AddComponent<TowerMultiScoreUI>();
			bar.empty = new Color(1, 1, 1, 0.3f);
			bar.full = p == 1 ? new Color(1f, 0.3f, 0.3f, 1f) : new Color(0.3f, 0.3f, 1f, 1f);
			bar.rootCaseP1 = cases[0];
			bar.rootCaseP2 = cases[1];
			// Player 1's bar uses the HUD slider, while player 2 gets its own SliderP2 under its
			// root.
			bar.uiSlider = p == 1 ? slider : obj("SliderP2", root);
			bar.differenceHeightMax = 5;

			// A mask of -1 draws every layer. The camera is a child of the player root, so it
			// starts over that player's side.
			Camera camera = Scenes.camera("CameraP" + p, root, -1);
			manager.cameraMover = camera.gameObject.AddComponent<MoveThisToPosition>();
			manager.cameraMover.time = 1f;
			manager.cameraMover.typeTransition = iTween.EaseType.easeOutQuad;
			// The background sits under SkyRoot under the camera, so it moves with the camera as
			// the tower rises.
			BackgroundMover background = obj("Background", obj("SkyRoot", camera.gameObject)).AddComponent<BackgroundMover>();
			background.sky = sky;
			background.cameraGame = camera.gameObject;
			background.objectInSky = skyObjects;
			background.ySky = 768f;
			background.zDecal = 1f;
			background.speedAscension = 0.45f;
			background.frequenceObjectInSky = 5f;
			background.numbrePremadeSkyObject = 3;

			CalibrateRope rope = manager.rope = obj("Rope", root).AddComponent<CalibrateRope>();
			rope.startY = 300f;
			rope.endY = 100000f;
			// Each rope speed array holds one value per difficulty. The rope swings between -35
			// and 35 degrees about z in ping-pong style.
			rope.speedRopeHonrizontal = new[] { 3f, 2.5f, 2f };
			rope.speedRopeRotation = new[] { 2f, 1.6f, 1.2f };
			rope.gameObject.AddComponent<TweenPosition>().style = UITweener.Style.PingPong;
			TweenRotation swing = rope.gameObject.AddComponent<TweenRotation>();
			swing.style = UITweener.Style.PingPong;
			swing.from = new Vector3(0, 0, -35);
			swing.to = new Vector3(0, 0, 35);
			manager.hangPosition = new Vector3(0, -250, 0);

			// The tower sits 330 below the root, and its base block sits 30 above the tower,
			// scaled 100 by 60 and already marked valid, so the first dog has something to land
			// on.
			PitchCompute tower = manager.tower = obj("TowerP" + p, root).AddComponent<PitchCompute>();
			tower.transform.localPosition = new Vector3(0, -330, 0);
			tower.forceRotationPitchDifficulty = new[] { 2f, 3f, 4f };
			tower.forceRotationPitchReturnedDifficulty = new[] { 1f, 1.5f, 2f };
			tower.gameObject.AddComponent<TweenRotation>().style = UITweener.Style.PingPong;
			manager.baseBlock = obj("Base", tower.gameObject).AddComponent<TowerBlock>();
			manager.baseBlock.isValid = true;
			manager.baseBlock.transform.localPosition = new Vector3(0, 30, 0);
			manager.baseBlock.transform.localScale = new Vector3(100, 60, 1);

			// RembardeCreator gets a railing sprite as its model, with a count of 10 and a spacing
			// of 200 on y.
			RembardeCreator railings = obj("Railings", root).AddComponent<RembardeCreator>();
			railings.baseRembarde = sprite("Railing", railings.gameObject, "railing").gameObject;
			railings.decalOnY = 200f;
			railings.number = 10;
		}
		// Each manager is given its opponent only after both exist, because each needs the other.
		managers[0].opponentManager = managers[1];
		managers[1].opponentManager = managers[0];
	}
}
