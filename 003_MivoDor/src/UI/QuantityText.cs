/*
 * Builds the info text for a shortcut's quantity from per-language templates, indexed by
 * ORK.Game.Language. Separate templates for quantities of 0 and 1 are optional and, when enabled,
 * take precedence over the general template. The general template defaults to "%" in every
 * language, so by default the result is only the formatted quantity. Each template has its name,
 * short name, description, icon code and quantity placeholders replaced with values taken from the
 * shortcut.
 */
using UnityEngine;

using MivoDor;

namespace MivoDor.UI
{
	/// <summary>
	/// Quantity text.
	/// </summary>
	[System.Serializable]
	public class QuantityText : BaseData
	{
		/// <summary>
		/// The quantity text zero.
		/// </summary>
		[ORKEditorHelp("Quantity Text (0)", "The quantity text used to display quantities of 0 in info texts.", "")]
		[ORKEditorInfo("Quantity Text (0)", "The quantity text used to display quantities of 0 in info texts.", "",
		                endFoldout = true, isTextArea = true,
		                label = new string[] {"%n = name, %sn = short name, %d = description, %i = icon, % = quantity"})]
		[ORKEditorArray(ORKDataType.Localization)]
		[ORKEditorLayout("useQuantityZeroText", true, autoInit = true, endCheckGroup = true, autoLangSize = true)]
		public string[] quantityTextZero;
		/// <summary>
		/// The quantity text one.
		/// </summary>
		[ORKEditorHelp("Quantity Text (1)", "The quantity text used to display quantities of 1 in info texts.", "")]
		[ORKEditorInfo("Quantity Text (1)", "The quantity text used to display quantities of 1 in info texts.", "",
		                endFoldout = true, isTextArea = true,
		                label = new string[] {"%n = name, %sn = short name, %d = description, %i = icon, % = quantity"})]
		[ORKEditorArray(ORKDataType.Localization)]
		[ORKEditorLayout("useQuantityOneText", true, autoInit = true, endCheckGroup = true, autoLangSize = true)]
		public string[] quantityTextOne;

		/// <summary>
		/// If this uses the quantity zero text.
		/// </summary>
		[ORKEditorHelp("Use Quantity 0 Text", "Use a different text when displaying quantities of 0.", "")]
		public bool useQuantityZeroText = false;
		/// <summary>
		/// If this uses the quantity one text.
		/// </summary>
		[ORKEditorHelp("Use Quantity 1 Text", "Use a different text when displaying quantities of 1.", "")]
		public bool useQuantityOneText = false;
		/// <summary>
		/// The quantity text.
		/// </summary>
		[ORKEditorHelp("Quantity Text", "The quantity text used to display quantities in info texts.", "")]
		[ORKEditorInfo("Quantity Text", "The quantity text used to display quantities in info texts.", "",
		                endFoldout = true, isTextArea = true,
		                label = new string[] {"%n = name, %sn = short name, %d = description, %i = icon, % = quantity"})]
		[ORKEditorArray(ORKDataType.Localization)]
		public string[] quantityText = ArrayHelper.CreateArray(ORK.Languages.Count, "%");


		/// <summary>
		/// Initializes a new instance of the <see cref="MivoDor.UI.QuantityText"/> class.
		/// </summary>
		public QuantityText()
		{
		}


		/// <summary>
		/// Get the quantity text.
		/// </summary>
		/// <param name="shortcut">Shortcut.</param>
		public string GetText(IShortcut shortcut)
		{
			// A negative quantity is treated as 1. For example, a quantity of -1 selects the
			// 1-text if it is enabled and is formatted as 1, so the 0-text can only match an
			// actual quantity of 0.
			int Quantity = shortcut.Quantity < 0 ? 1 : shortcut.Quantity;

			if(this.useQuantityOneText == true && Quantity == 1)
			{
				// The bare "%" is replaced last because it would otherwise consume the leading %
				// of "%n", "%sn", "%d" and "%i" before those placeholders are substituted.
				return quantityTextOne[ORK.Game.Language]
					.Replace("%n", shortcut.GetName())
						.Replace("%sn", shortcut.GetShortName())
						.Replace("%d", shortcut.GetDescription())
						.Replace("%i", shortcut.GetIconTextCode())
						.Replace("%", shortcut.FormatQuantity(Quantity));
			}
			else if(this.useQuantityZeroText == true && Quantity == 0)
			{
				// This is reached only when the 0-text is enabled and the quantity is exactly 0.
				return quantityTextZero[ORK.Game.Language]
					.Replace("%n", shortcut.GetName())
						.Replace("%sn", shortcut.GetShortName())
						.Replace("%d", shortcut.GetDescription())
						.Replace("%i", shortcut.GetIconTextCode())
						.Replace("%", shortcut.FormatQuantity(Quantity));
			}
			// Fallback for every other quantity, and for 0 or 1 when their own texts are disabled.
			// For example, a quantity of 5 with the default "%" yields only FormatQuantity(5).
			return quantityText[ORK.Game.Language]
					.Replace("%n", shortcut.GetName())
						.Replace("%sn", shortcut.GetShortName())
						.Replace("%d", shortcut.GetDescription())
						.Replace("%i", shortcut.GetIconTextCode())
						.Replace("%", shortcut.FormatQuantity(Quantity));
		}
	}
}
