/*
 * Slides a UI panel horizontally between a standby x and an active x over 0.25 seconds, moving at
 * a constant rate. The first ShowPanel records the current world position as standby, so HidePanel
 * needs a ShowPanel before it.
 */
using System.Collections;
using UnityEngine;

public class UiPanelMotor : MonoBehaviour
{
	[SerializeField] private int itsStandbyDirection;
	private RectTransform itsTransform;
	private Vector3       itsPosition;
	private float         itsStandbyPosX;
	private float         itsActivePosX;
	private float         itsCurrentPosX;

	public void ShowPanel()
	{
		if( !itsTransform ) {
			itsTransform   = GetComponent <RectTransform>();
			itsPosition    = itsTransform.position;
			itsCurrentPosX = itsPosition.x;
			itsStandbyPosX = itsCurrentPosX;
			// The active spot is 0.01 world units per unit of itsStandbyDirection away; a
			// direction of -50 moves the panel 0.5 units left.
			itsActivePosX  = itsStandbyPosX + 0.01f * itsStandbyDirection;
		}

		StartCoroutine( ShowPanelSequence() );
	}

	private IEnumerator ShowPanelSequence()
	{
		var theStartTime = Time.time;
		var theMoveRate = 0f;

		while( theMoveRate < 1f ) {
			// At 0.125 s the rate is 0.5, which puts the panel halfway. Once the rate reaches 1,
			// the last frame snaps exactly to the target.
			theMoveRate = ( Time.time - theStartTime ) / 0.25f;

			if( theMoveRate < 1f ) {
				itsCurrentPosX = itsStandbyPosX
				                 + ( itsActivePosX - itsStandbyPosX ) * theMoveRate;
			} else {
				itsCurrentPosX = itsActivePosX;
			}

			// Only x is animated; y and z always come from the position cached on the first
			// ShowPanel.
			itsPosition.x         = itsCurrentPosX;
			itsTransform.position = itsPosition;

			yield return null;
		}
	}

	public void HidePanel()
	{
		StartCoroutine( HidePanelSequence() );
	}

	private IEnumerator HidePanelSequence()
	{
		var theStartTime = Time.time;
		var theMoveRate = 0f;

		while( theMoveRate < 1f ) {
			theMoveRate = ( Time.time - theStartTime ) / 0.25f;
			
			if( theMoveRate < 1f ) {
				itsCurrentPosX = itsStandbyPosX
				                 + ( itsActivePosX - itsStandbyPosX )
				                 * ( 1 - theMoveRate );
			} else {
				itsCurrentPosX = itsStandbyPosX;
			}
	
			itsPosition.x         = itsCurrentPosX;
			itsTransform.position = itsPosition;
	
			yield return null;
		}
	}
}
