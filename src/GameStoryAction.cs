/*
 * Fades a story sprite in and out. Start loads the sprite; ShowStory raises alpha from 0 to 0.8
 * and HideStory lowers it from 0.8 to 0, both at 2 per second, taking about 0.4 seconds. After
 * hiding, the sprite goes back to StorySpriteProvider and the object is destroyed, so the story
 * can be shown only once.
 */
using UnityEngine;
using System.Collections;

public class GameStoryAction : MonoBehaviour {

  private SpriteRenderer itsRenderer;

  private Color itsColor = Color.white;
  private float itsAlpha;

//-------------------------------------------
// Unity Functions
  void Start() {
    itsRenderer = GetComponent<SpriteRenderer>();

    itsRenderer.sprite = StorySpriteProvider.GetStorySprite();
  }

//-------------------------------------------
// Scripting Interface Functions
  public void ShowStory() {
    itsAlpha = 0;
    itsColor.a = itsAlpha;
    itsRenderer.color = itsColor;

    itsRenderer.enabled = true;

    StartCoroutine(ShowStorySequence());
  }

  IEnumerator ShowStorySequence() {

    yield return null;

    // The 0.79 test together with the 0.8 cap ends the loop on the frame alpha reaches 0.8.
    while (itsAlpha < 0.79f) {
      itsAlpha = Mathf.Min(itsAlpha + 2f * Time.deltaTime, 0.8f);
      itsColor.a = itsAlpha;
      itsRenderer.color = itsColor;

      yield return null;
    }
  }

  public void HideStory() {
    itsAlpha = 0.8f;
    itsColor.a = itsAlpha;
    itsRenderer.color = itsColor;

    StartCoroutine(HideStorySequence());
  }

  IEnumerator HideStorySequence() {

    yield return null;

    // Stops once alpha is at or below 0.01; the Max keeps it from going negative.
    while (0.01f < itsAlpha) {
      itsAlpha = Mathf.Max(itsAlpha - 2f * Time.deltaTime, 0);
      itsColor.a = itsAlpha;
      itsRenderer.color = itsColor;

      yield return null;
    }

    itsRenderer.enabled = false;

    StorySpriteProvider.ThrowStorySprite();

    Destroy(this.gameObject);
  }
}
