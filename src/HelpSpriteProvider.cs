/*
 * Builds the help screen sprites on demand, four content pages and five page labels, from the
 * texture returned by AlphaTextureUtil.MakeWhiteTexture. The static MakeSprites forwards to the
 * instance registered in Awake and returns true only on the call that does the building. Both
 * getters return null until that first call.
 */
using UnityEngine;

public class HelpSpriteProvider : MonoBehaviour
{
	[SerializeField] private Texture2D itsAlphaTexture;

	private Sprite[] itsHelpContents;
	private Sprite[] itsPageLabels;

	private static HelpSpriteProvider itsInstance;

	// ---------------------------------------------------------------------
	private void Awake()
	{
		itsInstance   = this;
	}

	// ---------------------------------------------------------------------
	public static bool MakeSprites()
	{
		return itsInstance.MakeSpritesI();
	}

	// ---------------------------------------------------------------------
	private bool MakeSpritesI()
	{
		var makeFlag = itsHelpContents == null;

		if( makeFlag ) {
			var texture = AlphaTextureUtil.MakeWhiteTexture( itsAlphaTexture );
			var pivot = new Vector2( 0.5f, 0.5f );

			var pixel      = 100f;
			var pixel2     = 200f;
			var extrude    = 0u;
			var meshType   = SpriteMeshType.FullRect;
			var srcRect    = new Rect( 1, 1649, 698, 398 ) ;

			// ヘルプ本文
			itsHelpContents = new Sprite[4];
			for( int i = 0; i < 4; i++ ) {
				// The pages step down the texture 400 pixels apart, with y at 1649, 1249, 849 and
				// 449, and each page is 398 pixels high.
				srcRect.y = 1649 - i * 400;
				itsHelpContents[i] = 
					Sprite.Create( texture, srcRect, pivot, pixel, extrude, meshType );
			}

			// ヘルプページ名
			itsPageLabels = new Sprite[5];
			srcRect = new Rect( 0f, 0f, 64f, 32f );
			for( int i = 0; i < 4; i++ ) {
				// Labels 0 to 3 sit at x 2, 66, 130 and 194 and are 64 wide; label 4 is a 32-wide
				// cell at x 258. The labels use 200 pixels per unit, while the pages use 100.
				srcRect.x = 2 + i * 64;
				itsPageLabels[i] = 
					Sprite.Create( texture, srcRect, pivot, pixel2, extrude, meshType );
			}

			srcRect.x = 258;
			srcRect.width = 32;
			itsPageLabels[4] =
				Sprite.Create( texture, srcRect, pivot, pixel2, extrude, meshType );
		}

		return makeFlag;
	}

	// ---------------------------------------------------------------------
	public static Sprite[] GetHelpContents() { return itsInstance.itsHelpContents; }
	public static Sprite[] GetPageLabels()      { return itsInstance.itsPageLabels; }

}
