/*
 * Plays the title. Start turns the alpha texture white, cuts it into four 128-pixel quadrant
 * sprites for the child planes, and starts a sequence. That sequence plays the opening sound,
 * fades the planes out in red, and then destroys the sprites, the texture and the object itself.
 */
using UnityEngine;
using System.Collections;

public class GameTitleAction : MonoBehaviour {
  [SerializeField] Texture2D itsAlphaTexture = null;

  Sprite[] itsSprite = new Sprite[4];
  SpriteRenderer[] itsRenderer = new SpriteRenderer[4];

  Texture2D itsTexture;

//-------------------------------------------
// Scripting Interface Functions
  void Start () {
    Transform theTransform = transform;

    Vector2 thePivot = new Vector2(0.5f, 0.5f);
    float theUnit = 150f;
    SpriteMeshType theMeshType = SpriteMeshType.FullRect;

    // Order is top-left, top-right, bottom-left, bottom-right, because sprite rects count y from
    // the bottom of the texture. The texture must be at least 256 pixels square.
    Rect[] theRect = new Rect[] {
      new Rect(  0, 128, 128, 128), 
      new Rect(128, 128, 128, 128), 
      new Rect(  0,   0, 128, 128), 
      new Rect(128,   0, 128, 128)
    };

    string[] thePlaneName = new string[] {
      "TitlePlane0", "TitlePlane1", "TitlePlane2", "TitlePlane3"
    };

    itsTexture = AlphaTextureUtil.MakeWhiteTexture(itsAlphaTexture);

    for (int i = 0; i < 4; i++) {
      itsSprite[i] = Sprite.Create(itsTexture, theRect[i], thePivot, theUnit, 0, theMeshType);
      itsRenderer[i] = theTransform.Find(thePlaneName[i]).GetComponent<SpriteRenderer>();

      itsRenderer[i].sprite = itsSprite[i];
    }

    StartCoroutine(OpeningSequence());
  }

  IEnumerator OpeningSequence() {
    float theAlpha   = 1f;
    var theColor = new Color(1f, 0f, 0f, 1f);

    yield return new WaitForSeconds(0.05f);

    AudioClipPlayer.PlayOpening();

    yield return new WaitForSeconds(1.2f);

    while (0f < theAlpha) {
      // Alpha falls by 4 per second, about 0.25 seconds from 1 to 0. On the frame it reaches zero
      // the renderers are disabled instead of tinted.
      theAlpha -= 4f * Time.deltaTime;

      if (0f < theAlpha) {
        theColor.a = theAlpha;
        itsRenderer[0].color = theColor;
        itsRenderer[1].color = theColor;
        itsRenderer[2].color = theColor;
        itsRenderer[3].color = theColor;
      }
      else {
        itsRenderer[0].enabled = false;
        itsRenderer[1].enabled = false;
        itsRenderer[2].enabled = false;
        itsRenderer[3].enabled = false;

        break;
      }

      yield return null;
    }

    yield return null;

    // Sprites and textures created at runtime are not freed along with the object, so they are
    // destroyed explicitly.
    Destroy(itsSprite[0]);
    Destroy(itsSprite[1]);
    Destroy(itsSprite[2]);
    Destroy(itsSprite[3]);

    Destroy(itsTexture);

    Destroy(this.gameObject);
  }
}
