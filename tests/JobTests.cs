using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

/// <summary>
/// One test for each job of the start, through the scene that the start builds.
/// </summary>
public class JobTests : GameTest
{
	[Fact]
	public void OpeningShowsStoryPanelsMenuAndFullBeam()
	{
		Start();
		Run("wait 3");

		Assert.Null(Find("Title"));
		Assert.True(Find("Story").GetComponent<SpriteRenderer>().enabled);
		Assert.Equal(-4.7f, Find("SettingPanel").position.x, 3);
		Assert.Equal(4.7f, Find("ScorePanel").position.x, 3);
		Assert.NotNull(Find("StartButton"));
		Assert.NotNull(Find("HelpButton"));
		Assert.NotNull(Find("QuitButton"));
		Assert.NotNull(Find("MenuGuide"));
		Assert.Equal(125, Shown("BeamNumber"));
		Assert.Equal(1, Printed("sound Opening"));
		Assert.Equal(1, Printed("sound Ready"));
	}

	[Fact]
	public void RoundScoresAHitDrainsTheBeamAndCountsLosses()
	{
		Start();
		Run("wait 3", "click StartButton");
		Assert.True(Until(() => Find("Enemy000"), 5f));
		var theEnemy = Find("Enemy000");
		Assert.Equal(3.17f, theEnemy.position.y, 2);

		var theHeight = 0f;
		var theBeam = 125;
		while (theEnemy) {
			theHeight = theEnemy.position.y - 0.18f * Time.deltaTime;
			Aim(theEnemy);
			theBeam = Mathf.Min(theBeam, Shown("BeamNumber"));
		}
		Aim(null);
		Assert.Equal(Mathf.RoundToInt(300f * (theHeight + 2.5f) / 5.5f), Shown("ScoreNumber"));
		Assert.Equal(1, Printed("sound Explosion"));
		Assert.InRange(theBeam, 100, 124);
		Run("wait 3");
		Assert.Equal(125, Shown("BeamNumber"));

		var theScore = Shown("ScoreNumber");
		Assert.True(Until(() => 0 < Shown("CrashNumber") + Shown("InvasionNumber"), 40f));
		Assert.True(Shown("ScoreNumber") < theScore || 0 < Shown("InvasionNumber"));
	}

	[Fact]
	public void FiringAtTheStartButtonStartsOneRound()
	{
		Start();
		Run("wait 3", "hold Fire", "wait 1.5", "release Fire");
		Assert.Equal(1, Printed("sound ButtonEffect"));
		Assert.True(Until(() => Find("Enemy000"), 5f));
		Assert.Single(Object.FindObjectsOfType<EnemyController>());
	}

	[Fact]
	public void RoundEndShowsResultEntersTheRecordAndSavesIt()
	{
		Start();
		Run("wait 3", "click StartButton");
		var theBossBroken = false;
		Assert.True(Until(() => {
			var theBoss = Find("BossL");
			Aim(theBoss ? theBoss : Lowest());
			theBossBroken |= Object.FindObjectsOfType<EnemyAi4d>().Any(a => !a.transform.parent && a.GetComponent<SpriteRenderer>().enabled);
			return Find("ResultDisplay/ResultLabel");
		}, 240f));
		Aim(null);
		Assert.True(theBossBroken);

		var theScore = Shown("ScoreNumber");
		Assert.True(0 < theScore);
		Assert.Equal(theScore, Shown("ResultNumber"));
		Assert.Equal(Shown("CrashNumber") + Shown("InvasionNumber") == 0, (bool)Find("ClearLabel"));

		Assert.True(Until(() => Shown("RecordNumber0") == theScore, 10f));
		Assert.True(Until(() => Find("StartButton"), 10f));
		Run("wait 2");
		Assert.Equal(theScore, Shown("RecordNumber0"));
		Assert.Equal(-1, Shown("RecordNumber1"));
		var theBytes = File.ReadAllBytes(Path.Combine(itsData, "UserData.bin"));
		Assert.Equal(15, theBytes.Length);
		Assert.Equal(theScore, theBytes[1] * 256 + theBytes[2]);
	}

	[Fact]
	public void NewStartShowsTheRecordsThatTheLastOneSaved()
	{
		Start();
		Run("wait 1");
		var theScoreManager = The<ScoreManager>();
		theScoreManager.GameStart();
		theScoreManager.EnemyHit(2, 1.5f);
		theScoreManager.GameEnd();
		Run("wait 8");

		Start();
		Run("wait 1");
		Assert.Equal(11100, Shown("RecordNumber0"));
	}

