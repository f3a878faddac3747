/*
 * Cuts the game's sprites out of one shared texture in Awake and hands them out through static
 * getters that read the last instance to wake. Every sprite uses a centred pivot, 200 pixels per
 * unit, no extrusion and a full-rect mesh. Callers must run after this Awake, because until then
 * the static instance is null.
 */
using UnityEngine;

//-------------------------------------------------------------------- GameSpriteProvider

public class GameSpriteProvider : MonoBehaviour
{
	[SerializeField] private Texture2D itsBaseTexture;

	private Sprite itsCannon;
	private Sprite itsBossBody;
	private Sprite itsBossTrunk;
	private Sprite itsTentacle;
	private Sprite itsStar;
	private Sprite itsEnemy;

	//-------------------------------------------------------
	private Sprite[] itsLabels = new Sprite[5];
	private Sprite[] itsDigits = new Sprite[12];

	//-------------------------------------------------------

	private static GameSpriteProvider itsInstance;

	//-------------------------------------------------------
	private void Awake()
	{
		var anchor = new Vector2( 0.5f, 0.5f );
		// At 200 pixels per unit, a 64-pixel sprite such as the cannon spans 0.32 world units.
		var pix    = 200.0f;
		var extr   = 0u;
		var meshT  = SpriteMeshType.FullRect;

		itsInstance = this;
		itsCannon   =
			Sprite.Create( itsBaseTexture, new Rect( 2,  190, 64, 64 ), anchor, pix, extr, meshT );
		itsBossBody =
			Sprite.Create( itsBaseTexture, new Rect( 70, 223, 64, 32 ), anchor, pix, extr, meshT );
		itsBossTrunk =
			Sprite.Create( itsBaseTexture, new Rect( 69, 212, 32,
			                                         10 ), anchor, pix, extr, meshT );
		itsTentacle =
			Sprite.Create( itsBaseTexture, new Rect( 102, 212, 10,
			                                         10 ), anchor, pix, extr, meshT );
		itsStar =
			Sprite.Create( itsBaseTexture, new Rect( 69,  189, 22, 22 ), anchor, pix, extr, meshT );
		itsEnemy =
			Sprite.Create( itsBaseTexture, new Rect( 137, 223, 32, 32 ), anchor, pix, extr, meshT );

		// UiSetup reads the label slots by index: 0 to 3 are its four first labels, and 4 is the
		// second label of the score, invasion and crash rows.
		itsLabels[0] =
			Sprite.Create
				( itsBaseTexture, new Rect( 2, 42, 196, 36 ), anchor, pix, extr, meshT );
		itsLabels[1] =
			Sprite.Create
				( itsBaseTexture, new Rect( 2,  2, 76, 36 ), anchor, pix, extr, meshT );
		itsLabels[2] =
			Sprite.Create
				( itsBaseTexture, new Rect( 82, 2, 76, 36 ), anchor, pix, extr, meshT );
		itsLabels[3] =
			Sprite.Create
				( itsBaseTexture, new Rect( 162, 2, 76, 36 ), anchor, pix, extr, meshT );
		itsLabels[4] =
			Sprite.Create
				( itsBaseTexture, new Rect( 242, 2, 12, 36 ), anchor, pix, extr, meshT );

		// Ten cells 22 pixels wide sit on a 24-pixel stride, so i = 0 starts at x 1 and i = 9 at x
		// 217, with a 2-pixel gap between cells.
		for( var i = 0; i < 10; i++ ) {
			var rect = new Rect( 1 + i * 24, 82, 22, 36 );
			itsDigits[i] = Sprite.Create( itsBaseTexture, rect, anchor, pix, extr, meshT );
		}

		// Slots 10 and 11 come from a separate area and fill out the twelve-entry table that
		// UiSetup passes to each NumberDisplay.
		itsDigits[10] =
			Sprite.
				Create( itsBaseTexture, new Rect( 201, 42, 22, 36 ), anchor, pix, extr, meshT );
		itsDigits[11] =
			Sprite.
				Create( itsBaseTexture, new Rect( 225, 42, 22, 36 ), anchor, pix, extr, meshT );
	}

	//--------------------------------------------------------
	public static Sprite GetCannon()     { return itsInstance.itsCannon; }
	public static Sprite GetBossBody()   { return itsInstance.itsBossBody; }
	public static Sprite GetBossTrunk()  { return itsInstance.itsBossTrunk; }
	public static Sprite GetTentacle()   { return itsInstance.itsTentacle; }
	public static Sprite GetStar()       { return itsInstance.itsStar; }
	public static Sprite GetEnemy()      { return itsInstance.itsEnemy; }

	/// <summary>
	/// Both table getters return the provider's own arrays, so a change made by one caller is seen
	/// by all the others.
	/// </summary>
	public static Sprite[] GetLabelTable() { return itsInstance.itsLabels; }
	public static Sprite[] GetDigitTable() { return itsInstance.itsDigits; }
}
