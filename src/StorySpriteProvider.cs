/*
 * Builds one 996x396 white sprite from an alpha mask in Awake and hands it out through a static
 * getter. ThrowStorySprite lets callers release it once it is no longer needed.
 */
using UnityEngine;

public class StorySpriteProvider : MonoBehaviour
{
	[SerializeField] private Texture2D itsAlphaTexture;
	private Sprite itsStorySprite;
	private static StorySpriteProvider itsInstance;
	
	void Awake()
	{
		Texture2D theBaseTexture = AlphaTextureUtil.MakeWhiteTexture(itsAlphaTexture);
		Vector2 theFocus = new Vector2(0.5f, 0.5f);
		float thePPU = 100f*2f;
		uint theExtrude = 0;
		SpriteMeshType theMesh = SpriteMeshType.FullRect;
		itsInstance = this;
		
		itsStorySprite = Sprite.Create(theBaseTexture, new Rect(2, 50, 996, 396), theFocus, thePPU, theExtrude, theMesh);
	}

	public static Sprite GetStorySprite() { return itsInstance.itsStorySprite; }
	/// <summary>
	/// This clears the sprite reference and then destroys only this component, leaving its
	/// GameObject in place.
	/// </summary>
	public static void ThrowStorySprite() { itsInstance.ThrowAway(); }
	
	private void ThrowAway()
	{
		itsStorySprite = null;
		Destroy(this);
	}
}
