/*
 * Reads a saved backdrop value of 0 to 255 and turns it into an alpha for the sprite renderer and
 * the meteor generator. It keeps those, the dial and the text readout in step while the dial
 * turns, and saves the value to player prefs only when the dial stops.
 */
using UnityEngine;
using UnityEngine.UI;

public class BackdropAlphaSetting : MonoBehaviour
{
	[SerializeField] private SpriteRenderer  itsRenderer;
	[SerializeField] private UiDialControll  itsUiDial;
	[SerializeField] private MeteorGenerator itsMeteor;
	[SerializeField] private Text            itsValueDisplay;

	private int   itsValue;
	private float itsAlpha;
	private Color itsColor = Color.white;
	private const string itsPrefsKey = "UserPrefs_Backdrop";

	void Start()
	{
		// With nothing saved the value is 153, which gives an alpha of 153 / 255 = 0.6; the clamp
		// keeps an edited pref within 0 to 255.
		itsValue = Mathf.Clamp( PlayerPrefs.GetInt( itsPrefsKey, 153 ), 0, 255 );

		itsAlpha = itsValue / 255f;

		itsColor.a = itsAlpha;
		itsRenderer.color = itsColor;
		itsMeteor.SetAlpha( itsAlpha );

		itsUiDial.SetDelegate( OnDialStart, OnDialStop, OnDialValue );
		itsUiDial.SetValue( itsValue );
		itsValueDisplay.text = itsValue.ToString();
	}

	private void OnDialStart()
	{
	}

	private void OnDialStop()
	{
		PlayerPrefs.SetInt( itsPrefsKey, itsValue );
	}

	private void OnDialValue( int theValue )
	{
		itsValue = theValue;

		itsAlpha = itsValue / 255f;

		itsColor.a = itsAlpha;
		itsRenderer.color = itsColor;
		itsMeteor.SetAlpha( itsAlpha );

		itsValueDisplay.text = itsValue.ToString();
	}
}
