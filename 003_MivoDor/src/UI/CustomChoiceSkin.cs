using UnityEngine;

using MivoDor;

namespace MivoDor.UI
{
	/// <summary>
	/// Custom ChoiceSkin settings.
	/// </summary>
	[System.Serializable]
	public class CustomChoiceSkin : BaseData
	{
		/// <summary>
		/// The choice skin.
		/// </summary>
		[ORKEditorLayout("useCustomSkin", true, autoInit = true, endCheckGroup = true)]
		public ChoiceSkin customSkin;
		/// <summary>
		/// The icon size.
		/// </summary>
		[ORKEditorLayout("setIconSize", true, autoInit = true, endCheckGroup = true)]
		public IconSizeSetting iconSize;


		/// <summary>
		/// Use custom skin
		/// </summary>
		[ORKEditorHelp("Use Custom Skin", "Use a different skin for choice buttons.", "")]
		[ORKEditorInfo(labelText = "Custom Skin")]
		public bool useCustomSkin = false;
		/// <summary>
		/// Set the icon size.
		/// </summary>
		[ORKEditorHelp("Set Icon Size", "Set a different icon size for choice buttons.", "")]
		[ORKEditorInfo(labelText = "Icon Size")]
		public bool setIconSize = false;

	
		/// <summary>
		/// Initializes a new instance of the <see cref="MivoDor.UI.CustomChoiceSkin"/> class.
		/// </summary>
		public CustomChoiceSkin()
		{
		}


		/// <summary>
		/// Sets the skin of the content.
		/// </summary>
		/// <param name="content">Content.</param>
		public virtual void SetSkin(ChoiceContent content)
		{
			// Only the enabled settings are written, so a content that already carries its own
			// skin or icon size keeps it when this option is off.
			if(this.useCustomSkin == true)
			{
				// The field is auto-initialized by the editor only while the toggle is on, so it
				// is only read under this check.
				content.CustomSkin = this.customSkin;
			}
			// Icon size is independent of the skin toggle; either can be set without the other.
			if(this.setIconSize == true)
			{
				content.IconSize = this.iconSize;
			}
		}
	}
}
