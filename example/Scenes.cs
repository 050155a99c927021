// The game's scenes and prefabs as the host builds them: only the objects that the scripts look up
// or are wired to, with the fields the scripts need. Materials, sprites and textures are blank
// placeholders named after what they show.
using System;
using System.Linq;
using MadLevelManager;
using UnityEngine;
using UnityEngine.UI;

public static class Scenes
{
	/// <summary>
	/// These prefab roots are built once by RegisterPrefabs. Game later hands the six effects to
	/// GameGUI.
	/// </summary>
	static GameObject soundEffect, bambooEffect, dragonEffect, characterEffect, circleEffect, sleepEffect, refreshEffect;

	static GameObject Obj(string name, float x = 0, float y = 0, float z = 0, Transform parent = null, bool active = true)
	{
		// The parent is set with worldPositionStays false before the position. The x, y and z are
		// therefore local to the parent, and the object is switched active or inactive only at the
		// end.
		GameObject go = new GameObject(name);
		if (parent != null) go.transform.SetParent(parent, false);
		go.transform.localPosition = new Vector3(x, y, z);
		go.SetActive(active);
		return go;
	}

	static T Add<T>(GameObject go, Action<T> set = null) where T : Component
	{
		T c = go.AddComponent<T>();
		// The optional setter runs right after AddComponent, before the component is returned.
		// Callers use it to fill fields and to add companion components.
		set?.Invoke(c);
		return c;
	}

	static Material Mat(string name) { return new Material { name = name }; }
	/// <summary>
	/// The three materials come in the order normal, hover, pressed, each named after the button,
	/// as in "play_normal".
	/// </summary>
	static Material[] Mats(string name) { return new[] { Mat(name + "_normal"), Mat(name + "_hover"), Mat(name + "_pressed") }; }
	static Texture2D Tex(string name) { return new Texture2D(1, 1) { name = name }; }
	/// <summary>
	/// The sprite covers the whole 1x1 texture, with its pivot in the centre.
	/// </summary>
	static Sprite Spr(string name) { return Sprite.Create(Tex(name), new Rect(0, 0, 1, 1), new Vector2(0.5f, 0.5f)); }

	/// <summary>An object seen by the camera and clicked through its collider.</summary>
	static GameObject Clickable(string name, float x, float y, Material material = null, bool mesh = false, Transform parent = null)
	{
		GameObject go = Obj(name, x, y, 0, parent);
		// Without a given material, a new one is named after the object. mesh picks a MeshCollider
		// instead of a BoxCollider.
		Add<MeshRenderer>(go, r => r.material = material ?? Mat(name));
		if (mesh) Add<MeshCollider>(go); else Add<BoxCollider>(go);
		return go;
	}

	static Camera Cam(string name, float x = 0, float y = 0, float z = -10, Transform parent = null, bool ortho = true)
	{
		// By default the camera sits at z -10 and is orthographic. The 3D game's camera passes
		// ortho false.
		return Add<Camera>(Obj(name, x, y, z, parent), c => c.orthographic = ortho);
	}

	static SpriteRenderer SpriteObj(string name, float x, float y, Transform parent, bool collider = false, ButtonsCollider.idOption? option = null)
	{
		// A z of -1 puts the sprite one unit nearer the cameras at z -10 than objects at 0.
		GameObject go = Obj(name, x, y, -1, parent);
		SpriteRenderer sr = Add<SpriteRenderer>(go, s => s.sprite = Spr(name));
		if (collider) Add<BoxCollider>(go);
		// A ButtonsCollider is added only when an option is given, so the popup's Yes and No
		// buttons can be told apart.
		if (option.HasValue) Add<ButtonsCollider>(go, b => b.option = option.Value);
		return sr;
	}

