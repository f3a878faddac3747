/*
 * Drives a one-shot target button that a mouse click or a particle hit can trigger.
 * SetActive(true) shows the button and arms it one frame later. A trigger disarms it, flashes it
 * white, spawns the effect prefab after 0.1 s, hides it and then calls the delegate. Setup and
 * SetDelegate must run before any hover or trigger, because they supply the renderer and the
 * callback.
 */
using System;
using System.Collections;
using JetBrains.Annotations;
using UnityEngine;

public class TargetButtonAction : MonoBehaviour
{
	[SerializeField] [NotNull] private GameObject itsButtonEffect;

	private SpriteRenderer itsRenderer;
	private bool itsActiveFlag;
	private bool itsInteractFlag;
	private Action itsButtonSignal;
	/// <summary>
	/// Index 0 is the idle tint, 1 the hover tint and 2 the pressed flash.
	/// </summary>
	private readonly Color[] itsFadeColor = 
	{
		new Color32( 0xCC, 0xCC, 0xCC, 0xFF ),
		new Color32( 0xDD, 0xDD, 0xDD, 0xFF ),
		new Color32( 0xFF, 0xFF, 0xFF, 0xFF )
	};

	void Start()
	{
		var receiver = GetComponent <MouseClickReceiver>();
		receiver.SetDelegate( itsClickAction: MouseClickSignal,
		                      itsMouseInOut:  MouseInOutSignal );
	}

	void OnParticleCollision()
	{
		if( itsInteractFlag ) {
			itsInteractFlag = false;
			StartCoroutine( ButtonActionSequence() );
		}
	}

	private void MouseClickSignal( int theButton )
	{
		if( itsInteractFlag ) {
			itsInteractFlag = false;
			StartCoroutine( ButtonActionSequence() );
		}
	}

	private IEnumerator ButtonActionSequence()
	{
		yield return null;
		itsRenderer.color = itsFadeColor[2];
		yield return new WaitForSeconds( 0.1f );
		Instantiate( itsButtonEffect, transform.position, Quaternion.identity );

		// Hiding clears itsActiveFlag and the armed state before the delegate runs, so the
		// delegate can call SetActive(true) to show the button again.
		SetActive( false );

		itsButtonSignal();

		itsRenderer.color = itsFadeColor[0];
	}

	public void SetActive( bool theValue )
	{
		// itsActiveFlag starts false, so a repeated call, including a first SetActive(false),
		// changes nothing.
		if( theValue == itsActiveFlag ) {
			// ignore
		} else {
			itsActiveFlag = theValue;

			if( itsActiveFlag ) {
				gameObject.SetActive( true );
				StartCoroutine( ButtonActiveSequence() );
			} else {
				StopAllCoroutines();
				itsInteractFlag = false;
				gameObject.SetActive( false );
			}
		}
	}

	private IEnumerator ButtonActiveSequence()
	{
		yield return null;
		itsInteractFlag = true;
	}

	public void MouseInOutSignal( bool theEnterFlag )
	{
		if( theEnterFlag ) {
			itsRenderer.color = itsFadeColor[1];
		} else {
			itsRenderer.color = itsFadeColor[0];
		}
	}

	public void SetDelegate( Action theDelegate )
	{
		itsButtonSignal = theDelegate;
	}

	public void Setup( Sprite theBallSprite, Sprite theIconSprite )
	{
		itsRenderer = GetComponent <SpriteRenderer>();
		itsRenderer.sprite = theBallSprite;
		transform.Find( "MenuIcon" ).
			GetComponent <SpriteRenderer>().
			sprite = theIconSprite;
	}
}
