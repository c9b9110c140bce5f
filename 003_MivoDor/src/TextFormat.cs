using UnityEngine;

namespace MivoDor
{
	/// <summary>
	/// The format of a text: font, colors, shadow and outline. A value type, so a copy can be
	/// changed without changing the settings it was taken from.
	/// </summary>
	public struct TextFormat
	{
		/// <summary>
		/// The font, null for the default font.
		/// </summary>
		public Font font;

		/// <summary>
		/// The font size.
		/// </summary>
		public int fontSize;

		/// <summary>
		/// The font style.
		/// </summary>
		public FontStyle fontStyle;

		/// <summary>
		/// The color of the text (colors ID).
		/// </summary>
		public int colorID;

		/// <summary>
		/// The text has a shadow.
		/// </summary>
		public bool showShadow;

		/// <summary>
		/// The color of the shadow (colors ID).
		/// </summary>
		public int shadowColorID;

		/// <summary>
		/// The offset of the shadow.
		/// </summary>
		public Vector2 shadowOffset;

		/// <summary>
		/// The text has an outline.
		/// </summary>
		public bool showOutline;

		/// <summary>
		/// The color of the outline (colors ID).
		/// </summary>
		public int outlineColorID;

		/// <summary>
		/// The offset of the outline.
		/// </summary>
		public Vector2 outlineOffset;

		/// <summary>
		/// Gets the color of the text.
		/// </summary>
		/// <returns>The color.</returns>
		public Color GetTextColor()
		{
			return TextFormat.GetColor(this.colorID);
		}

		/// <summary>
		/// Gets the color of the shadow.
		/// </summary>
		/// <returns>The color.</returns>
		public Color GetShadowColor()
		{
			return TextFormat.GetColor(this.shadowColorID);
		}

		/// <summary>
		/// Gets the color of the outline.
		/// </summary>
		/// <returns>The color.</returns>
		public Color GetOutlineColor()
		{
			return TextFormat.GetColor(this.outlineColorID);
		}

		private static Color GetColor(int id)
		{
			return id >= 0 && id < ORK.Colors.Count ? ORK.Colors.Get(id).color : Color.white;
		}
	}
}
