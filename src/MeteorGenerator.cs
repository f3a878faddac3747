/*
 * Fires meteor showers. After a first wait of 180 to 210 seconds, each loop moves the emitter to a
 * random local position and plays it. It reports true to the registered delegate while the
 * particles play and false once they finish, then waits before the next shower. SetAlpha changes
 * only the alpha of the start color.
 */
using UnityEngine;
using System.Collections;

public class MeteorGenerator : MonoBehaviour {

  private Transform itsTransform;
  private ParticleSystem itsEmitter;

  private ParticleSystem.MainModule itsMainModule;
  private ParticleSystem.MinMaxGradient itsStartColor;

  private Color itsColor;

  private System.Action<bool> itsMeteorSignal;

  //-------------------------------------------
  // Unity Functions
  private void Awake() {
    itsTransform = transform;
    itsEmitter = GetComponent<ParticleSystem>();

    itsMainModule = itsEmitter.main;
    itsStartColor = itsMainModule.startColor;
    itsColor = itsStartColor.color;
  }

  private void Start() {
    StartCoroutine(MeteorSequence());
  }

  IEnumerator MeteorSequence() {
    var thePosition = Vector3.zero;

    yield return new WaitForSeconds(Random.Range(180f, 210f));

    while (true) {

      thePosition.x = Random.Range(-4.1f, 4.1f);
      thePosition.y = Random.Range(-0.6f, 5.6f);

      itsTransform.localPosition = thePosition;

      itsEmitter.Play();
      itsMeteorSignal(true);

      // Suspends until the emitter has stopped playing, so the false signal follows the last
      // particle.
      yield return new WaitWhile(() => itsEmitter.isPlaying);

      itsMeteorSignal(false);

      // The gap is 30 to 60 seconds when DateTimeUtil.CheckLuckyDay(false) returns true, and 45 to
      // 90 seconds otherwise.
      if (DateTimeUtil.CheckLuckyDay(false)) {
        yield return new WaitForSeconds(Random.Range(30f, 60f));
      }
      else {
        yield return new WaitForSeconds(Random.Range(45f, 90f));
      }
    }
  }

  public void SetAlpha(float theValue) {
    itsColor.a = theValue;
    // MinMaxGradient is a struct, so the changed copy has to be assigned back through the main
    // module before the emitter uses it.
    itsStartColor.color = itsColor;
    itsMainModule.startColor = itsStartColor;
  }

  public void SetDelegate(System.Action<bool> theDelegate) {
    itsMeteorSignal = theDelegate;
  }
}
