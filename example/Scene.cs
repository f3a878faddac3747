// The start's scene: builds in code the objects that the engine would load from the game's scene
// and prefabs, sets their serialized fields as the scene does (blank placeholder textures and
// silent clips stand in for the missing art and sound), then loads them into the engine stand-in.
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public static class Scene
{
	/// <summary>The colour a menu or page button rests at, as its action puts it back to.</summary>
	private static readonly Color Resting = new Color32(0xCC, 0xCC, 0xCC, 0xFF);

	/// <summary>
	/// Build makes each root and wires the serialized fields between objects, then calls
	/// Engine.Load last. Engine.Load then gives the active roots their Awake and OnEnable and marks
	/// every object in their trees as in the scene.
	/// </summary>
	public static void Build()
	{
		// Every enemy part is put on layer 8 by the lambda further down, so this keeps enemy parts
		// from colliding with one another.
		Physics2D.IgnoreLayerCollision(8, 8);

		var theCamera = Obj("Main Camera", null, 0f, 0f, typeof(Camera));
		// This is the only Camera built here, so it is the one Commands.Point takes as the first
		// Camera found to turn world positions into mouse positions.
		theCamera.transform.localPosition = new Vector3(0f, 0f, -10f);

		var theProviders = Obj("SpriteProviders", null, 0f, 0f);
		// The names given to Blank are what the show command prints as the texture of any sprite
		// made on that texture.
		Add<GameSpriteProvider>(theProviders, "itsBaseTexture", Blank("GameSprites", 256, 256));
		Add<MenuSpriteProvider>(theProviders, "itsBaseTexture", Blank("MenuSprites", 512, 512));
		Add<ResultSpriteProvider>(theProviders, "itsAlphaTexture", Blank("ResultMask", 256, 256));
		Add<HelpSpriteProvider>(theProviders, "itsAlphaTexture", Blank("HelpMask", 700, 2048));
		Add<StorySpriteProvider>(theProviders, "itsAlphaTexture", Blank("StoryMask", 1000, 448));

		var theAudio = Obj("Audio", null, 0f, 0f, typeof(AudioSource));
		var thePlayer = theAudio.AddComponent<AudioClipPlayer>();
		// Each of the six names fills a matching pair of fields, its<Name>Clip and
		// its<Name>Volume, such as itsReadyClip and itsReadyVolume.
		foreach (var theName in new[] { "Opening", "Ready", "GameEnd", "GameClear", "Record", "Help" }) {
			Set(thePlayer, "its" + theName + "Clip", Clip(theName, 1f));
			Set(thePlayer, "its" + theName + "Volume", 1f);
		}

		var theTitle = Obj("Title", null, 0f, 0.5f);
		Add<GameTitleAction>(theTitle, "itsAlphaTexture", Blank("TitleMask", 256, 256));
		for (var i = 0; i < 4; i++) {
			// The four planes sit on the corners of the title: i = 0 gives (-0.43, 0.43), 1 gives
			// (0.43, 0.43), 2 gives (-0.43, -0.43) and 3 gives (0.43, -0.43).
			Obj("TitlePlane" + i, theTitle, i % 2 == 0 ? -0.43f : 0.43f, i < 2 ? 0.43f : -0.43f, typeof(SpriteRenderer));
		}

		var theStory = Obj("Story", null, 0f, 0.4f, typeof(GameStoryAction));
		// The renderer starts disabled, so show lists nothing for Story until the renderer is
		// enabled.
		theStory.AddComponent<SpriteRenderer>().enabled = false;

		var theBackdrop = Obj("Backdrop", null, 0f, 0f);
		var theBackdropRenderer = theBackdrop.AddComponent<SpriteRenderer>();
		// The sprite covers the whole 256 by 1024 texture, with its pivot at the centre.
		theBackdropRenderer.sprite = Sprite.Create(Blank("Backdrop", 256, 1024), new Rect(0f, 0f, 256f, 1024f), new Vector2(0.5f, 0.5f));
		Add<BackdropMotor>(theBackdrop, "itsIntervalTime", 120f);

		var theMeteor = Obj("Meteor", null, 0f, 0f);
		var theMeteorMain = theMeteor.AddComponent<ParticleSystem>().main;
		// The meteor system plays once for 10 seconds and does not loop.
		theMeteorMain.loop = false;
		theMeteorMain.duration = 10f;
		var theMeteorGenerator = theMeteor.AddComponent<MeteorGenerator>();

		var theCannonBase = Obj("CannonBase", null, 0f, -2.5f);
		// The cannon's local y of -0.65 under a base at -2.5 puts it at world y -3.15.
		var theCannon = Obj("Cannon", theCannonBase, 0f, -0.65f, typeof(SpriteRenderer));
		theCannon.tag = "Player";
		Loop(theCannon, "Beam");
		theCannon.AddComponent<BoxCollider2D>().size = new Vector2(0.3f, 0.3f);
		var theCannonController = theCannon.AddComponent<CannonController>();
		for (var i = 1; i <= 3; i++) {
			// The x offset 0.06 * (i - 2) spreads the three emitters at -0.06, 0 and 0.06 across
			// the cannon's muzzle.
			var theEmitter = Obj("CannonEmitter" + i, theCannon, 0.06f * (i - 2), 0.2f).AddComponent<ParticleSystem>();
			var theMain = theEmitter.main;
			theMain.startSpeed = 5f;
			theMain.startLifetimeMultiplier = 1.25f;
			var theEmission = theEmitter.emission;
			theEmission.rateOverTimeMultiplier = 20f;
			var theCollision = theEmitter.collision;
			theCollision.enabled = true;
		}

		var theInvasionLine = Obj("InvasionLine", null, 0f, -3.1f);
		// The invasion line is a thin trigger 12 units wide on layer 10, lying at y -3.1.
		theInvasionLine.layer = 10;
		var theLine = theInvasionLine.AddComponent<BoxCollider2D>();
		theLine.isTrigger = true;
		theLine.size = new Vector2(12f, 0.1f);

		// The ScoreManager's object also carries the UserDataManager, which keeps its file under
		// the data folder given to Commands.Start.
		var theScoreManager = Obj("ScoreManager", null, 0f, 0f, typeof(UserDataManager)).AddComponent<ScoreManager>();
		var theEnemyMother = Obj("EnemyMother", null, 0f, 0f).AddComponent<EnemyMother>();
		// The effect objects have no parent and are not among the roots given to Engine.Load, so
		// they stay out of the scene and serve only as field values.
		var theButtonEffect = Effect("ButtonEffect");

		var theMenu = Obj("Menu", null, 0f, 0f, typeof(GameMenuSetup));
		var theQuitButton = MenuButton("QuitButton", theMenu, -1.5f, 0.2f, theButtonEffect);
		var theStartButton = MenuButton("StartButton", theMenu, 0f, 0.5f, theButtonEffect);
		var theHelpButton = MenuButton("HelpButton", theMenu, 1.5f, 0.2f, theButtonEffect);
		var theMenuGuide = Obj("MenuGuide", theMenu, 0f, -0.4f);
		// The guide starts inactive. Its three children sit at x -1.5, 0 and 1.5, the same x
		// values as the quit, start and help buttons.
		theMenuGuide.SetActive(false);
		for (var i = 0; i < 3; i++) {
			Obj("MenuGuide" + i, theMenuGuide, 1.5f * (i - 1), 0f, typeof(SpriteRenderer));
		}

		var theHelp = Obj("Help", null, 0f, 0f, typeof(HelpSetup));
		theHelp.SetActive(false);
		var theHelpPanel = Obj("HelpPanel", Obj("HelpCanvas", theHelp, 0f, 0f, typeof(RectTransform)), 0f, 0.4f, typeof(RectTransform), typeof(Image));
		var thePageButton = new TargetSelectorAction[4];
		for (var i = 0; i < 4; i++) {
			// Page buttons are spread by -2.1 + 1.4 * i, which gives x = -2.1, -0.7, 0.7 and 2.1.
			var theButton = Obj("PageButton" + i, theHelp, -2.1f + 1.4f * i, -1.8f, typeof(SpriteRenderer));
			theButton.GetComponent<SpriteRenderer>().color = Resting;
			theButton.SetActive(false);
			// A target type of 1 matches the cursor texture with index 1, the one
			// MouseCursorManager uses over a clickable target.
			Add<MouseClickReceiver>(theButton, "isEnterMessageEnable", true, "itsTargetType", 1);
			theButton.AddComponent<BoxCollider2D>().size = new Vector2(0.62f, 0.3f);
			thePageButton[i] = Add<TargetSelectorAction>(theButton, "itsIndex", i);
			Obj("PageLabel", theButton, 0f, 0f, typeof(SpriteRenderer));
		}
		Add<HelpManager>(theHelp, "itsPageButton", thePageButton,
			"itsContentImage", Obj("HelpContent", theHelpPanel, 0f, 0f, typeof(RectTransform), typeof(Image)).GetComponent<Image>(),
			"itsCloseButton", MenuButton("CloseButton", theHelp, 3.2f, -1.8f, theButtonEffect));

		var theCanvas = Obj("Canvas", null, 0f, 0f, typeof(RectTransform), typeof(UiSetup));
		var theGameDisplay = Ui("GameDisplay", theCanvas, 0f, 0f);
		var theBeamDisplay = Ui("BeamDisplay", theGameDisplay, -4.3f, -2.7f);
		theBeamDisplay.SetActive(false);
		Ui("BeamLabel", theBeamDisplay, -0.5f, 0f, typeof(Image));
		Set(theCannonController, "itsBeamDisplay", theBeamDisplay);
		// The beam count gets 3 digit places. Further down, the score gets 6 places and the
		// invasion and crash counts get 3 each.
		Set(theCannonController, "itsBeamNumber", Number("BeamNumber", theBeamDisplay, 0.5f, 0f, 3));
		var theScoreGroup = Ui("ScoreGroup", theGameDisplay, 0f, 2.7f);
		theScoreGroup.SetActive(false);
		var theCounts = new NumberDisplay[3];
		var theCountNames = new[] { "Score", "Invasion", "Crash" };
		for (var i = 0; i < 3; i++) {
			// The score, invasion and crash displays sit at x = -3, 0 and 3.
			var theDisplay = Ui(theCountNames[i] + "Display", theScoreGroup, -3f + 3f * i, 0f);
			Ui(theCountNames[i] + "Label1", theDisplay, -0.6f, 0f, typeof(Image));
			Ui(theCountNames[i] + "Label2", theDisplay, -0.3f, 0f, typeof(Image));
			theCounts[i] = Number(theCountNames[i] + "Number", theDisplay, 0.8f, 0f, i == 0 ? 6 : 3);
		}

		var theResultDisplay = Ui("ResultDisplay", theCanvas, 0f, 0.4f, typeof(ResultAction));
		theResultDisplay.SetActive(false);
		Ui("ResultLabel", theResultDisplay, 0f, 0.8f, typeof(Image));
		Ui("ClearLabel", theResultDisplay, 0f, -0.8f, typeof(Image));
		Number("ResultNumber", theResultDisplay, 0.8f, 0f, 6);
		foreach (var theName in new[] { "ClearFireL1", "ClearFireL2", "ClearFireR1", "ClearFireR2" }) {
			// Index 9 of each name is the L or R after ClearFire. For example, ClearFireL1 has 'L'
			// there, so it goes to x = -2.
			var theMain = Ui(theName, theResultDisplay, theName[9] == 'L' ? -2f : 2f, -1f).AddComponent<ParticleSystem>().main;
			theMain.loop = false;
			theMain.duration = 1.5f;
		}

		var theSettingPanel = Ui("SettingPanel", theCanvas, -7.7f, 0.4f, typeof(Image));
		// The left panel starts at x -7.7 with standby direction 300. The score panel below
		// mirrors it, at 7.7 with -300.
		var thePanelL = Add<UiPanelMotor>(theSettingPanel, "itsStandbyDirection", 300);
		Ui("TitleLabel", theSettingPanel, 0f, 1.6f, typeof(Image));
		Ui("VersionText", theSettingPanel, 0f, -1.7f, typeof(Text));
		// The third argument of Dial is the dial's y on the panel and the last is its maximum: 255
		// for stars, 204 for enemies and 100 for volume.
		var theStar = Dial("StarSetting", theSettingPanel, 1.0f, 255);
		Add<BackdropAlphaSetting>(theStar, "itsRenderer", theBackdropRenderer, "itsUiDial", theStar.GetComponent<UiDialControll>(),
			"itsMeteor", theMeteorGenerator, "itsValueDisplay", theStar.transform.Find("ValueText").GetComponent<Text>());
		var theEnemy = Dial("EnemySetting", theSettingPanel, 0.2f, 204);
		Ui("EnemyAlphaSample", theEnemy, 0f, 0f, typeof(SpriteRenderer)).GetComponent<SpriteRenderer>().enabled = false;
		Add<EnemyAlphaSetting>(theEnemy, "itsEnemyMother", theEnemyMother, "itsUiDial", theEnemy.GetComponent<UiDialControll>(),
			"itsValueDisplay", theEnemy.transform.Find("ValueText").GetComponent<Text>());
		var theVolume = Dial("VolumeSetting", theSettingPanel, -0.6f, 100);
		Add<AudioVolumeManager>(theVolume, "itsPrefsKey", "UserPrefs_Volume", "itsDefaultPosition", 800);
		Add<AudioVolumeSettingDl>(theVolume, "itsUiDial", theVolume.GetComponent<UiDialControll>(),
			"itsAudioVolumeDisplay", theVolume.transform.Find("ValueText").GetComponent<Text>());
		Loop(theVolume, "DialLoop");
		var theSwitch = Ui("SubPanelSwitch", theSettingPanel, 0f, -1.3f, typeof(Image));
		Add<MouseClickReceiver>(theSwitch, "itsTargetType", 1);
		theSwitch.AddComponent<BoxCollider2D>().size = new Vector2(0.16f, 0.12f);
		var theSubPanel = Ui("SubPanel", theSettingPanel, 1.4f, 0f, typeof(Image));
		theSubPanel.SetActive(false);
		theSwitch.AddComponent<SubPanelAction>().itsSubPanel = theSubPanel;
		for (var i = 0; i < 7; i++) {
			// The seven toggles run from y 1.2 down to -1.2 in steps of 0.4. Each holds the
			// Background and Background/Checkmark children that UiSpriteUtil.SetupToggleT looks up
			// by path.
			var theBackground = Ui("Background", Ui("WindowSizeToggle" + i, theSubPanel, 0f, 1.2f - 0.4f * i), 0f, 0f, typeof(Image));
			Ui("Checkmark", theBackground, 0f, 0f, typeof(Image));
		}

		var theScorePanel = Ui("ScorePanel", theCanvas, 7.7f, 0.4f, typeof(Image));
		var thePanelR = Add<UiPanelMotor>(theScorePanel, "itsStandbyDirection", -300);
		Ui("ScoreLabel", theScorePanel, 0f, 1.6f, typeof(Image));
		var theRecords = new NumberDisplay[7];
		for (var i = 0; i < 7; i++) {
			// The record rows run from y 1.1 down to -1.3, each with six digit places.
			theRecords[i] = Number("RecordNumber" + i, theScorePanel, 0f, 1.1f - 0.4f * i, 6);
		}

		// The ScoreManager is wired only here, after every display it refers to has been built.
		SetFields(theScoreManager, "itsScoreGroup", theScoreGroup, "itsScoreNumber", theCounts[0], "itsInvasionNumber", theCounts[1],
			"itsCrashNumber", theCounts[2], "itsRecordNumber", theRecords,
			"itsResultAction", theResultDisplay.GetComponent<ResultAction>(), "itsMeteorGenerator", theMeteorGenerator);

		var theExplosion = Effect("Explosion");
		var theCrash = Effect("Crash");
		var theInvasion = Effect("Invasion");
		var theVanish = Effect("Vanish");
		// Every enemy part goes on layer 8 and gets a DamageDetector, an EnemyController holding
		// its level, stamina and four effect objects, and a trigger circle of radius 0.08.
		Func<GameObject, int, int, GameObject> theEnemyPart = (theObject, theLevel, theStamina) => {
			theObject.layer = 8;
			theObject.AddComponent<DamageDetector>();
			SetFields(theObject.AddComponent<EnemyController>(), "itsLevel", theLevel, "itsMaxStamina", theStamina,
				"itsExplosionEffect", theExplosion, "itsCrashEffect", theCrash, "itsInvasionEffect", theInvasion, "itsDestroyEffect", theVanish);
			var theCollider = theObject.AddComponent<CircleCollider2D>();
			theCollider.isTrigger = true;
			theCollider.radius = 0.08f;
			return theObject;
		};
		var theEnemyAi = new[] { typeof(EnemyAi0), typeof(EnemyAi1), typeof(EnemyAi2), typeof(EnemyAi3) };
		var theEnemyPrefab = new GameObject[5];
		for (var i = 0; i < 4; i++) {
			// The four plain enemies get levels 1 to 4 and stamina 4 + 4i, which gives 4, 8, 12
			// and 16.
			theEnemyPrefab[i] = theEnemyPart(new GameObject("Enemy" + i, typeof(SpriteRenderer), typeof(EnemySpriteSetup), typeof(EnemyMotorM), theEnemyAi[i]), i + 1, 4 + 4 * i);
		}
		// The boss has level 5, stamina 150 and a collider radius doubled to 0.16. Its trunk,
		// tentacles and star part are child objects, so they belong to its tree.
		var theBoss = theEnemyPart(new GameObject("Enemy4", typeof(SpriteRenderer), typeof(BossSpriteSetup), typeof(EnemyMotorM), typeof(EnemyAi4a)), 5, 150);
		Set(theBoss.GetComponent<EnemyController>(), "itsExplodedMsgFlag", true);
		theBoss.GetComponent<CircleCollider2D>().radius = 0.16f;
		var theTrunk = theEnemyPart(Obj("Enemy4b", theBoss, 0f, -0.1f, typeof(SpriteRenderer), typeof(EnemyMotorS), typeof(EnemyAi4b)), 1, 5);
		Set(theTrunk.GetComponent<EnemyMotorS>(), "itsSpinSpeed", 90f);
		var theSwinger = Obj("Enemy4bs", theTrunk, 0f, 0f, typeof(TentacleSwinger));
		for (var i = 1; i <= 5; i++) {
			// The offset 0.15 * (i - 3) spreads the five tentacles at x -0.3, -0.15, 0, 0.15 and
			// 0.3 under the swinger.
			var theTentacle = theEnemyPart(Obj("Enemy4c" + i, theSwinger, 0.15f * (i - 3), -0.05f, typeof(SpriteRenderer), typeof(EnemyMotorS), typeof(EnemyAi4c)), 1, 3);
			Set(theTentacle.GetComponent<EnemyMotorS>(), "itsSpinSpeed", 180f);
		}
		var theStarPart = theEnemyPart(Obj("Enemy4d", theBoss, 0f, 0.05f, typeof(SpriteRenderer), typeof(EnemyMotorX), typeof(EnemyAi4d), typeof(ParticleSystem)), 3, 5);
		// The star part starts hidden and with its collider disabled, so it can be neither seen
		// nor hit.
		theStarPart.GetComponent<SpriteRenderer>().enabled = false;
		theStarPart.GetComponent<CircleCollider2D>().enabled = false;
		Set(theStarPart.GetComponent<EnemyMotorX>(), "itsSpinSpeed", 120f);
		// The boss fills the last slot of the enemy prefab array. Like the effects, none of the
		// prefabs is passed to Engine.Load.
		theEnemyPrefab[4] = theBoss;
		SetFields(theEnemyMother, "itsEnemyPrefab", theEnemyPrefab, "itsScoreManager", theScoreManager);

		var theByeScreen = new GameObject("ByeScreen", typeof(SpriteRenderer));
		// The bye screen is likewise built outside the scene and handed over only as a prefab
		// field.
		Add<ByeScreenAction>(theByeScreen, "itsAlphaTexture", Blank("ByeMask", 512, 256));

		var theGameMaster = Obj("GameMaster", null, 0f, 0f);
		Add<GameMasterController>(theGameMaster, "itsEnemyMother", theEnemyMother, "itsCannon", theCannonController,
			"itsStartButton", theStartButton, "itsHelpButton", theHelpButton, "itsQuitButton", theQuitButton,
			"itsMenuGuide", theMenuGuide, "itsPanelL", thePanelL, "itsPanelR", thePanelR,
			"itsGameStory", theStory.GetComponent<GameStoryAction>(), "itsGameTitle", theTitle,
			"itsByeScreenPrefab", theByeScreen, "itsHelp", theHelp);
		Add<MouseClickDispatcher>(theGameMaster, "itsCamera2D", new[] { theCamera.GetComponent<Camera>() },
			"itsCamera3D", new Camera[0], "isHoldMessageEnable", true);
		// The plain cursor texture is at index 0 and the target cursor at index 1, the order that
		// MouseCursorManager.SetCursor indexes by target type.
		Add<MouseCursorManager>(theGameMaster, "itsCursorTexture", new[] { Blank("CursorPlain", 32, 32), Blank("CursorTarget", 32, 32) });

		// These roots are all that enter the scene. Engine.Load walks each root's tree, so
		// children such as the inactive menu buttons come along with their roots.
		Engine.Load(theCamera, theGameMaster, theProviders, theAudio, theTitle, theStory, theBackdrop, theMeteor,
			theCannonBase, theInvasionLine, theEnemyMother.gameObject, theScoreManager.gameObject, theMenu, theHelp, theCanvas);
	}

	/// <summary>
	/// With worldPositionStays false, the given x and y stay as the local position under the
	/// parent, and z is always 0.
	/// </summary>
	private static GameObject Obj(string theName, GameObject theParent, float x, float y, params Type[] theTypes)
	{
		var theObject = new GameObject(theName, theTypes);
		theObject.transform.SetParent(theParent ? theParent.transform : null, false);
		theObject.transform.localPosition = new Vector3(x, y, 0f);
		return theObject;
	}

	/// <summary>
	/// Ui is Obj with RectTransform added after any other types asked for.
	/// </summary>
	private static GameObject Ui(string theName, GameObject theParent, float x, float y, params Type[] theTypes) =>
		Obj(theName, theParent, x, y, theTypes.Append(typeof(RectTransform)).ToArray());

	/// <summary>
	/// Sets serialized fields, in pairs of name and value, as the engine does when it loads a scene.
	/// </summary>
	private static T SetFields<T>(T theTarget, params object[] theFields) where T : Component
	{
		// Entries at even indices are field names and the entry after each one is its value.
		for (var i = 0; i < theFields.Length; i += 2) {
			Set(theTarget, (string)theFields[i], theFields[i + 1]);
		}
		return theTarget;
	}

	private static void Set(Component theTarget, string theField, object theValue)
	{
		FieldInfo theInfo;
		// The loop has an empty body: it climbs to base classes until one declares the field, so
		// private fields of a base class can be set too.
		for (var theType = theTarget.GetType(); (theInfo = theType.GetField(theField, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)) == null; theType = theType.BaseType) {
		}
		theInfo.SetValue(theTarget, theValue);
	}

	private static T Add<T>(GameObject theObject, params object[] theFields) where T : Component =>
		SetFields(theObject.AddComponent<T>(), theFields);

	private static Texture2D Blank(string theName, int theWidth, int theHeight) =>
		new Texture2D(theWidth, theHeight) { name = theName };

	/// <summary>
	/// A clip has 44100 mono samples per second, so the 0.5-second effect clip holds 22050 samples.
	/// </summary>
	private static AudioClip Clip(string theName, float theSeconds) =>
		AudioClip.Create(theName, (int)(theSeconds * 44100), 1, 44100, false);

	private static GameObject Effect(string theName)
	{
		// An effect is an object with an EffectCleaner and an AudioSource holding a half-second
		// silent clip named after the effect.
		var theEffect = new GameObject(theName, typeof(EffectCleaner));
		theEffect.AddComponent<AudioSource>().clip = Clip(theName, 0.5f);
		return theEffect;
	}

	private static void Loop(GameObject theObject, string theClip)
	{
		var theSource = theObject.AddComponent<AudioSource>();
		theSource.clip = Clip(theClip, 1f);
		theSource.loop = true;
		// The looping source does not play on wake; the LoopAudio component added next sits
		// alongside it.
		theSource.playOnAwake = false;
		theObject.AddComponent<LoopAudio>();
	}

	private static TargetButtonAction MenuButton(string theName, GameObject theParent, float x, float y, GameObject theEffect)
	{
		var theButton = Obj(theName, theParent, x, y, typeof(SpriteRenderer));
		// Menu buttons start inactive at the Resting colour, with enter messages on and a
		// clickable circle of radius 0.3.
		theButton.GetComponent<SpriteRenderer>().color = Resting;
		theButton.SetActive(false);
		Add<MouseClickReceiver>(theButton, "isEnterMessageEnable", true, "itsTargetType", 1);
		theButton.AddComponent<CircleCollider2D>().radius = 0.3f;
		Obj("MenuIcon", theButton, 0f, 0f, typeof(SpriteRenderer));
		return Add<TargetButtonAction>(theButton, "itsButtonEffect", theEffect);
	}

	private static NumberDisplay Number(string theName, GameObject theParent, float x, float y, int thePlaces)
	{
		var theNumber = Ui(theName, theParent, x, y);
		var thePlace = new Image[thePlaces];
		for (var i = 0; i < thePlaces; i++) {
			// Digit i sits 0.15 * i to the left, so place 0, the lowest, is rightmost. With 6
			// places the x values run 0, -0.15, and so on down to -0.75. All digits start disabled
			// until NumberDisplay shows a value.
			thePlace[i] = Ui("Digit" + i, theNumber, -0.15f * i, 0f, typeof(Image)).GetComponent<Image>();
			thePlace[i].enabled = false;
		}
		return Add<NumberDisplay>(theNumber, "itsPlace", thePlace);
	}

	private static GameObject Dial(string theName, GameObject thePanel, float y, int theMax)
	{
		// The child names ValuePointer, UpButton and DownButton must match what
		// UiDialControll.Awake looks up. Hold messages on the two buttons drive HoldTurn, and
		// callers find ValueText by name.
		var theDial = Ui(theName, thePanel, 0f, y, typeof(Image));
		Add<UiDialControll>(theDial, "itsMaxValue", theMax);
		Ui("ValuePointer", theDial, 0f, 0f, typeof(Image));
		foreach (var (theButtonName, x) in new[] { ("UpButton", 0.33f), ("DownButton", -0.33f) }) {
			var theButton = Ui(theButtonName, theDial, x, 0f, typeof(Image));
			Add<MouseClickReceiver>(theButton, "isHoldMessageEnable", true, "itsTargetType", 1);
			theButton.AddComponent<BoxCollider2D>().size = new Vector2(0.14f, 0.5f);
		}
		Ui("TypeIcon", theDial, -0.15f, 0.3f, typeof(Image));
		Ui("ValueText", theDial, 0.15f, 0.3f, typeof(Text));
		return theDial;
	}
}
