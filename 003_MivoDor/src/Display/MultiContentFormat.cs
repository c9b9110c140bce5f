using UnityEngine;

namespace MivoDor.Display {
		/// <summary>
		/// Multi content format.
		/// </summary>
	public class MultiContentFormat {
		/// <summary>
		/// All three sets start equal; keeping the default copy allows a reset after the old/new
		/// values are changed.
		/// </summary>
		public TextFormat oldFormat, newFormat, defaultFormat;
		public TextAlignment oldAlignment, newAlignment, defaultAlignment;
		public VerticalTextAlignment oldVAlignment, newVAlignment, defaultVAlignment;

		/// <summary>
		/// Initializes a new instance of the <see cref="MivoDor.Display.MultiContentFormat"/> class.
		/// </summary>
		/// <param name="textFormat">Text format.</param>
		/// <param name="alignment">Alignment.</param>
		/// <param name="vAlignment">Vertical alignment.</param>
		public MultiContentFormat(TextFormat textFormat, TextAlignment alignment, VerticalTextAlignment vAlignment) {
			this.oldFormat = textFormat;
			this.newFormat = textFormat;
			this.defaultFormat = textFormat;
			this.oldAlignment = alignment;
			this.newAlignment = alignment;
			this.defaultAlignment = alignment;
			this.oldVAlignment = vAlignment;
			this.newVAlignment = vAlignment;
			this.defaultVAlignment = vAlignment;
		}
	}
}