	static TextMesh Label(string name, float x, float y, Transform parent, string token)
	{
		GameObject go = Obj(name, x, y, -1, parent);
		Add<MeshRenderer>(go);
		TextMesh tm = Add<TextMesh>(go);
		// SetExitText gets the TextMesh and the token that names its text.
		Add<SetExitText>(go, s => { s.textMesh = tm; s.token = token; });
		return tm;
	}

	static Button UIButton(string name, Transform parent, Component target, string method, float x = 0, float y = 0)
	{
		// A RectTransform makes the button a UI element. Its listener is stored under the method
		// name, and a null target leaves the button without one.
		GameObject go = new GameObject(name, typeof(RectTransform));
		go.transform.SetParent(parent, false);
		go.transform.localPosition = new Vector3(x, y, 0);
		Add<Image>(go, i => i.sprite = Spr(name));
		Button b = Add<Button>(go);
		if (target != null) b.onClick.AddPersistentListener(target, method);
		return b;
	}

	static GameObject Panel(string name, Transform parent, bool active = true)
	{
		// A panel has no components of its own. Created inactive, it stays hidden until a script
		// switches it on.
		GameObject go = new GameObject(name, typeof(RectTransform));
		go.transform.SetParent(parent, false);
		go.SetActive(active);
		return go;
	}

	static T UI<T>(string name, Transform parent, Action<T> set = null) where T : Component
	{
		// Each UI element gets its own active child panel to carry the component.
		return Add(Panel(name, parent), set);
	}

	static Transform Canvas(string name = "Canvas")
	{
		// The canvas takes the screen size at build time. Because a screen= argument is applied in
		// Game.Start before the first LoadScene, it already counts here.
		GameObject go = new GameObject(name, typeof(RectTransform));
		((RectTransform)go.transform).sizeDelta = new Vector2(Screen.width, Screen.height);
		Add<Canvas>(go);
		return go.transform;
	}

	static GameObject Effect(string name, float life)
	{
		GameObject go = new GameObject(name);
		// An effect is registered under its own name with no parent. destroyThisTimed receives its
		// lifetime in seconds.
		Add<MeshRenderer>(go, r => r.material = Mat(name));
		Add<destroyThisTimed>(go, d => d.destroyTime = life);
		Host.RegisterPrefab(name, go);
		return go;
	}

	/// <summary>The prefabs: SoundEffect (loaded through Resources) and the effects that carry destroyThisTimed.</summary>
	public static void RegisterPrefabs()
	{
		Host.Build(() =>
		{
			soundEffect = new GameObject("SoundEffect");
			Add<AudioSource>(soundEffect);
			Add<SoundEffect>(soundEffect);
			Host.RegisterPrefab("SoundEffect", soundEffect);
			bambooEffect = Effect("BambooEffect", 1f);
			dragonEffect = Effect("DragonEffect", 1f);
			characterEffect = Effect("CharacterEffect", 1f);
			circleEffect = Effect("CircleEffect", 1f);
			sleepEffect = Effect("SleepEffect", 1f);
			// RefreshEffect lives 2 seconds; the other five live 1 second.
			refreshEffect = Effect("RefreshEffect", 2f);
		});
	}

	public static void Build(string scene)
	{
		// WorldsScene and LevelsScene share Grid, and the two game scenes share Game. An unknown
		// name only logs an error and builds nothing.
		switch (scene)
		{
			case "MainMenu": MainMenu(); break;
			case "WorldsScene": Grid(false); break;
			case "LevelsScene": Grid(true); break;
			case "GameScene": Game(false); break;
			case "GameScene3D": Game(true); break;
			case "Tutorial": Tutorial(); break;
			case "GDPRAdmobDemo": ConsentDemo(); break;
			default: Debug.LogError("No scene " + scene); break;
		}
	}

