using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Gives UI parts their sprites from a provider table.
/// </summary>
public static class UiSpriteUtil
{
	/// <summary>
	/// Entry 0 goes to the toggle's Background image, entry 1 to its Background/Checkmark image.
	/// </summary>
	public static void SetupToggleT(Transform theToggle, Sprite[] theTable)
	{
		theToggle.Find("Background").GetComponent<Image>().sprite = theTable[0];
		theToggle.Find("Background/Checkmark").GetComponent<Image>().sprite = theTable[1];
	}
}
