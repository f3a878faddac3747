/*
 * Scrolls a backdrop object downward on a loop. Awake fixes a random horizontal position between
 * -1.1 and 1.1 and a random phase. Update then recomputes only the height each frame, wrapping it
 * from 5.12 down to -5.12.
 */
using UnityEngine;

public class BackdropMotor : MonoBehaviour {

  [SerializeField] float itsIntervalTime = 0;

  // Private Fields
  Transform itsTransform;

  Vector3 itsCurrentPosition;

  float itsOffset;

  // ------------------------------------------
  // Unity Functions
  // ------------------------------------------
  void Awake () {
    
    itsTransform = transform;
    itsCurrentPosition = itsTransform.position;

    itsOffset = Random.value;
    itsCurrentPosition.x = Random.Range(-1.1f, 1.1f);
  }
	
  // ------------------------------------------
  void Update () {
    
    // Example: interval 10, time 2.5 and offset 0.3 give phase 0.55, so y = 5.12 - 0.55 * 10.24 =
    // -0.512.
    itsCurrentPosition.y = 5.12f - (Mathf.Repeat((Time.time / itsIntervalTime) + itsOffset, 1f) * 10.24f);
    itsTransform.position = itsCurrentPosition;

  }
}
