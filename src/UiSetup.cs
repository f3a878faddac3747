/*
 * Fills the game, result and top-menu UI with sprites from GameSpriteProvider,
 * ResultSpriteProvider and MenuSpriteProvider, once, in Start, and then destroys this component.
 * Each element is found by its child name under this transform. The providers' tables must already
 * exist, which holds when their Awake runs before this Start. Every named child must exist,
 * because Find returns null and the chained GetComponent then throws, which stops the rest of the
 * setup.
 */
using UnityEngine;
using UnityEngine.UI;

public class UiSetup : MonoBehaviour
{
	void Start()
	{
		var myTransform = transform;

		// Game Screen
		var gameDisplayTransform =
			myTransform.Find( "GameDisplay" );
		// BeamDisplay sits directly under GameDisplay, while the score, invasion and crash rows
		// sit under ScoreGroup.
		var beamDisplayTransform =
			gameDisplayTransform.Find( "BeamDisplay" );
		var scoreGroupTransform =
			gameDisplayTransform.Find( "ScoreGroup" );
		var scoreDisplayTransform =
			scoreGroupTransform.Find( "ScoreDisplay" );
		var invasionDisplayTransform =
			scoreGroupTransform.Find( "InvasionDisplay" );
		var crashDisplayTransform =
			scoreGroupTransform.Find( "CrashDisplay" );

		// The game labels by index are 0 beam, 1 score, 2 invasion and 3 crash. Index 4 is reused
		// as the second label of the score, invasion and crash rows.
		var gameLabels = GameSpriteProvider.GetLabelTable();
		// All four game-screen NumberDisplays share this one twelve-entry digit array.
		var digits     = GameSpriteProvider.GetDigitTable();

		beamDisplayTransform.Find( "BeamLabel" ).
			GetComponent <Image>().sprite        = gameLabels[0];
		beamDisplayTransform.Find( "BeamNumber" ).
			GetComponent <NumberDisplay>().SetDigitSprites( digits );

		scoreDisplayTransform.Find( "ScoreLabel1" ).
			GetComponent <Image>().sprite        = gameLabels[1];
		scoreDisplayTransform.Find( "ScoreLabel2" ).
			GetComponent <Image>().sprite        = gameLabels[4];
		scoreDisplayTransform.Find( "ScoreNumber" ).
			GetComponent <NumberDisplay>().SetDigitSprites( digits );

		invasionDisplayTransform.Find( "InvasionLabel1" ).
			GetComponent <Image>().sprite        = gameLabels[2];
		invasionDisplayTransform.Find( "InvasionLabel2" ).
			GetComponent <Image>().sprite        = gameLabels[4];
		invasionDisplayTransform.Find( "InvasionNumber" ).
			GetComponent <NumberDisplay>().SetDigitSprites( digits );

		crashDisplayTransform.Find( "CrashLabel1" ).
			GetComponent <Image>().sprite        = gameLabels[3];
		crashDisplayTransform.Find( "CrashLabel2" ).
			GetComponent <Image>().sprite        = gameLabels[4];
		crashDisplayTransform.Find( "CrashNumber" ).
			GetComponent <NumberDisplay>().SetDigitSprites( digits );

		// Result Screen
		var resultDisplayTransform =
			myTransform.Find( "ResultDisplay" );

		// The result screen uses its own label and digit sprites, separate from the game-screen
		// tables.
		var resultLabel = ResultSpriteProvider.GetResultLabel();
		var clearLabel = ResultSpriteProvider.GetClearLabel();
		var resultDigitsTable = ResultSpriteProvider.GetDigitTable();

		resultDisplayTransform.Find( "ResultLabel" ).
			GetComponent <Image>().sprite        = resultLabel;
		resultDisplayTransform.Find( "ClearLabel" ).
			GetComponent <Image>().sprite        = clearLabel;
		resultDisplayTransform.Find( "ResultNumber" ).
			GetComponent <NumberDisplay>().SetDigitSprites( resultDigitsTable );

		// TopMenu Screen
		var settingTransform     = myTransform.Find( "SettingPanel" );
		var starSettingTransform = settingTransform.Find( "StarSetting" );
		var enemySettingTransform = settingTransform.Find( "EnemySetting" );
		var volumeSettingTransform = settingTransform.Find( "VolumeSetting" );
		var subPanelTransform = settingTransform.Find( "SubPanel" );
		var scorePanelTransform = myTransform.Find( "ScorePanel" );

		// Dial table by index: 0 goes on each dial's own Image, 1 on its pointer, 2 on both the up
		// and down buttons, and 3, 4 and 5 are type icons.
		var dialTable   = MenuSpriteProvider.GetDialTable();
		var scoreDigits = MenuSpriteProvider.GetDigitTable();
		var toggleTable = MenuSpriteProvider.GetToggleTable();
		// The setting, sub and score panels share one frame sprite.
		var frame       = MenuSpriteProvider.GetFrame();

		settingTransform.GetComponent <Image>().sprite
			= frame;

		settingTransform.Find( "TitleLabel" ).
			GetComponent <Image>().sprite = MenuSpriteProvider.GetTitleLabel();

		subPanelTransform.GetComponent <Image>().sprite
			= frame;
		scorePanelTransform.GetComponent <Image>().sprite
			= frame;
		scorePanelTransform.Find( "ScoreLabel" ).
			GetComponent <Image>().sprite = MenuSpriteProvider.GetScoreLabel();

		// The version text is the application version with a "ver. " prefix.
		settingTransform.Find( "VersionText" ).GetComponent <Text>().text =
			"ver. " + Application.version;

		// The star, enemy and volume dials are built the same way and differ only in their
		// TypeIcon, which is index 4, 3 and 5.
		starSettingTransform.GetComponent <Image>().sprite
			= dialTable[0];
		starSettingTransform.Find( "ValuePointer" )
			.GetComponent <Image>().sprite = dialTable[1];
		starSettingTransform.Find( "UpButton" )
			.GetComponent <Image>().sprite = dialTable[2];
		starSettingTransform.Find( "DownButton" )
			.GetComponent <Image>().sprite = dialTable[2];
		starSettingTransform.Find( "TypeIcon" )
			.GetComponent <Image>().sprite = dialTable[4];

		enemySettingTransform.GetComponent <Image>().sprite
			= dialTable[0];
		enemySettingTransform.Find( "ValuePointer" )
			.GetComponent <Image>().sprite = dialTable[1];
		enemySettingTransform.Find( "UpButton" )
			.GetComponent <Image>().sprite = dialTable[2];
		enemySettingTransform.Find( "DownButton" )
			.GetComponent <Image>().sprite = dialTable[2];
		enemySettingTransform.Find( "TypeIcon" )
			.GetComponent <Image>().sprite = dialTable[3];

		volumeSettingTransform.GetComponent <Image>().sprite
			= dialTable[0];
		volumeSettingTransform.Find( "ValuePointer" )
			.GetComponent <Image>().sprite = dialTable[1];
		volumeSettingTransform.Find( "UpButton" )
			.GetComponent <Image>().sprite = dialTable[2];
		volumeSettingTransform.Find( "DownButton" )
			.GetComponent <Image>().sprite = dialTable[2];
		volumeSettingTransform.Find( "TypeIcon" )
			.GetComponent <Image>().sprite = dialTable[5];

		settingTransform.Find( "SubPanelSwitch" ).
			GetComponent <Image>().sprite = MenuSpriteProvider.GetSubSwitch();

		// Seven window size toggles, numbered 0 to 6, all take the same toggle table.
		UiSpriteUtil.SetupToggleT( subPanelTransform.Find( "WindowSizeToggle0" ), toggleTable );
		UiSpriteUtil.SetupToggleT( subPanelTransform.Find( "WindowSizeToggle1" ), toggleTable );
		UiSpriteUtil.SetupToggleT( subPanelTransform.Find( "WindowSizeToggle2" ), toggleTable );
		UiSpriteUtil.SetupToggleT( subPanelTransform.Find( "WindowSizeToggle3" ), toggleTable );
		UiSpriteUtil.SetupToggleT( subPanelTransform.Find( "WindowSizeToggle4" ), toggleTable );
		UiSpriteUtil.SetupToggleT( subPanelTransform.Find( "WindowSizeToggle5" ), toggleTable );
		UiSpriteUtil.SetupToggleT( subPanelTransform.Find( "WindowSizeToggle6" ), toggleTable );

		// Seven record rows, numbered 0 to 6, share the menu digit table.
		scorePanelTransform.Find( "RecordNumber0" ).
			GetComponent <NumberDisplay>().SetDigitSprites( scoreDigits );
		scorePanelTransform.Find( "RecordNumber1" ).
			GetComponent <NumberDisplay>().SetDigitSprites( scoreDigits );
		scorePanelTransform.Find( "RecordNumber2" ).
			GetComponent <NumberDisplay>().SetDigitSprites( scoreDigits );
		scorePanelTransform.Find( "RecordNumber3" ).
			GetComponent <NumberDisplay>().SetDigitSprites( scoreDigits );
		scorePanelTransform.Find( "RecordNumber4" ).
			GetComponent <NumberDisplay>().SetDigitSprites( scoreDigits );
		scorePanelTransform.Find( "RecordNumber5" ).
			GetComponent <NumberDisplay>().SetDigitSprites( scoreDigits );
		scorePanelTransform.Find( "RecordNumber6" ).
			GetComponent <NumberDisplay>().SetDigitSprites( scoreDigits );

		// Only this component is removed, and not before the end of the frame; the sprites it
		// assigned stay in the hierarchy.
		Destroy( this );
	}
}
