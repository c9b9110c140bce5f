using UnityEngine;

namespace MivoDor
{
	/// <summary>
	/// The name, short name, description and icon of data in one language.
	/// </summary>
	public class LanguageContent : BaseData
	{
		[ORKEditorHelp("Name", "The name.", "")]
		[ORKEditorInfo(expandWidth = true)]
		public string name = "";

		[ORKEditorHelp("Short Name", "The short name (the name is used if empty).", "")]
		[ORKEditorInfo(expandWidth = true)]
		public string shortName = "";

		[ORKEditorHelp("Description", "The description.", "")]
		[ORKEditorInfo(isTextArea = true)]
		public string description = "";

		[ORKEditorHelp("Icon", "The icon.", "")]
		public Texture icon;

		/// <summary>
		/// Creates empty content.
		/// </summary>
		public LanguageContent()
		{
		}

		/// <summary>
		/// Creates content with a name.
		/// </summary>
		public LanguageContent(string name)
		{
			this.name = name;
		}

		/// <summary>
		/// Gets the name.
		/// </summary>
		public string GetName()
		{
			return this.name;
		}

		/// <summary>
		/// Gets the short name, or the name if there is none.
		/// </summary>
		public string GetShortName()
		{
			return this.shortName != "" ? this.shortName : this.name;
		}

		/// <summary>
		/// Gets the description.
		/// </summary>
		public string GetDescription()
		{
			return this.description;
		}

		/// <summary>
		/// Gets the icon.
		/// </summary>
		public Texture GetIcon()
		{
			return this.icon;
		}

		/// <summary>
		/// Gets name, icon and description as GUI content.
		/// </summary>
		public GUIContent GetContent()
		{
			GUIContent content = new GUIContent(this.name, this.icon);
			content.tooltip = this.description;
			return content;
		}
	}
}
