/*
 * Drives one selectable button that reports its serialized itsIndex. A click or particle hit on an
 * unselected button marks it selected at once, so repeats are ignored. After 0.1 s it tints the
 * button white, sets the receiver's target type to 0 and passes itsIndex to the delegate.
 * SetSelect(false) restores the hover or idle tint and target type 1.
 */
using System;
using System.Collections;
using JetBrains.Annotations;
using UnityEngine;

public class TargetSelectorAction : MonoBehaviour
{
	[SerializeField] [UsedImplicitly] private int itsIndex;

	private SpriteRenderer itsRenderer;
	private MouseClickReceiver itsMouseReceiver;
	private Action<int> itsButtonSignal;
	private bool itsActiveFlag;
	private bool itsSelectFlag;
	private bool itsMouseFlag;
	private readonly Color[] itsFadeColor =
	{
		new Color32( 0xCC, 0xCC, 0xCC, 0xFF ),
		new Color32( 0xDD, 0xDD, 0xDD, 0xFF ),
		new Color32( 0xFF, 0xFF, 0xFF, 0xFF )
	};

	private void Awake()
	{
		itsMouseReceiver = GetComponent <MouseClickReceiver>();
		itsMouseReceiver.SetDelegate( itsClickAction: MouseClickSignal,
		                              itsMouseInOut:  MouseInOutSignal );
	}

	void OnParticleCollision()
	{
		if( !itsSelectFlag ) {
			itsSelectFlag = true;
			StartCoroutine( ButtonActionSequence() );
		}
	}

	private void MouseClickSignal( int theButton )
	{
		if( !itsSelectFlag ) {
			itsSelectFlag = true;
			StartCoroutine( ButtonActionSequence() );
		}
	}

	private IEnumerator ButtonActionSequence()
	{
		yield return new WaitForSeconds( 0.1f );
		itsRenderer.color = itsFadeColor[2];
		itsMouseReceiver.SetTargetType( 0 );

		itsButtonSignal( itsIndex );
	}

	public void SetActive( bool theValue )
	{
		if( theValue == itsActiveFlag ) {
			// ignore
		} else {
			itsActiveFlag = theValue;

			if( itsActiveFlag ) {
				gameObject.SetActive( true );
			} else {
				StopAllCoroutines();
				gameObject.SetActive( false );
			}

			// SetSelect acts only when the flag differs, so this resets a selected button and
			// leaves an unselected one untouched.
			SetSelect( false );
		}
	}

	public void SetSelect( bool theValue )
	{
		if( theValue != itsSelectFlag ) {
			itsSelectFlag = theValue;

			if( itsSelectFlag ) {
				itsRenderer.color = itsFadeColor[2];
				itsMouseReceiver.SetTargetType( 0 );
			} else {
				// Hover is tracked even while the button is selected, so a deselect restores the
				// tint that matches where the mouse is now.
				itsRenderer.color = itsFadeColor[itsMouseFlag ? 1 : 0];
				itsMouseReceiver.SetTargetType( 1 );
			}
		}
	}

	public void MouseInOutSignal( bool theEnter )
	{
		itsMouseFlag = theEnter;

		if( !itsSelectFlag ) {
			itsRenderer.color = itsMouseFlag ? itsFadeColor[1] : itsFadeColor[0];
		}
	}

	public void SetDelegate( Action<int> theDelegate )
	{
		itsButtonSignal = theDelegate;
	}

	public void Setup( Sprite theButtonSprite, Sprite theLabelSprite )
	{
		// Every tint change uses the renderer set here, so Setup must run before any hover, click
		// or SetSelect(true).
		itsRenderer = GetComponent <SpriteRenderer>();
		itsRenderer.sprite = theButtonSprite;
		transform.Find( "PageLabel" ).GetComponent <SpriteRenderer>().sprite
			= theLabelSprite;
	}
}
