/*
 * Links a dial to the AudioVolumeManager and LoopAudio on the same GameObject. The dial and
 * display work in 0 to 100, while the manager stores 0 to 1000, so values are scaled by ten each
 * way. Grabbing the dial fades a sample in over 0.1 seconds, and releasing it saves the setting
 * and fades the sample out.
 */
using UnityEngine;
using UnityEngine.UI;

public class AudioVolumeSettingDl: MonoBehaviour
{
	[SerializeField] private UiDialControll itsUiDial;
	[SerializeField] private Text itsAudioVolumeDisplay;
	private AudioVolumeManager itsAudioVolumeManager;
	private LoopAudio itsLoopAudio;
	private int itsPosition;
	private bool isOperationAvail;

	void Awake()
	{
		itsAudioVolumeManager = GetComponent<AudioVolumeManager>();
		itsLoopAudio = GetComponent<LoopAudio>();
	}
	
	void Start()
	{
		itsUiDial.SetDelegate(OnDialStart, OnDialStop, OnDialValue);
		// A manager position of 736 becomes 73.6, which rounds to dial value 74.
		itsPosition = Mathf.RoundToInt(itsAudioVolumeManager.RefVolumePosition()*0.1f);
		itsUiDial.SetValue(itsPosition);
		if(itsAudioVolumeDisplay) {
			itsAudioVolumeDisplay.text = itsPosition.ToString("N0");
		}
	}
	
	public void SetOperationAvail(bool theValue)
	{
		isOperationAvail = theValue;
		itsUiDial.SetActive(isOperationAvail);
	}
	
	private void OnDialStart()
	{
		itsLoopAudio.PlayAudio(0.1f);
	}
	
	private void OnDialStop()
	{
		// Saving only on release writes PlayerPrefs once per drag, not on every value change.
		itsAudioVolumeManager.SavePrefs();
		itsLoopAudio.StopAudio(0.1f);
	}

	private void OnDialValue(int theValue)
	{
		itsPosition = theValue;
		// Dial value 74 sets manager position 740.
		itsAudioVolumeManager.SetVolumePosition(itsPosition*10);
		if(itsAudioVolumeDisplay) {
			itsAudioVolumeDisplay.text = itsPosition.ToString("N0");
		}
	}
}
