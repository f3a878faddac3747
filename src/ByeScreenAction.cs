/*
 * At start, turns the alpha texture white, wraps the whole texture in one sprite with a centred
 * pivot at 200 pixels per unit, and shows it on this object's SpriteRenderer.
 */
using UnityEngine;

public class ByeScreenAction : MonoBehaviour {
  [SerializeField] Texture2D itsAlphaTexture = null;

  //-------------------------------------------
  // Private Functions
  void Start () {
    Texture2D theTexture = AlphaTextureUtil.MakeWhiteTexture(itsAlphaTexture);

    Rect     theRect  = new Rect(0, 0, theTexture.width, theTexture.height);
    Vector2  thePivot = new Vector2(0.5f, 0.5f);
    float    theUnit  = 200f;
    SpriteMeshType theMeshType = SpriteMeshType.FullRect;


    Sprite theSprite = Sprite.Create(theTexture, theRect, thePivot, theUnit, 0, theMeshType);

    GetComponent<SpriteRenderer>().sprite = theSprite;
  }
}
