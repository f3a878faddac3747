/*
 * Plays one-shot sound effects through one shared AudioSource from static methods, so callers need
 * no reference to the component. Awake stores the instance and its AudioSource in static fields.
 * Each Play method then reads the clip and its paired volume from that instance and passes both to
 * PlayOneShot. The methods therefore work only after an AudioClipPlayer has woken.
 */
using UnityEngine;

public class AudioClipPlayer : MonoBehaviour
{
    [SerializeField] private AudioClip itsOpeningClip;
    [SerializeField] private float itsOpeningVolume;
    [SerializeField] private AudioClip itsReadyClip;
    [SerializeField] private float itsReadyVolume;
    [SerializeField] private AudioClip itsGameEndClip;
    [SerializeField] private float itsGameEndVolume;
    [SerializeField] private AudioClip itsGameClearClip;
    [SerializeField] private float itsGameClearVolume;
    [SerializeField] private AudioClip itsRecordClip;
    [SerializeField] private float itsRecordVolume;
    [SerializeField] private AudioClip itsHelpClip;
    [SerializeField] private float itsHelpVolume;

    /// <summary>
    /// When a second AudioClipPlayer wakes, it overwrites both static fields, and every later call
    /// uses its clips and source.
    /// </summary>
    private static AudioClipPlayer itsPlayerInstance;
    private static AudioSource itsAudio;

    private void Awake()
    {
        itsPlayerInstance = this;
        itsAudio = GetComponent<AudioSource>();
    }

    public static void PlayOpening()
    {
        // PlayOneShot layers the clip over whatever the source is already playing, so overlapping
        // calls do not cut each other off; the volume scales this clip only.
        itsAudio.PlayOneShot(itsPlayerInstance.itsOpeningClip, itsPlayerInstance.itsOpeningVolume);
    }

    public static void PlayReady()
    {
        itsAudio.PlayOneShot(itsPlayerInstance.itsReadyClip, itsPlayerInstance.itsReadyVolume);
    }

    public static void PlayGameEnd()
    {
        itsAudio.PlayOneShot(itsPlayerInstance.itsGameEndClip, itsPlayerInstance.itsGameEndVolume);
    }

    public static void PlayGameClear()
    {
        itsAudio.PlayOneShot(itsPlayerInstance.itsGameClearClip, itsPlayerInstance.itsGameClearVolume);
    }

    public static void PlayRecord()
    {
        itsAudio.PlayOneShot(itsPlayerInstance.itsRecordClip, itsPlayerInstance.itsRecordVolume);
    }

    public static void PlayHelp()
    {
        itsAudio.PlayOneShot(itsPlayerInstance.itsHelpClip, itsPlayerInstance.itsHelpVolume);
    }
}
