/*
 * Keeps an effect object alive until its AudioSource stops playing and all its children are gone,
 * checking every 0.1 seconds, then destroys the object.
 */
using UnityEngine;
using System.Collections;

public class EffectCleaner : MonoBehaviour {

//-------------------------------------------
// Private Functions
IEnumerator Start() {

  Transform   theTransform   = transform;
  AudioSource theAudioSource = GetComponent<AudioSource>();

  yield return new WaitForSeconds(0.1f);

  while (theAudioSource.isPlaying) {
    yield return new WaitForSeconds(0.1f);
  }

  while (0 < theTransform.childCount) {
    yield return new WaitForSeconds(0.1f);
  }

  Destroy(this.gameObject);
}
}