	static void MainMenu()
	{
		Camera cam = Cam("Main Camera");
		Add<StartMusicAndExtraSDKs>(Obj("GameStarter"));
		Add<StartGPG>(Obj("GooglePlayGames"));
		// The GUITexture is added inside the setter, after SetupScale is on the object.
		Add<SetupScale>(Obj("Background"), s => { Add<GUITexture>(s.gameObject); s.aspectRatioTypeInEditorMode = SetupScale.AspectRatioExtended.iPhones; });
		Add<FadeInEffect>(Clickable("Title", 0, 3.5f), f => { f.startTime = 0.5f; f.fadeTimeInterval = 0.02f; });
		Add<AutoRotate>(Obj("Lantern", -7, 3));
		Add<moveThis>(Obj("Cloud", 0, -4));
		Add<RandomizeColor>(Obj("Sparkle", 7, 3), r => Add<GUITexture>(r.gameObject));
		Add<flipTexture>(Clickable("Reflection", 0, -3.5f));
		// PlayHint starts inactive. HintTimer holds the reference it needs to switch it on.
		GameObject hint = Obj("PlayHint", 0, -1.2f, 0, null, false);
		Add<activateWithDelay>(Obj("HintTimer"), a => a.activateThis = hint);
		// The credits start on the first of their two textures.
		Add<CreditsManager>(Clickable("Credits", -6, -3), c => { c.arrayCredits = new Texture[] { Tex("credits1"), Tex("credits2") }; c.GetComponent<Renderer>().material.mainTexture = c.arrayCredits[0]; });

		GameObject play = Clickable("PlayButton", 0, 0);
		Add<PlayButton>(play, p => p.materials = Mats("play"));
		// AchievementButton moves itself to the right edge, at the screen height of a point 23.5 units below it.
		GameObject trophy = Clickable("AchievementButton", 7.5f, 25f);
		// The trophy object is shared: the sign-in button, the sign-out button and the exit popup
		// all hold it.
		Add<AchievementButton>(trophy, a => a.materials = Mats("trophy"));
		Material signedIn = Mat("gpg_signedin"), signedOut = Mat("gpg_signedout");
		// The sign-in button starts with the signed-out material; the signed-in one is kept for
		// later.
		GameObject signIn = Clickable("SignInButton", 7.5f, 0, signedOut);
		Add<AchievementButtonGoogle>(signIn, a => { a.buttonEnabled = signedIn; a.buttonDisabled = signedOut; a.trophyIcon = trophy; });
		Add<SetPositionObjectScreen>(signIn, s => s.valueX = 12);
		Add<SignOutGPG>(Clickable("SignOutButton", 7.5f, -1.5f), s => { s.materials = Mats("signout"); s.trophyIcon = trophy; });

		GameObject exit = Clickable("ExitButton", 7.5f, -3);
		// The exit button keeps its collider but has its renderer switched off.
		exit.GetComponent<MeshRenderer>().enabled = false;
		Transform popup = Obj("ExitPopup").transform;
		// PopupManager gets the three menu buttons and its own child sprites and text. The Yes and
		// No sprites have colliders tagged with their ButtonsCollider option.
		PopupManager pm = Add<PopupManager>(popup.gameObject, p =>
		{
			p.btnExit = exit; p.btnPlay = play; p.btnAchievemnents = trophy;
			p.background = SpriteObj("ExitBackground", 0, 0, popup);
			p.borderWindow = SpriteObj("ExitWindow", 0, 0, popup);
			p.btnYes = SpriteObj("ExitYes", -1.5f, -1, popup, true, ButtonsCollider.idOption.btnYes);
			p.btnNo = SpriteObj("ExitNo", 1.5f, -1, popup, true, ButtonsCollider.idOption.btnNo);
			p.textExit = Label("ExitText", 0, 1, popup, "exit_text");
		});
		// ExitButton is added after the popup so that it can be given the PopupManager.
		Add<ExitButton>(exit, e => { e.menuCamera = cam; e.materials = Mats("exit"); e.popupManager = pm; });

		Transform canvas = Canvas();
		GDPRController gdpr = Add<GDPRController>(Obj("GDPR"));
		// Each GDPR button's listener calls the named GDPRController method. The buttons sit near
		// the bottom of the canvas.
		gdpr.btnPrivacy = UIButton("PrivacyButton", canvas, gdpr, "ClickPrivacyLink", 0, -300);
		gdpr.btnConsent = UIButton("ConsentButton", canvas, gdpr, "ClickShowConsent", -60, -300);
	}

