/*
 * Fades an AudioSource in and out through a four-phase state machine run by a coroutine, and
 * reports each time playback wraps back to the start. PlayAudio and StopAudio only set the phase
 * and fade speed. PlaySequence runs every frame, moves the volume rate toward 1 or 0, and when the
 * rate reaches 0 it stops the source and returns to OFF. Start must run before PlayAudio, because
 * it caches the source and its base volume.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class LoopAudio: MonoBehaviour
{
	private AudioSource itsAudioSource;
	private float itsBaseVolume;
	private float itsVolumeRate;
	private float itsVolumeSpeed;
	private enumLoopAudioPhase itsPhase = enumLoopAudioPhase.OFF;
	private enum enumLoopAudioPhase {
		OFF,
		START,
		ON,
		STOP
	}
	private bool isActive;
	private Action<int> itsLoopSignal;
	
	private void Start()
	{
		itsAudioSource = GetComponent<AudioSource>();
		itsBaseVolume = itsAudioSource.volume;
	}
	
	public void PlayAudio(float theDelay)
	{
		switch(itsPhase) {
		case enumLoopAudioPhase.OFF:
			itsPhase = enumLoopAudioPhase.START;
			if(0f<theDelay) {
				itsVolumeRate = 0f;
				// Speed is rate per second, so a delay of 0.1 gives 10 and the rate climbs from 0
				// to 1 in about 0.1 seconds.
				itsVolumeSpeed = 1f/theDelay;
			} else {
				itsVolumeRate = 1f;
				itsVolumeSpeed = 1f;
			}
			itsAudioSource.volume = itsBaseVolume*itsVolumeRate;
			this.StartCoroutine("PlaySequence");
			break;
		// During a fade-out the coroutine is still running, so this only reverses direction from
		// the current rate and does not start a second coroutine.
		case enumLoopAudioPhase.STOP:
			itsPhase = enumLoopAudioPhase.START;
			if(0f<theDelay) {
				itsVolumeSpeed = 1f/theDelay;
			} else {
				itsVolumeRate = 1f;
				itsVolumeSpeed = 1f;
			}
			itsAudioSource.volume = itsBaseVolume*itsVolumeRate;
			break;
		}
	}

	public void StopAudio(float theDelay)
	{
		
		// Calls in OFF or STOP are ignored. A zero delay drops the rate to 0, so the coroutine
		// ends on its next frame.
		switch(itsPhase) {
		case enumLoopAudioPhase.START:
		case enumLoopAudioPhase.ON:
			itsPhase = enumLoopAudioPhase.STOP;
			if(0f<theDelay) {
				itsVolumeSpeed = 1f/theDelay;
			} else {
				itsVolumeRate = 0f;
				itsVolumeSpeed = 1f;
			}
			break;
		}
	}

	private IEnumerator PlaySequence()
	{
		int theLoopCount = 0;
		int theCurrentTime = 0;
		itsAudioSource.Play();
		isActive = true;
		while(isActive) {
			switch(itsPhase) {
			case enumLoopAudioPhase.START:
				itsVolumeRate = itsVolumeRate + itsVolumeSpeed*Time.deltaTime;
				if(1f<itsVolumeRate) {
					itsVolumeRate = 1f;
					itsPhase = enumLoopAudioPhase.ON;
				}
				itsAudioSource.volume = itsBaseVolume*itsVolumeRate;
				break;
			case enumLoopAudioPhase.STOP:
				itsVolumeRate = itsVolumeRate - itsVolumeSpeed*Time.deltaTime;
				if(itsVolumeRate<0f) {
					itsVolumeRate = 0f;
					isActive = false;
				}
				itsAudioSource.volume = itsBaseVolume*itsVolumeRate;
				break;
			}
			if(isActive) {
				int thePlayTime = itsAudioSource.timeSamples;
				// When timeSamples falls below last frame's value, the clip has wrapped. Each wrap
				// raises the count passed to the loop signal, starting at 1.
				if(thePlayTime < theCurrentTime) {
					++theLoopCount;
					if(itsLoopSignal != null) { 
						itsLoopSignal(theLoopCount);
					}
				}
				theCurrentTime = thePlayTime;
				yield return null;
			}
		}
		// This is reached only after the fade-out hits zero. Returning to OFF lets a later
		// PlayAudio start a fresh coroutine.
		itsAudioSource.Stop();
		itsPhase = enumLoopAudioPhase.OFF;
	}
	
	public void SetLoopSignal(Action<int> theLoopSignal)
	{
		itsLoopSignal = theLoopSignal;
	}
}
