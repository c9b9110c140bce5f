namespace MivoDor.UI
{
	using System;

	using UnityEngine;

	/// <summary>
	/// Header texts
	/// </summary>
	public class HeaderTexts : BaseData
	{
		/// <summary>
		/// Content text.
		/// </summary>
		[ORKEditorHelp("Content Text",
			 "The header text displayed above the content of the" +
			 " choices.", "")]
		[ORKEditorInfo(labelText = "Content Text",
			 text = "The header text displayed above the content of the"+
			 " choices.",isTextArea=true,endFoldout=true)]
		[ORKEditorArray(ORKDataType.String)]
		[ORKEditorLayout("useHeaders", true, autoInit = true, 
			autoLangSize = true)]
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
		[ORKEditorLayout(autoInit=true, autoLangSize = true)]
		public string[] info;

		/// <summary>
		/// Icon size.
		/// </summary>
		[ORKEditorLayout("setIconSize",true,endCheckGroup=true,endGroups=2,
			 autoInit = true)]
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
			 "Set a different icon size for this header.", "")]
		[ORKEditorInfo(separator = true,labelText="Icon Size")]
		public bool setIconSize = false;


		/// <summary>
		/// Creates a new instance of <see cref="HeaderTexts"/>.
		/// </summary>
		public HeaderTexts()
		{}

		/// <summary>
		/// Gets a new instance of <see cref="HeaderContent"/> with the
		/// current <see cref="HeaderTexts"/> texts.
		/// </summary>
		/// <returns>The header content object.</returns>
		public HeaderContent GetContent()
		{
			// When headers are off, null is returned rather than an empty header, so callers must
			// check for null before using the result.
			if(this.useHeaders)
			{
				// Both arrays are indexed by the current language. Each needs an entry for every
				// language index, or this line throws.
				HeaderContent temp = new HeaderContent(
					this.content[ORK.Game.Language],
					this.info[ORK.Game.Language]
				);
				// Without the flag the header keeps its own icon size. iconSize is only applied
				// when an override is requested.
				if(this.setIconSize)
				{
					temp.IconSize=iconSize;
				}
				return temp;
			}
			return null;
		}
	}
}
