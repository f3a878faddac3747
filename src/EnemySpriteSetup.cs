/*
 * Assigns the enemy sprite from GameSpriteProvider once at start, then removes this component.
 */
using UnityEngine;

public class EnemySpriteSetup : MonoBehaviour {

//-------------------------------------------
// Private Functions
void Start() {
  GetComponent<SpriteRenderer>().sprite = GameSpriteProvider.GetEnemy();

  Destroy(this);
}
}