	/// <summary>WorldsScene (the worlds group, with the reset dialog) or LevelsScene (the chosen world's levels).</summary>
	static void Grid(bool levels)
	{
		Camera cam = Cam("Main Camera");
		// Both grid scenes draw a second camera, BackgroundCamera, with the painterly effect.
		Add<PainterlyImageEffect>(Cam("BackgroundCamera").gameObject);
		if (levels) Add<SetChapter>(Obj("Chapter"));

		// The level grid starts inactive; the world grid starts active.
		GameObject grid = Obj(levels ? "Levels" : "Worlds", 0, 0, 0, null, !levels);
		MadDragStopDraggable drag = Add<MadDragStopDraggable>(grid);
		GameObject icon = Clickable(levels ? "LevelIcon" : "WorldIcon", 0, 0, null, false, grid.transform);
		// The icon stays inactive as the template handed to MadLevelGridLayout. Its child Number
		// text is the level number.
		icon.SetActive(false);
		MadText number = Add<MadText>(Obj("Number", 0, 0, 0, icon.transform));
		Add<MadLevelIcon>(icon, i => i.levelNumber = number);
		// World icons also get a Name text below the number, and SetWorldText fills both.
		if (!levels) Add<SetWorldText>(icon, s => { s.madTextLevelNumer = number; s.madText = Add<MadText>(Obj("Name", 0, -0.6f, 0, icon.transform)); });
		MadLevelGridLayout layout = Add<MadLevelGridLayout>(grid, g => { g.iconTemplate = icon; g.configurationGroup = 0; });
		// In LevelsScene the layout's group is chosen by name through SetWorldGroupByName.
		if (levels) Add<SetWorldGroupByName>(grid, s => s.mlGridLayout = layout);
		Add<SelectWorldOnSubmit>(Obj("Submit"), s => { s.draggable = drag; s.gridLayout = layout; });

		// The same BackButton object returns to the worlds in LevelsScene and to the main menu in
		// WorldsScene.
		GameObject back = Clickable("BackButton", -7, 4);
		if (levels)
		{
			Add<ReturnToWorldsButton>(back, b => { b.menuCamera = cam; b.materials = Mats("back"); });
			// The level grid wakes on the first frame, after SetChapter's Start has chosen the world.
			Add<activateWithDelay>(Obj("ShowLevels"), a => { a.activateThis = grid; a.delay = 0; });
			// LevelsScene stops here and has no reset dialog.
			return;
		}
		Add<ReturnToMainMenuButton>(back, b => { b.menuCamera = cam; b.materials = Mats("back"); });
		Add<BackToMainMenu>(Clickable("MenuButton", -7, -4));

		// The reset dialog: ShowAlertButton opens it, PopupResetScore (with ResetScore) answers it;
		// ReturnToMainMenuButton leaves Escape to it while it shows.
		Transform dialog = Obj("ResetDialog").transform;
		// The dialog's sprites and text are built once and shared by ShowAlertButton and
		// PopupResetScore.
		SpriteRenderer bg = SpriteObj("ResetBackground", 0, 0, dialog), window = SpriteObj("ResetWindow", 0, 0, dialog);
		SpriteRenderer yes = SpriteObj("ResetYes", -1.5f, -1, dialog, true, ButtonsCollider.idOption.btnYes);
		SpriteRenderer no = SpriteObj("ResetNo", 1.5f, -1, dialog, true, ButtonsCollider.idOption.btnNo);
		TextMesh text = Label("ResetText", 0, 1, dialog, "reset_text");
		// The reset button uses a MeshCollider instead of a box.
		GameObject reset = Clickable("ResetButton", 7, 4, null, true);
		Add<ShowAlertButton>(reset, s =>
		{
			s.menuCamera = cam; s.materials = Mats("reset"); s.alertResetScore = dialog.gameObject;
			s.background = bg; s.borderWindow = window; s.btnYes = yes; s.btnNo = no; s.textDialog = text;
			s.madLevelObject = grid; s.backButton = back;
		});
		// ResetScore and PopupResetScore sit on the dialog object itself. Both know the grid and
		// the back button, and PopupResetScore also knows the reset button.
		Add<ResetScore>(dialog.gameObject);
		Add<PopupResetScore>(dialog.gameObject, p =>
		{
			p.background = bg; p.borderWindow = window; p.btnYes = yes; p.btnNo = no; p.textExit = text;
			p.madLevelObject = grid; p.backButton = back; p.resetButton = reset;
		});
	}

