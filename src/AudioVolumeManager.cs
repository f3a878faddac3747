/*
 * Holds a volume position from 0 to 1000 and maps it onto AudioListener.volume through an
 * exponential curve. The position can be loaded from and saved to PlayerPrefs under a serialized
 * key.
 */
using UnityEngine;

public class AudioVolumeManager: MonoBehaviour
{
	[SerializeField] private string itsPrefsKey;
	[SerializeField] private int itsDefaultPosition;
	private int itsCurrentPosition;
	
	private void Awake()
	{
		// With an empty key, PlayerPrefs is skipped here and SavePrefs writes nothing.
		if(0 < itsPrefsKey.Length) {
			itsCurrentPosition = Mathf.Clamp(PlayerPrefs.GetInt(itsPrefsKey, itsDefaultPosition), 0, 1000);
		} else {
			itsCurrentPosition = Mathf.Clamp(itsDefaultPosition, 0, 1000);
		}
		SetAudioVolume(itsCurrentPosition);
	}
	
	public void SetVolumePosition(int thePosition)
	{
		itsCurrentPosition = Mathf.Clamp(thePosition, 0, 1000);
		SetAudioVolume(itsCurrentPosition);
	}
	
	public int LinearToPosition(float theLinearPosition)
	{
		// This inverts the curve in SetAudioVolume, so linear 1 gives 1000, 0 gives 0 and about
		// 0.09 gives 500. The result is not clamped.
		return Mathf.RoundToInt(Mathf.Log(theLinearPosition*100f+1f, 101f) * 1000f);
	}

	public int RefVolumePosition()
	{
		return itsCurrentPosition;
	}

	public void SavePrefs()
	{
		if(0 < itsPrefsKey.Length) {
			PlayerPrefs.SetInt(itsPrefsKey, itsCurrentPosition);
		}
	}
	
	private void SetAudioVolume(int thePosition)
	{
		// Position p gives (101^(p/1000) - 1) / 100, so 0 gives 0, 500 gives about 0.09 and 1000
		// gives 1.
		AudioListener.volume = Mathf.Clamp01((Mathf.Pow(101f, thePosition*0.001f) -1f) / 100f);
	}
}
