using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

// The engine stand-in is static, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the start's own scene with its data in a temporary folder, drives it with frames,
/// buttons and the mouse, and reads what the game shows.
/// </summary>
public abstract class GameTest : IDisposable
{
	protected readonly string itsData = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));
	private readonly StringWriter itsOutput = new StringWriter();
	private readonly TextWriter itsConsole = Console.Out;

	protected GameTest() => Console.SetOut(itsOutput);

	public void Dispose()
	{
		Console.SetOut(itsConsole);
		if (Directory.Exists(itsData)) {
			Directory.Delete(itsData, true);
		}
	}

	protected void Start()
	{
		UnityEngine.Random.InitState(7);
		Commands.Start(itsData);
	}

	protected static void Run(params string[] theLines)
	{
		foreach (var theLine in theLines) {
			Commands.Run(theLine);
		}
	}

	/// <summary>How many times the start printed this line, such as "sound Ready".</summary>
	protected int Printed(string theLine) => itsOutput.ToString().Split('\n').Count(l => l.Trim() == theLine);

	protected static Transform Find(string theName) => Commands.Find(theName);

	protected static T The<T>() where T : Object => Object.FindObjectsOfType<T>()[0];

	/// <summary>The number that a NumberDisplay shows, read from its digit sprites, with no leading zero; -1 when blank.</summary>
	protected static int Shown(string theName)
	{
		var theTables = new[] { GameSpriteProvider.GetDigitTable(), MenuSpriteProvider.GetDigitTable(), ResultSpriteProvider.GetDigitTable() };
		var theDigits = Find(theName).GetComponentsInChildren<Image>().Where(i => i.enabled).Reverse()
			.Select(i => theTables.Max(t => Array.IndexOf(t, i.sprite))).ToArray();
		Assert.False(1 < theDigits.Length && theDigits[0] == 0, theName + " shows a leading zero");
		return theDigits.Length == 0 ? -1 : int.Parse(string.Concat(theDigits));
	}

	/// <summary>Runs frames until the condition holds, for at most the given time.</summary>
	protected static bool Until(Func<bool> theCondition, float theSeconds)
	{
		for (var i = 0; i < theSeconds * 60f && !theCondition(); i++) {
			Engine.Step();
		}
		return theCondition();
	}

	/// <summary>Moves the mouse onto the object, as click does, without pressing; runs a frame.</summary>
	protected static void Point(string theName)
	{
		Commands.Point(Find(theName));
		Engine.Step();
	}

	/// <summary>
	/// Plays a frame as a player would: moves the cannon under the target, firing once it is below
	/// it; with no target, everything is released.
	/// </summary>
	protected static void Aim(Transform theTarget)
	{
		var theDx = theTarget ? theTarget.position.x - Find("Cannon").position.x : 0f;
		Input.SetButton("Left", theTarget && theDx < -0.03f);
		Input.SetButton("Right", theTarget && 0.03f < theDx);
		Input.SetButton("Fire", theTarget && Math.Abs(theDx) < 0.06f);
		Engine.Step();
	}

	/// <summary>The lowest enemy or boss part still above the cannon.</summary>
	protected static Transform Lowest() =>
		Object.FindObjectsOfType<EnemyController>().Select(e => e.transform)
			.Where(t => -2.2f < t.position.y && t.GetComponent<Collider2D>().enabled).OrderBy(t => t.position.y).FirstOrDefault();
}