	/// <summary>GameScene (2D tiles) or GameScene3D (cubes), with the pause and result panels.</summary>
	static void Game(bool cubes)
	{
		Add<PainterlyImageEffect>(Cam("BackgroundCamera").gameObject);
		// The eight backgrounds are named background1 to background8, in that order in the array.
		Add<SetChapterBackground>(Clickable("Background", 0, 0, null), s => s.backgrounds = Enumerable.Range(1, 8).Select(i => (Texture)Tex("background" + i)).ToArray());
		// The background's collider is switched off, so raycasts pass through it to the tiles.
		Host.Find("Background").GetComponent<Collider>().enabled = false;
		Add<SetLevel>(Obj("Level"));
		Add<askForRating>(Obj("askForRatingsContainer"));

		Camera gameCamera;
		Transform pivot = null;
		JoystickCircle joystick = null;
		if (cubes)
		{
			// The cube scene hangs a perspective camera 12 units behind a pivot. Pinch and the
			// camera control turn or zoom through that pivot.
			pivot = Obj("Camera Pivot").transform;
			gameCamera = Cam("Main Camera", 0, 0, -12, pivot, false);
			joystick = Add<JoystickCircle>(Obj("Joystick"));
			Add<Pinch>(Obj("Pinch"), p => p.cameraPivot = pivot);
			Add<CameraFacingBillboard>(Obj("LevelSign", 0, 3, 0));
		}
		else
		{
			gameCamera = Cam("GameCamera");
			// The 2D scene adds an EffectCamera at x 100, away from the board.
			Cam("EffectCamera", 100, 0, -10);
		}
		// AchievementsManager sits on the game camera. There it receives CheckWorldsAchievements,
		// which PauseResetScript sends after a won level.
		Add<AchievementsManager>(gameCamera.gameObject);

		// These scene objects get a renderer and a material named after them. GameGUI's Awake
		// hides them.
		GameObject Scene(string name) { GameObject g = Obj(name); Add<MeshRenderer>(g, r => r.material = Mat(name)); return g; }
		GameGUI gui = Add<GameGUI>(Obj("GameGUI"), g =>
		{
			// The effect prefabs come from RegisterPrefabs, which Game.Start runs before any scene
			// is built.
			g.bambooEffect = bambooEffect; g.dragonEffect = dragonEffect; g.characterEffect = characterEffect;
			g.circleEffect = circleEffect; g.sleepEffect = sleepEffect; g.refreshEffect = refreshEffect;
			g.selectedEffect = Scene("SelectedEffect"); g.selectedEffect2 = Scene("HoverEffect");
			// The 2D scene sets only the selection and hover effects. The hide effects and
			// cameraControl stay null, which GameGUI's Hidden passes over.
			if (!cubes) return;
			g.bambooHideEffect1 = Scene("BambooHide1"); g.bambooHideEffect2 = Scene("BambooHide2");
			g.characterHideEffect1 = Scene("CharacterHide1"); g.characterHideEffect2 = Scene("CharacterHide2");
			g.circleHideEffect1 = Scene("CircleHide1"); g.circleHideEffect2 = Scene("CircleHide2");
			g.dragonHideEffect1 = Scene("DragonHide1"); g.dragonHideEffect2 = Scene("DragonHide2");
			g.cameraControl = Add<CameraRelativeControlExt>(Obj("CameraControl"), c => { c.joystickSingle = joystick; c.cameraPivot = pivot; });
		});
		// The time text hangs under zzTimer, which the pause menu also holds. The score text has
		// no parent.
		GameObject timer = Obj("zzTimer");
		gui.timeText = Digits("TimeText", timer.transform, -600, 320);
		gui.scoreText = Digits("ScoreText", null, 500, 320);
		Add<PauseResetScript>(Obj("PauseReset"), p => p.AchievementButton = Spr("trophy"));

		Transform canvas = Canvas();
		CPauseMenu pause = Add<CPauseMenu>(Obj("PauseMenu"));
		// The button panel starts hidden, and its Animator lists a hiding state named
		// PauseMenu_Hide.
		GameObject panel = Panel("PanelButtons", canvas, false);
		Add<Animator>(panel, a => a.hidingStates.Add("PauseMenu_Hide"));
		pause.PanelButtons = panel;
		pause.zzTimer = timer;
		pause.PauseButton = UIButton("PauseButton", canvas, pause, "PauseButton_Press", -600, 320);
		pause.LevelListButton = UIButton("LevelListButton", panel.transform, pause, "LevelListButton_Press");
		// The replay button is wired but not kept in a CPauseMenu field.
		UIButton("ReplayButton", panel.transform, pause, "ReplayButton_Press");
		pause.timerButton = UIButton("TimerButton", panel.transform, pause, "HideTimerButton_Press");
		pause.MusicButton = UIButton("MusicButton", panel.transform, pause, "MusicButton_Press");
		pause.AudioButton = UIButton("AudioButton", panel.transform, pause, "AudioButton_Press");
		pause.LevelText = UI<Text>("LevelText", panel.transform);
		pause.LevelText2 = UI<Text>("LevelText2", panel.transform);
		pause.sprMusicOn = Spr("music_on"); pause.sprMusicOff = Spr("music_off");
		pause.sprAudioOn = Spr("audio_on"); pause.sprAudioOff = Spr("audio_off");
		pause.sprTimerOn = Spr("timer_on"); pause.sprTimerOff = Spr("timer_off");

		CResultManager result = Add<CResultManager>(Obj("ResultManager"));
		GameObject resultPanel = Panel("PanelResult", canvas, false);
		result.PanelResult = resultPanel;
		// The result manager shares the pause button rather than getting one of its own.
		result.ButtonPauseGame = pause.PauseButton;
		result.ButtonLevelList = UIButton("ResultLevelListButton", resultPanel.transform, result, "ButtonLevelList_Pressed");
		result.ButtonReload = UIButton("ResultReloadButton", resultPanel.transform, result, "ButtonReload_Pressed");
		result.ButtonNextLevel = UIButton("ResultNextLevelButton", resultPanel.transform, result, "ButtonNextLevel_Pressed");
		result.ButtonGoogleAchievements = UIButton("ResultAchievementsButton", resultPanel.transform, result, "ButtonAchievements_Pressed");
		result.ImageDragon = UI<Image>("ResultDragon", resultPanel.transform);
		// Each star Image gets an Animator on its own panel.
		result.ImageStar1 = UI<Image>("Star1", resultPanel.transform, i => Add<Animator>(i.gameObject));
		result.ImageStar2 = UI<Image>("Star2", resultPanel.transform, i => Add<Animator>(i.gameObject));
		result.ImageStar3 = UI<Image>("Star3", resultPanel.transform, i => Add<Animator>(i.gameObject));
		result.ImageLevelCompleteText = UI<Image>("LevelCompleteText", resultPanel.transform);

		if (cubes)
		{
			GameObject cursor = Panel("Cursor3D", canvas);
			Add<RawImage>(cursor);
			Add<CJoystickCursor3D>(cursor, c =>
			{
				c.CanvasJoystick = canvas.GetComponent<Canvas>(); c.gameCamera = gameCamera; c.cameraPivot = pivot;
				c.textureNormal = Tex("cursor"); c.texturePressed = Tex("cursor_pressed");
			});
			// The 3D cursor's position is set after its script is added, placing it at the centre
			// of the screen.
			cursor.transform.position = new Vector3(Screen.width / 2f, Screen.height / 2f, 0);
		}
		else
		{
			// The 2D cursor starts with the normal sprite, and CJoystickCursor holds both sprites
			// to switch between.
			GameObject cursor = Obj("Cursor", 0, 0, -1);
			Sprite normal = Spr("cursor");
			Add<SpriteRenderer>(cursor, r => r.sprite = normal);
			Add<CJoystickCursor>(cursor, c => { c.gameCamera = gameCamera; c.spriteNormal = normal; c.spritePressed = Spr("cursor_pressed"); });
		}
	}

