/*
 * After a one-second wait, bobs this object's local height by 0.01 on a sine at 3 radians per
 * second while it has a parent. Once it has no parent, it releases its children and destroys
 * itself.
 */
using UnityEngine;
using System.Collections;

public class TentacleSwinger : MonoBehaviour {

//-------------------------------------------
// Private Functions
IEnumerator Start() {
  Transform theTransform = transform;

  Vector3 theLocalPosition = Vector3.zero;

  yield return new WaitForSeconds(1f);

  while (theTransform.parent) {
    theLocalPosition.y = 0.01f * Mathf.Sin(Time.time * 3f);
    theTransform.localPosition = theLocalPosition;

    yield return null;
  }

  theTransform.DetachChildren();

  Destroy(this.gameObject);
}
}
