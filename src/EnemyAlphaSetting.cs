/*
 * Sets enemy opacity from 51 to 255 with a dial and previews it on a sample sprite that shows only
 * while the dial is held. The enemies and the saved pref are updated only when the dial stops.
 */
using UnityEngine;
using UnityEngine.UI;

public class EnemyAlphaSetting : MonoBehaviour
{
	[SerializeField] private EnemyMother itsEnemyMother;
	[SerializeField] private UiDialControll itsUiDial;
	[SerializeField] private Text itsValueDisplay;

	private int itsValue;
	private SpriteRenderer itsSample;
	private Color itsSampleColor;
	private const string itsPrefsKey = "UserPrefs_EnemyTrans";

	void Start()
	{
		// The floor of 51 keeps enemies visible. The dial counts from zero, so a saved 153 puts
		// the dial at 102, and OnDialValue adds the 51 back.
		itsValue = Mathf.Clamp( PlayerPrefs.GetInt( itsPrefsKey, 153 ), 51, 255 );
		itsEnemyMother.SetEnemyAlpha( itsValue / 255f );
		itsUiDial.SetDelegate( OnDialStart, OnDialStop, OnDialValue );
		itsUiDial.SetValue( itsValue - 51 );
		itsValueDisplay.text = itsValue.ToString();

		itsSample =
			transform.Find( "EnemyAlphaSample" ).GetComponent <SpriteRenderer>();
		itsSample.sprite = GameSpriteProvider.GetEnemy();
		itsSampleColor = itsSample.color;
		itsSampleColor.a = itsValue / 255f;
		itsSample.color = itsSampleColor;
	}

	private void OnDialStart()
	{
		itsSample.enabled = true;
	}

	private void OnDialStop()
	{
		itsEnemyMother.SetEnemyAlpha( itsValue / 255f );
		PlayerPrefs.SetInt( itsPrefsKey, itsValue );
		itsSample.enabled = false;
	}

	private void OnDialValue( int theValue )
	{
		itsValue = theValue + 51;
		itsSampleColor.a = itsValue / 255f;
		itsSample.color = itsSampleColor;
		itsValueDisplay.text = itsValue.ToString();
	}
}