	/// <summary>A SpriteText for digits, its sheet cut into 11 cells of 8x8 pixels with a blank margin each side.</summary>
	static SpriteText Digits(string name, Transform parent, float x, float y)
	{
		// The sheet is 88 = 11 x 8 pixels wide. Columns 1 to 5 of each cell are painted white, so
		// cell 2 covers x 17 to 21 and its columns 0, 6 and 7 stay unpainted.
		Texture2D sheet = new Texture2D(88, 8) { name = "digits" };
		for (int cell = 0; cell < 11; cell++)
			for (int px = 1; px < 6; px++)
				for (int py = 0; py < 8; py++) sheet.SetPixel(cell * 8 + px, py, Color.white);
		return Add<SpriteText>(Obj(name, 0, 0, 0, parent), s =>
		{
			// The 11 usable characters, the ten digits and ':', match the 11 columns of the single
			// row.
			s.sprite = sheet; s.usableLetters = "0123456789:"; s.spriteCols = 11; s.spriteRows = 1;
			s.position = new Vector2(x, y); s.fontSpacing = 1; s.spaceSpacing = 2;
		});
	}

	static void Tutorial()
	{
		Camera cam = Cam("Main Camera");
		// There are three pages, Page1 to Page3. Each has a TextMeshPro child, and its mobile and
		// desktop tokens are both "tutorial_i".
		GameObject[] pages = Enumerable.Range(1, 3).Select(i =>
		{
			GameObject page = Obj("Page" + i);
			TMPro.TextMeshPro tm = Add<TMPro.TextMeshPro>(Obj("PageText" + i, 0, 0, 0, page.transform));
			Add<SetTutorialText>(page, s => { s.tmPro = tm; s.mobileTextToken = "tutorial_" + i; s.desktopTextToken = "tutorial_" + i; });
			return page;
		}).ToArray();
		// The manager is created first so that the buttons can refer to it. The buttons are then
		// stored back on the manager.
		TutorialManager manager = Add<TutorialManager>(Obj("TutorialManager"), t => t.tutorialPages = pages);
		manager.nextButton = Add<NextButtonPage>(Clickable("NextButton", 7, -4), b => { b.tutorialManager = manager; b.materials = Mats("next"); });
		manager.previousButton = Add<PrevButtonPage>(Clickable("PrevButton", -7, -4), b => { b.tutorialManager = manager; b.materials = Mats("prev"); });
		// The tutorial's back button has no materials set.
		Add<ReturnToLevelsButton>(Clickable("BackButton", -7, 4), b => b.menuCamera = cam);
	}

