using UnityEngine;

namespace MivoDor
{
	/// <summary>
	/// The mouse cursor shown while the mouse is over an object.
	/// </summary>
	public class CursorChange : BaseData
	{
		[ORKEditorHelp("Cursor Texture", "The texture of the cursor.", "")]
		public AssetSource<Texture2D> texture = new AssetSource<Texture2D>();

		[ORKEditorHelp("Hot Spot", "The point of the texture that is the cursor position.", "")]
		public Vector2 hotSpot = Vector2.zero;

		/// <summary>
		/// Initializes a new instance of the <see cref="MivoDor.CursorChange"/> class.
		/// </summary>
		public CursorChange()
		{
		}

		/// <summary>
		/// Shows the cursor texture at its hot spot.
		/// </summary>
		public void Show()
		{
			Cursor.SetCursor(this.texture, this.hotSpot, CursorMode.Auto);
		}
	}
}
