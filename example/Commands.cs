// The start's typed commands: frames, buttons and the mouse, as a player would give them, and
// "show", which prints what the screen would show.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

public static class Commands
{
	public static bool quit;
	private static readonly string[] itsButtons = { "Fire", "Left", "Right", "Void" };

	/// <summary>
	/// A fresh engine with its data folder (null keeps the default), then the scene.
	/// </summary>
	public static void Start(string theDataPath)
	{
		Engine.Reset();
		quit = false;
		if (theDataPath != null) {
			Application.persistentDataPath = theDataPath;
		}
		Application.quitting += () => quit = true;
		Scene.Build();
	}

	public static void Run(string theLine)
	{
		var theWords = theLine.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if (theWords.Length == 0) {
			return;
		}
		switch (theWords[0]) {
		case "wait" when theWords.Length == 2 && float.TryParse(theWords[1], NumberStyles.Float, CultureInfo.InvariantCulture, out var theSeconds) && 0f <= theSeconds:
			Frames(Mathf.RoundToInt(theSeconds * 60f));
			break;
		case "hold" or "release" when theWords.Length == 2 && itsButtons.Contains(theWords[1]):
			Input.SetButton(theWords[1], theWords[0] == "hold");
			break;
		case "click" or "down" when theWords.Length == 2:
			var theTarget = Find(theWords[1]);
			if (!theTarget) {
				Console.WriteLine("no object " + theWords[1]);
				break;
			}
			Point(theTarget);
			Input.SetMouseButton(0, true);
			Frames(1);
			if (theWords[0] == "click") {
				Run("up");
			}
			break;
		case "up" when theWords.Length == 1:
			Input.SetMouseButton(0, false);
			Frames(1);
			break;
		case "show" when theWords.Length == 1:
			Show();
			break;
		default:
			Console.WriteLine("cannot read: " + theLine + " (commands: wait SECONDS, hold/release Fire|Left|Right|Void, click NAME, down NAME, up, show)");
			break;
		}
	}

	private static void Frames(int theCount)
	{
		for (var i = 0; i < theCount && !quit; i++) {
			Engine.Step();
		}
	}

	/// <summary>
	/// Moves the mouse onto the object, without pressing.
	/// </summary>
	public static void Point(Transform theTarget) =>
		Input.mousePosition = Object.FindObjectsOfType<Camera>()[0].WorldToScreenPoint(theTarget.position);

	/// <summary>
	/// An active object by its name or the tail of its path, such as StarSetting/UpButton.
	/// </summary>
	public static Transform Find(string theName) =>
		Object.FindObjectsOfType<Transform>().FirstOrDefault(t => ("/" + PathOf(t)).EndsWith("/" + theName));

	private static string PathOf(Transform t) => t.parent ? PathOf(t.parent) + "/" + t.name : t.name;

	/// <summary>
	/// Every visible object: path, position, sprite (texture name and rect), a colour other than
	/// white, alpha below 1, text;
	/// playing particles; then the cursor and the listener's volume.
	/// </summary>
	private static void Show()
	{
		foreach (var t in Object.FindObjectsOfType<Transform>()) {
			var theParts = new List<string>();
			var theRenderer = t.GetComponent<SpriteRenderer>();
			if (theRenderer && theRenderer.enabled && theRenderer.sprite) {
				theParts.Add(SpriteText(theRenderer.sprite, theRenderer.color));
			}
			var theImage = t.GetComponent<Image>();
			if (theImage && theImage.enabled && theImage.sprite) {
				theParts.Add(SpriteText(theImage.sprite, theImage.color));
			}
			var theText = t.GetComponent<Text>();
			if (theText && theText.text != "") {
				theParts.Add("text \"" + theText.text + "\"");
			}
			var theParticles = t.GetComponent<ParticleSystem>();
			if (theParticles && theParticles.isPlaying) {
				theParts.Add("particles");
			}
			if (0 < theParts.Count) {
				Console.WriteLine(PathOf(t) + " " + t.position + " " + string.Join(" ", theParts));
			}
		}
		Console.WriteLine("cursor " + (!Cursor.visible ? "hidden" : Cursor.texture ? Cursor.texture.name : "default")
			+ ", volume " + AudioListener.volume.ToString("0.000", CultureInfo.InvariantCulture));
	}

	private static string SpriteText(Sprite theSprite, Color theColor)
	{
		Color32 theTint = new Color32((byte)(theColor.r * 255f + 0.5f), (byte)(theColor.g * 255f + 0.5f), (byte)(theColor.b * 255f + 0.5f), 255);
		return "sprite " + theSprite.texture.name + theSprite.rect
			+ (theTint.r == 255 && theTint.g == 255 && theTint.b == 255 ? "" : $" colour #{theTint.r:X2}{theTint.g:X2}{theTint.b:X2}")
			+ (theColor.a < 1f ? " alpha " + theColor.a.ToString("0.00", CultureInfo.InvariantCulture) : "");
	}
}