	/// <summary>The consent plugin's demo screens: the first panel, the custom consent form with the ad providers list, and the custom consent demo page.</summary>
	static void ConsentDemo()
	{
		Cam("Main Camera");
		Transform canvas = Canvas();
		// GDPRAdmobDemoController holds the first panel and the three panels that start hidden.
		GDPRAdmobDemoController panels = Add<GDPRAdmobDemoController>(Obj("DemoPanels"));
		GameObject first = Panel("GDPRFirstPanel", canvas);
		GDPRAdmobDemo demo = Add<GDPRAdmobDemo>(first, d =>
		{
			d.gdprAdmobDemoController = panels;
			d.statusText = UI<Text>("StatusText", first.transform);
			d.isEUText = UI<Text>("IsEUText", first.transform);
			d.consentInputText = UI<InputField>("ConsentInput", first.transform);
			d.publisherIDInputText = UI<InputField>("PublisherIDInput", first.transform);
			d.privacyInputText = UI<InputField>("PrivacyURLInput", first.transform);
		});
		UIButton("SetConsentButton", first.transform, demo, "ClickSetConsentStatus");
		UIButton("CheckConsentButton", first.transform, demo, "ClickCheckConsentStatus");
		UIButton("CreateFormButton", first.transform, demo, "ClickCreateConsentForm");
		UIButton("NextDemoButton", first.transform, demo, "ClickNextDemo");

		GameObject custom = Panel("CustomConsentPanel", canvas, false);
		GameObject details = Panel("AdProviderDetailsPanel", canvas, false);
		GameObject askNo = Panel("AskNoRelevantPanel", canvas, false);
		panels.gdprFirstPanel = first; panels.customConsentPanel = custom;
		panels.adproviderDetailsPanel = details; panels.askNoRelevantPanel = askNo;

		// The row template starts inactive. PopulateAdProviderList clones it under ProviderList,
		// switches each clone on and fills it through its AdProviderController.
		GameObject row = Panel("AdProviderRow", details.transform, false);
		Text rowName = UI<Text>("ProviderName", row.transform);
		AdProviderController rowController = Add<AdProviderController>(row, r => r.providerName = rowName);
		Add<Image>(row);
		// The row's own Button calls ClickProvider on the row's controller.
		Add<Button>(row).onClick.AddPersistentListener(rowController, "ClickProvider");
		GameObject content = Panel("ProviderList", details.transform);
		AdProvidersDetailController list = Add<AdProvidersDetailController>(details, l => { l.rowTemplate = row; l.content = content.transform; });
		// Both back buttons call HidePrevPanel on the panel controller.
		UIButton("DetailsBackButton", details.transform, panels, "HidePrevPanel");
		UIButton("AskNoRelevantBackButton", askNo.transform, panels, "HidePrevPanel");

		ConsentFormPanelController form = Add<ConsentFormPanelController>(custom, f => { f.gdprAdmobDemoController = panels; f.adProvidersDetailController = list; });
		UIButton("PersonalAdsButton", custom.transform, form, "ClickPersonalAds");
		UIButton("NonPersonalAdsButton", custom.transform, form, "ClickNonPersonalAds");
		UIButton("NoAdsButton", custom.transform, form, "ClickNoAds");
		UIButton("LearnMoreButton", custom.transform, form, "ClickLearnMoreInfo");

		// Only the first demo page starts shown. DemoController.nextPage hides it and shows the
		// second.
		GameObject page1 = Panel("DemoPage1", canvas), page2 = Panel("DemoPage2", canvas, false);
		DemoController pages = Add<DemoController>(Obj("DemoPages"), d => d.pages = new[] { page1, page2 });
		ShowCustomConsentDemo customDemo = Add<ShowCustomConsentDemo>(Obj("CustomConsentDemo"), s => s.demoController = pages);
		UIButton("GetAdProvidersButton", page1.transform, customDemo, "ClickGetAdProviders");
	}
}
