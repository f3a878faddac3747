/*
 * Turns a grayscale mask into alpha by setting each pixel's alpha to 255 minus its red channel, so
 * dark mask pixels become opaque and light ones transparent. MakeWhiteTexture pairs that alpha
 * with pure white, while ApplyAlpha keeps the base texture's colours and replaces only their
 * alpha.
 */
using UnityEngine;

public class AlphaTextureUtil
{
	public static Texture2D MakeWhiteTexture(Texture2D theAlphaTexture)
	{
		Texture2D theBaseTexture = new Texture2D(theAlphaTexture.width, theAlphaTexture.height, TextureFormat.RGBA32, false);
		Color32[] theColors = theAlphaTexture.GetPixels32();
		int theCount = theColors.Length;
		Color32 theColor32 = new Color32(255, 255, 255, 255);
		for(int i=0; i<theCount; ++i) {
			// Mask red 0 gives alpha 255, red 255 gives alpha 0, and red 64 gives alpha 191.
			theColor32 .a = (byte)(255-theColors[i].r);
			theColors[i] = theColor32;
		}
		theBaseTexture.SetPixels32(theColors);
		theBaseTexture.Apply();
		return theBaseTexture;
	}

	public static Texture2D ApplyAlpha(Texture2D theBaseTexture, Texture2D theAlphaTexture)
	{
		Texture2D theApplyTexture = new Texture2D(theBaseTexture.width, theBaseTexture.height, TextureFormat.RGBA32, false);
		Color32[] theColors = theBaseTexture.GetPixels32();
		Color32[] theAlphaColors = theAlphaTexture.GetPixels32();
		int theCount = theColors.Length;
		// When the pixel counts differ, for example a 64x64 base with a 32x32 mask, the method
		// returns null instead of a texture.
		if(theAlphaColors.Length == theCount) {
			for(int i=0; i<theCount; ++i) {
				theColors[i].a = (byte)(255-theAlphaColors[i].r);
			}
			theApplyTexture.SetPixels32(theColors);
			theApplyTexture.Apply();
		} else {
			theApplyTexture = null;
		}
		return theApplyTexture;
	}
}
