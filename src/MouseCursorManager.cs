using UnityEngine;

/// <summary>
/// Shows the cursor texture for the target type under the pointer: 0 plain, 1 over a clickable
/// target.
/// </summary>
public class MouseCursorManager : MonoBehaviour
{
	[SerializeField] private Texture2D[] itsCursorTexture;
	[SerializeField] private Vector2 itsHotSpot;

	public void SetCursor(int theType)
	{
		Cursor.SetCursor(itsCursorTexture[theType], itsHotSpot, CursorMode.Auto);
	}
}