	[Fact]
	public void HelpOpensAtPageZeroTurnsPagesAndCloses()
	{
		Start();
		Run("wait 3", "click HelpButton", "wait 2");
		var theContent = Find("HelpContent").GetComponent<Image>();
		Assert.Same(HelpSpriteProvider.GetHelpContents()[0], theContent.sprite);
		foreach (var theName in new[] { "PageButton0", "PageButton1", "PageButton2", "PageButton3", "CloseButton" }) {
			Assert.NotNull(Find(theName));
		}
		Assert.Equal(Color.white, Find("PageButton0").GetComponent<SpriteRenderer>().color);
		Assert.Equal((Color)new Color32(0xCC, 0xCC, 0xCC, 0xFF), Find("PageButton1").GetComponent<SpriteRenderer>().color);

		Run("click PageButton2", "wait 0.2");
		Assert.Same(HelpSpriteProvider.GetHelpContents()[2], theContent.sprite);
		Assert.Equal(1, Printed("sound Help"));

		Run("click CloseButton", "wait 2");
		Assert.Null(Find("Help"));
		Assert.NotNull(Find("StartButton"));
	}

	[Fact]
	public void QuitSinksTheCannonShowsTheByeScreenAndEnds()
	{
		Start();
		Run("wait 3", "click QuitButton", "wait 1.2");
		Assert.Equal(-3.15f, Find("Cannon").position.y, 3);
		Assert.NotNull(Find("ByeScreen(Clone)").GetComponent<SpriteRenderer>().sprite);
		Assert.False(Commands.quit);
		Run("wait 1");
		Assert.True(Commands.quit);
	}

	[Fact]
	public void StarDialSetsTheBackdropAlphaAndIsKept()
	{
		Start();
		Run("wait 3", "down StarSetting/UpButton", "wait 1", "up");
		var theValue = int.Parse(Find("StarSetting/ValueText").GetComponent<Text>().text);
		Assert.InRange(theValue, 170, 180);
		Assert.Equal(theValue / 255f, Find("Backdrop").GetComponent<SpriteRenderer>().color.a, 4);

		Start();
		Run("wait 1");
		Assert.Equal(theValue.ToString(), Find("StarSetting/ValueText").GetComponent<Text>().text);
	}

	[Fact]
	public void EnemyDialShowsItsSampleWhileTurningAndNewEnemiesTakeIt()
	{
		Start();
		Run("wait 3", "down EnemySetting/DownButton", "wait 1");
		Assert.True(Find("EnemyAlphaSample").GetComponent<SpriteRenderer>().enabled);
		Run("up");
		Assert.False(Find("EnemyAlphaSample").GetComponent<SpriteRenderer>().enabled);
		var theValue = int.Parse(Find("EnemySetting/ValueText").GetComponent<Text>().text);
		Assert.InRange(theValue, 125, 135);

		Run("click StartButton");
		Assert.True(Until(() => Find("Enemy000"), 5f));
		Assert.Equal(theValue / 255f, Find("Enemy000").GetComponent<SpriteRenderer>().color.a, 4);
	}

	[Fact]
	public void VolumeDialSetsTheListenerOnTheCurveAndPlaysItsLoop()
	{
		Start();
		Run("wait 3", "down VolumeSetting/DownButton", "wait 1", "up");
		var theValue = int.Parse(Find("VolumeSetting/ValueText").GetComponent<Text>().text);
		Assert.InRange(theValue, 55, 65);
		Assert.Equal((Mathf.Pow(101f, theValue * 0.01f) - 1f) / 100f, AudioListener.volume, 4);
		Assert.Equal(1, Printed("sound DialLoop"));
	}

	[Fact]
	public void SubPanelSwitchShowsAndHidesTheToggles()
	{
		Start();
		Run("wait 3", "click SubPanelSwitch");
		for (var i = 0; i < 7; i++) {
			Assert.Same(MenuSpriteProvider.GetToggleTable()[1], Find("WindowSizeToggle" + i + "/Background/Checkmark").GetComponent<Image>().sprite);
		}
		Run("click SubPanelSwitch");
		Assert.Null(Find("SubPanel"));
	}

	[Fact]
	public void PointingAtAMenuButtonShadesItAndSetsTheTargetCursor()
	{
		Start();
		Run("wait 3");
		Point("StartButton");
		Assert.Equal(0xDD / 255f, Find("StartButton").GetComponent<SpriteRenderer>().color.r, 4);
		Assert.Equal("CursorTarget", Cursor.texture.name);
		Point("MenuGuide1");
		Assert.Equal(0xCC / 255f, Find("StartButton").GetComponent<SpriteRenderer>().color.r, 4);
		Assert.Equal("CursorPlain", Cursor.texture.name);
	}

	[Fact]
	public void MeteorShowerComesAfterThreeMinutesAndDoublesHits()
	{
		Start();
		var theMeteor = The<MeteorGenerator>().GetComponent<ParticleSystem>();
		Assert.True(Until(() => theMeteor.isPlaying, 215f));
		Assert.InRange(Time.time, 180f, 210.1f);
		var theScoreManager = The<ScoreManager>();
		theScoreManager.GameStart();
		theScoreManager.EnemyHit(2, 1.5f);
		Assert.Equal(2200, Shown("ScoreNumber"));
		Assert.True(Until(() => !theMeteor.isPlaying, 11f));
		Engine.Step();
		theScoreManager.EnemyHit(2, 1.5f);
		Assert.Equal(3300, Shown("ScoreNumber"));
	}
}
