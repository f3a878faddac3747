/*
 * Cuts the menu sprites out of one atlas texture in Awake and serves them through static getters
 * that read a single static instance. All sprites share a centred pivot, 200 pixels per unit, no
 * extrusion and full-rect meshes. Only the frame also gets a border. The getters need Awake to
 * have run on some instance, and the last provider to wake replaces any earlier one.
 */
using UnityEngine;

public class MenuSpriteProvider: MonoBehaviour
{
	[SerializeField] private Texture2D itsBaseTexture;
	private Sprite[] itsMenuGuides = new Sprite[3];
	private Sprite[] itsDigits = new Sprite[12];
	private Sprite[] itsDialSprites = new Sprite[6];
	private Sprite[] itsToggleParts = new Sprite[2];
	private Sprite   itsMenuBall;
	private Sprite   itsTitleLabel;
	private Sprite   itsScoreLabel;
	private Sprite   itsFrame;
	private Sprite   itsSubSwitch;
	private Sprite[] itsMenuIcon = new Sprite[3];
	private Sprite[] itsHelpButton = new Sprite[2];
	private static MenuSpriteProvider itsInstance;
	
	private void Awake()
	{
		Vector2 theFocus = new Vector2(0.5f, 0.5f);
		// At 200 pixels per unit, a 64-pixel-wide guide spans 0.32 world units, half of what it
		// would span at 100.
		float thePPU = 100f*2f;
		uint theExtrude = 0;
		SpriteMeshType theMesh = SpriteMeshType.FullRect;
		Rect theRect;
		// The border is 10 pixels on each of left, bottom, right and top. Only the 28x28 frame
		// uses it, which leaves an 8x8 centre to stretch.
		Vector4 theBorder = new Vector4(10, 10, 10, 10);
		itsInstance = this;
		
		// The three 64x32 guide cells sit side by side on the bottom row at x 0, 64 and 128.
		itsMenuGuides[0] = Sprite.Create(itsBaseTexture, new Rect(0, 0, 64, 32), theFocus, thePPU, theExtrude, theMesh);
		itsMenuGuides[1] = Sprite.Create(itsBaseTexture, new Rect(64, 0, 64, 32), theFocus, thePPU, theExtrude, theMesh);
		itsMenuGuides[2] = Sprite.Create(itsBaseTexture, new Rect(128, 0, 64, 32), theFocus, thePPU, theExtrude, theMesh);
		for(int i=0; i<12; ++i) {
			// There are twelve 32x44 cells on a 40-pixel pitch from x 4 at y 336: cell 0 spans x 4
			// to 36 and cell 11 starts at x 444.
			theRect = new Rect(4+i*40, 336, 32, 44);
			itsDigits[i] = Sprite.Create(itsBaseTexture, theRect, theFocus, thePPU, theExtrude, theMesh);
		}
		// The dial set is one 100x100 cell, one 20x20 cell, one 28x100 strip and three 36x36 cells
		// stacked 40 pixels apart at x 134.
		itsDialSprites[0] = Sprite.Create(itsBaseTexture, new Rect(2, 386, 100, 100), theFocus, thePPU, theExtrude, theMesh);
		itsDialSprites[1] = Sprite.Create(itsBaseTexture, new Rect(2, 490, 20, 20), theFocus, thePPU, theExtrude, theMesh);
		itsDialSprites[2] = Sprite.Create(itsBaseTexture, new Rect(104, 386, 28, 100), theFocus, thePPU, theExtrude, theMesh);
		itsDialSprites[3] = Sprite.Create(itsBaseTexture, new Rect(134, 466, 36, 36), theFocus, thePPU, theExtrude, theMesh);
		itsDialSprites[4] = Sprite.Create(itsBaseTexture, new Rect(134, 426, 36, 36), theFocus, thePPU, theExtrude, theMesh);
		itsDialSprites[5] = Sprite.Create(itsBaseTexture, new Rect(134, 386, 36, 36), theFocus, thePPU, theExtrude, theMesh);
		itsToggleParts[0] = Sprite.Create(itsBaseTexture, new Rect(176, 388, 32, 32), theFocus, thePPU, theExtrude, theMesh);
		itsToggleParts[1] = Sprite.Create(itsBaseTexture, new Rect(184, 436, 16, 16), theFocus, thePPU, theExtrude, theMesh);
		// Three 60x60 icons sit on a 64-pixel pitch in the row at y 34, just above the guide row.
		itsMenuIcon[0] = Sprite.Create(itsBaseTexture, new Rect(2, 34, 60, 60), theFocus, thePPU, theExtrude, theMesh);
		itsMenuIcon[1] = Sprite.Create(itsBaseTexture, new Rect(66, 34, 60, 60), theFocus, thePPU, theExtrude, theMesh);
		itsMenuIcon[2] = Sprite.Create(itsBaseTexture, new Rect(130, 34, 60, 60), theFocus, thePPU, theExtrude, theMesh);
		// Both help-button cells are 60 high on the row at y 98. The first is 124 wide and the
		// second is 60.
		itsHelpButton[0] = Sprite.Create(itsBaseTexture, new Rect(2, 98, 124, 60), theFocus, thePPU, theExtrude, theMesh);
		itsHelpButton[1] = Sprite.Create(itsBaseTexture, new Rect(130, 98, 60, 60), theFocus, thePPU, theExtrude, theMesh);
		itsMenuBall = Sprite.Create(itsBaseTexture, new Rect(2, 162, 124, 124), theFocus, thePPU, theExtrude, theMesh);
		// The two 256x64 labels stack in the right half of the atlas, with the title at y 448
		// above the score at y 384.
		itsTitleLabel = Sprite.Create(itsBaseTexture, new Rect(256, 448, 256, 64), theFocus, thePPU, theExtrude, theMesh);
		itsScoreLabel = Sprite.Create(itsBaseTexture, new Rect(256, 384, 256, 64), theFocus, thePPU, theExtrude, theMesh);
		itsFrame = Sprite.Create(itsBaseTexture, new Rect(226, 482, 28, 28), theFocus, thePPU, theExtrude, theMesh, theBorder);
		itsSubSwitch = Sprite.Create(itsBaseTexture, new Rect(176, 472, 32, 24), theFocus, thePPU, theExtrude, theMesh);
	}
	
	/// <summary>
	/// Each array getter returns the stored array itself, so writing into it changes what every
	/// later caller receives.
	/// </summary>
	public static Sprite[] GetMenuGuideTable() { return itsInstance.itsMenuGuides; }
	public static Sprite[] GetDigitTable() { return itsInstance.itsDigits; }
	public static Sprite[] GetDialTable() { return itsInstance.itsDialSprites; }
	public static Sprite[] GetToggleTable() { return itsInstance.itsToggleParts; }
	public static Sprite[] GetMenuIcon() { return itsInstance.itsMenuIcon; }
	public static Sprite[] GetHelpButton() { return itsInstance.itsHelpButton; }
	public static Sprite GetMenuBall() { return itsInstance.itsMenuBall; }
	public static Sprite GetTitleLabel() { return itsInstance.itsTitleLabel; }
	public static Sprite GetScoreLabel() { return itsInstance.itsScoreLabel; }
	public static Sprite GetFrame() { return itsInstance.itsFrame; }
	public static Sprite GetSubSwitch() { return itsInstance.itsSubSwitch; }
}
