namespace MivoDor.UI
{
	using System;

	using UnityEngine;
	
	/// <summary>
	/// Header text data.
	/// </summary>
	public class TitleHeaderTexts : BaseData
	{
		/// <summary>
		/// The header title.
		/// </summary>
		[ORKEditorHelp("Title Text",
			 "The header text displayed above the title of the" +
			 " choices.", "")]
		[ORKEditorInfo(labelText = "Title Text",
			 text =	"The header text displayed above the title of the" +
			 " choices.", isTextArea = true,endFoldout=true)]
		[ORKEditorArray(ORKDataType.String)]
		[ORKEditorLayout("useHeaders", true,autoInit = true,
			 autoLangSize = true)]
		public string[] title;

		/// <summary>
		/// Content text.
		/// </summary>
		[ORKEditorHelp("Content Text",
			 "The header text displayed above the content of the" +
			 " choices.", "")]
		[ORKEditorInfo(labelText = "Content Text",
			 text = "The header text displayed above the content of the" +
			 " choices.", isTextArea = true,endFoldout=true)]
		[ORKEditorArray(ORKDataType.String)]
		[ORKEditorLayout(autoInit = true, autoLangSize = true)]
		public string[] content;

		/// <summary>
		/// Info text.
		/// </summary>
		[ORKEditorHelp("Info Text",
			"The header text displayed above the info of the" +
			" choices.", "")]
		[ORKEditorInfo(labelText = "Info Text",
			 text = "The header text displayed above the info of the" +
			 " choices.", isTextArea = true,endFoldout=true)]
		[ORKEditorArray(ORKDataType.String)]
		[ORKEditorLayout(autoInit = true, autoLangSize = true)]
		public string[] info;

		/// <summary>
		/// Icon size.
		/// </summary>
		[ORKEditorLayout("setIconSize", true, endCheckGroup = true,
			endGroups = 2, autoInit = true)]
		public IconSizeSetting iconSize;

		/// <summary>
		/// Use headers or not.
		/// </summary>
		[ORKEditorHelp("Use Headers", "Display header texts above the" +
			" choices.\nThe used GUI box must also have headers enabled.",
			"")]
		public bool useHeaders = false;

		/// <summary>
		/// Set icon size or not.
		/// </summary>
		[ORKEditorHelp("Set Icon Size",
			"Set a different icon size for choice buttons.", "")]
		[ORKEditorInfo(separator = true, labelText = "Icon Size")]
		public bool setIconSize = false;

		
		/// <summary>
		/// Creates a new instance of <see cref="TitleHeaderTexts"/>.
		/// </summary>
		public TitleHeaderTexts()
		{}
		
		/// <summary>
		/// Gets a new instance of <see cref="HeaderContent"/> with the
		/// current <see cref="TitleHeaderTexts"/> texts.
		/// </summary>
		/// <returns>The header content object.</returns>
		public HeaderContent GetContent()
		{
			// Returns null when headers are disabled, so callers need a null check before using
			// the header content.
			if (this.useHeaders)
			{
				// All three arrays are indexed by the current game language, and one shorter than
				// the language count throws. Arguments go in the order title, content, info.
				HeaderContent temp = new HeaderContent(
					this.title[ORK.Game.Language],
					this.content[ORK.Game.Language],
					this.info[ORK.Game.Language]
				);
				// The icon size is only assigned when the override is set. Otherwise the header
				// content keeps whatever size its constructor gave it.
				if (this.setIconSize)
				{
					temp.IconSize = iconSize;
				}
				return temp;
			}
			return null;
		}
	}
}
