/*
 * Adds an optional custom position to the base choice skin: SetSkin applies the base skin first,
 * then sets the content's CustomPosition when enabled.
 */
using UnityEngine;

namespace MivoDor.UI
{
	/// <summary>
	/// Place custom choice skin.
	/// </summary>
	public class PlaceCustomChoiceSkin : CustomChoiceSkin
	{
        //settings (mcd = generated settings mark)
        /***mcd***/ //container

		[ORKEditorHelpAttribute("Use Custom Position", "Use a custom position (and optional size) for this choice button.\n" +
			"Please note that this will make them unselectable via input in GUI boxes using 'Circle' choice mode with radial selection, " +
			"unless using mouse/touch input to directly click on them (or using hover select).", "")]
		[ORKEditorInfoAttribute(labelText = "Custom Position")]
		public bool useCustomPosition = false;
		
		[ORKEditorLayoutAttribute("useCustomPosition", true, endCheckGroup = true, autoInit = true)]
		public ChoicePositionSetting customPosition;

		/***mcd***/ //endcontainer
        //end/settings
		
		public override void SetSkin(ChoiceContent content)
		{
			base.SetSkin(content);
			
			// When disabled, CustomPosition is left as it was on the content, not cleared.
			if (this.useCustomPosition)
			{
				content.CustomPosition = this.customPosition;
			}
		}
	}
}
