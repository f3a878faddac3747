/*
 * Start and Update have empty bodies, so this component does nothing.
 */
using UnityEngine;

public class StarSpriteSetup : MonoBehaviour {

  //-------------------------------------------
  // Private Functions
  private void Start() {
    
  }

  private void Update() {
    
  }
}
