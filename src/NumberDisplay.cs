using UnityEngine;
using UnityEngine.UI;
using System.Collections;

/// <summary>
/// Shows a number right-aligned on digit places, one UI Image each, lowest place first; places above
/// the number stay blank, and a reset blanks them all.
/// </summary>
public class NumberDisplay : MonoBehaviour
{
	[SerializeField] private Image[] itsPlace;
	private Sprite[] itsDigitSprite;
	private int itsValue = -1;
	private bool isVisible = true;

	/// <summary>
	/// Entries 0 to 9 of the table are the digits.
	/// </summary>
	public void SetDigitSprites(Sprite[] theTable)
	{
		itsDigitSprite = theTable;
	}

	public void SetValue(int theValue)
	{
		itsValue = theValue;
		ShowValue();
	}

	public void ResetValue()
	{
		itsValue = -1;
		ShowValue();
	}

	public void SetColor(Color theColor)
	{
		foreach(Image thePlace in itsPlace) {
			thePlace.color = theColor;
		}
	}

	public void Blink(int theCount)
	{
		StartCoroutine(BlinkSequence(theCount));
	}

	private IEnumerator BlinkSequence(int theCount)
	{
		for(int i=0; i<theCount; ++i) {
			isVisible = false;
			ShowValue();
			yield return new WaitForSeconds(0.1f);
			isVisible = true;
			ShowValue();
			yield return new WaitForSeconds(0.1f);
		}
	}

	private void ShowValue()
	{
		int theValue = itsValue;
		for(int i=0; i<itsPlace.Length; ++i) {
			// The lowest place always shows a digit; higher places only while digits remain.
			bool theShowFlag = isVisible && 0 <= theValue && (i == 0 || 0 < theValue);
			if(theShowFlag) {
				itsPlace[i].sprite = itsDigitSprite[theValue % 10];
			}
			itsPlace[i].enabled = theShowFlag;
			theValue /= 10;
		}
	}
}
