/*
 * Moves an enemy once it is released. While it has a parent it stays idle. On the first frame with
 * no parent it picks a horizontal speed, calls the start delegate once, and from then on flies
 * under drag and gravity with a randomly signed spin. SetDelegate must be called before the enemy
 * loses its parent.
 */
using UnityEngine;

public class EnemyMotorX : MonoBehaviour {

  // Private Members
  Vector3 itsSpeed = Vector3.zero;
  Vector3 itsSpin = Vector3.zero;

  // Serialize Fields
  [SerializeField] float itsSpinSpeed = 0;

  // Private Fields
  Transform itsTransform;

  float itsSpeedX;
  float itsSpeedY;

  bool itsActiveFlag;

  System.Action itsStartSignal;

  // ------------------------------------------
  // Unity Functions
  // ------------------------------------------
  private void Awake() {

    itsTransform = transform;
    itsSpeedX = 0f;
    itsSpeedY = 1f;

    itsSpeed.x = itsSpeedX;
    itsSpeed.y = itsSpeedY;

    // The spin runs around z at itsSpinSpeed, clockwise or counter-clockwise with equal chance.
    itsSpin.z = itsSpinSpeed * ((Random.value < 0.5f) ? -1 : 1);
  }

  // ------------------------------------------
  void Update() {

    if (itsActiveFlag) {

      itsSpeedX *= 1f - 0.1f * Time.deltaTime;
      itsSpeedY -= 0.5f * Time.deltaTime; // gravity

      itsSpeed.x = itsSpeedX; 
      itsSpeed.y = itsSpeedY; 

      itsTransform.Translate(itsSpeed * Time.deltaTime, Space.World);
      itsTransform.Rotate(itsSpin * Time.deltaTime);

    }
    else if (!itsTransform.parent) {

      // The sign term leans toward the centre. At x = 3 it is 0.7 for a sign of +1 and -1.3 for
      // -1, before the random 0.3 to 0.7 scale is applied.
      itsSpeedX = Random.Range(0.3f, 0.7f) * (Mathf.Sign(Random.Range(-1f, 1f)) - itsTransform.position.x * 0.1f);

      itsActiveFlag = true;
      itsStartSignal();
    }      
  }

  // ------------------------------------------
  // Scripting Interface Functions
  // ------------------------------------------
  public void SetDelegate(System.Action theStartSignal) {
    itsStartSignal = theStartSignal;
  }
}
