/*
 * Runs the end-of-game result display. ShowResult looks up the child labels, number and four
 * particle emitters on first use, resets them, activates the object and starts a timed sequence.
 * The sequence shows the score, adds the clear label, sound and fireworks if the game was cleared,
 * and then hides the object. RefBusy stays true from ShowResult until the sequence ends, so
 * callers can poll it.
 */
using System.Collections;
using UnityEngine;

public class ResultAction : MonoBehaviour
{
	private GameObject   itsGameObject;
	private GameObject   itsResultLabel;
	private GameObject   itsClearLabel;
	private NumberDisplay itsNumberDisplay;
	private ParticleSystem itsEmitterL1;
	private ParticleSystem itsEmitterL2;
	private ParticleSystem itsEmitterR1;
	private ParticleSystem itsEmitterR2;
	private bool itsBusyFlag;

	public void ShowResult( int theScore, bool theClearFlag )
	{
		// Unity's null check on the cached object makes the lookups run only once, and Find also
		// reaches inactive children.
		if( !itsGameObject) {
			var myTransform = transform;
			itsGameObject = gameObject;
			itsResultLabel = myTransform.Find( "ResultLabel"     ).gameObject;
			itsClearLabel = myTransform.Find( "ClearLabel"      ).gameObject;
			itsNumberDisplay = myTransform.Find( "ResultNumber" ).
			                   GetComponent <NumberDisplay>();

			itsEmitterL1 = myTransform.Find( "ClearFireL1" ).
			               GetComponent <ParticleSystem>();
			itsEmitterL2 = myTransform.Find( "ClearFireL2" ).
			               GetComponent <ParticleSystem>();
			itsEmitterR1 = myTransform.Find( "ClearFireR1" ).
			               GetComponent <ParticleSystem>();
			itsEmitterR2 = myTransform.Find( "ClearFireR2" ).
			               GetComponent <ParticleSystem>();
		}

		itsBusyFlag = true;
		itsNumberDisplay.ResetValue();
		itsResultLabel.SetActive( false );
		itsClearLabel.SetActive( false );
		// The object is activated before StartCoroutine because a coroutine cannot be started on
		// an inactive object.
		itsGameObject.SetActive( true );
		StartCoroutine( GameEndSequence( theScore, theClearFlag ));
	}

	private IEnumerator GameEndSequence( int score, bool theClearFlag )
	{
		yield return null;
		AudioClipPlayer.PlayGameEnd();
		itsResultLabel.SetActive( true );
		itsNumberDisplay.SetValue( score );
		yield return null;

		// Both branches wait 2.25 seconds in total (0.75 + 1.5, or 2.25), so the result stays up
		// just as long either way.
		if( theClearFlag ) {
			itsClearLabel.SetActive( true );
			yield return new WaitForSeconds( 0.75f );
			AudioClipPlayer.PlayGameClear();
			itsEmitterL1.Play();
			itsEmitterL2.Play();
			itsEmitterR1.Play();
			itsEmitterR2.Play();
			yield return new WaitForSeconds( 1.5f );
		} else {
			yield return new WaitForSeconds( 2.25f );
		}

		itsGameObject.SetActive( false );
		itsBusyFlag = false;
	}

	public bool RefBusy()
	{
		return itsBusyFlag;
	}
}
