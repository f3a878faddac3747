/*
 * Builds a white atlas from an alpha mask using AlphaTextureUtil.MakeWhiteTexture, then cuts two
 * labels and twelve digit sprites from it at 100 pixels per unit. It serves them through static
 * getters of the last instance to wake.
 */
using UnityEngine;

public class ResultSpriteProvider : MonoBehaviour
{
	[SerializeField] private Texture2D itsAlphaTexture;
	private Sprite[] itsDigits = new Sprite[12];
	private Sprite itsResultLabel;
	private Sprite itsClearLabel;
	private static ResultSpriteProvider itsInstance;
	
	void Awake()
	{
		Texture2D theBaseTexture = AlphaTextureUtil.MakeWhiteTexture(itsAlphaTexture);
		Vector2 theFocus = new Vector2(0.5f, 0.5f);
		float thePPU = 100f;
		uint theExtrude = 0;
		SpriteMeshType theMesh = SpriteMeshType.FullRect;
		itsInstance = this;
		
		itsResultLabel = Sprite.Create(theBaseTexture, new Rect(2, 110, 170, 48), theFocus, thePPU, theExtrude, theMesh);
		itsClearLabel = Sprite.Create(theBaseTexture, new Rect(2, 62, 240, 44), theFocus, thePPU, theExtrude, theMesh);
		
		Rect theRect;
		// Digits 0 to 4 use the row at y 210, with 28x44 cells on a 32-pixel pitch from x 2.
		for(int i=0; i<5; ++i) {
			theRect = new Rect(2+i*32, 210, 28, 44);
			itsDigits[i] = Sprite.Create(theBaseTexture, theRect, theFocus, thePPU, theExtrude, theMesh);
		}
		// Digits 5 to 11 use the row at y 162. The -158 offset restarts x at 2 for index 5 (-158 +
		// 5×32 = 2) and gives x 194 for index 11.
		for(int i=5; i<12; ++i) {
			theRect = new Rect(-158+i*32, 162, 28, 44);
			itsDigits[i] = Sprite.Create(theBaseTexture, theRect, theFocus, thePPU, theExtrude, theMesh);
		}
		
	}
	
	public static Sprite GetResultLabel() { return itsInstance.itsResultLabel; }
	public static Sprite GetClearLabel() { return itsInstance.itsClearLabel; }
	public static Sprite[] GetDigitTable() { return itsInstance.itsDigits; }
}
