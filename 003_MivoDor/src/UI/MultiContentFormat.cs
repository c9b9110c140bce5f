namespace MivoDor.UI
{
	using UnityEngine;
	
	/// <summary>
	/// Multicontent format.
	/// </summary>
	public class MultiContentFormat
	{
		/// <summary>
		/// The original format.
		/// </summary>
		public TextFormat oldFormat;

		/// <summary>
		/// The new format.
		/// </summary>
		public TextFormat newFormat;

		/// <summary>
		/// The reset format.
		/// </summary>
		public TextFormat defaultFormat;

		/// <summary>
		/// The original alignment.
		/// </summary>
		public TextAlignment oldAlignment;

		/// <summary>
		/// The new alignment.
		/// </summary>
		public TextAlignment newAlignment;

		/// <summary>
		/// The reset alignment.
		/// </summary>
		public TextAlignment defaultAlignment;

		/// <summary>
		/// The original vertical alignment.
		/// </summary>
		public VerticalTextAlignment oldVAlignment;
		
		/// <summary>
		/// The new vertical alignment.
		/// </summary>
		public VerticalTextAlignment newVAlignment;

		/// <summary>
		/// The reset vertical alignment.
		/// </summary>
		public VerticalTextAlignment defaultVAlignment;

		
		/// <summary>
		/// Creates a new instance of the <see cref="MultiContentFormat"/>
		/// class.
		/// </summary>
		/// <param name="textFormat">The text format.</param>
		/// <param name="alignment">The horizontal alignment.</param>
		/// <param name="vAlignment">The vertical alignment.</param>
		public MultiContentFormat(TextFormat textFormat,
			TextAlignment alignment, VerticalTextAlignment vAlignment)
		{
			// All three formats start from the same value, so old, new and the reset format agree
			// until a change alters one of them.
			this.oldFormat = textFormat;
			this.newFormat = textFormat;
			this.defaultFormat = textFormat;

			// Alignments follow the same rule. Horizontal and vertical alignment both begin equal
			// in all three slots, and the default slot keeps the starting value.
			this.oldAlignment = alignment;
			this.newAlignment = alignment;
			this.defaultAlignment = alignment;

			this.oldVAlignment = vAlignment;
			this.newVAlignment = vAlignment;
			this.defaultVAlignment = vAlignment;
		}

	}
}
