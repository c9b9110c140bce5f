using UnityEngine;

namespace MivoDor
{
	/// <summary>
	/// A name, description and icon, e.g. of a button.
	/// </summary>
	public class TextImageDescriptionContent : BaseData
	{
		[ORKEditorHelp("Name", "The name of the content.", "")]
		[ORKEditorInfo(expandWidth = true)]
		public string name = "";

		[ORKEditorHelp("Description", "The description of the content.", "")]
		[ORKEditorInfo(isTextArea = true)]
		public string description = "";

		[ORKEditorHelp("Icon", "The icon of the content.", "")]
		public AssetSource<Texture> icon = new AssetSource<Texture>();

		/// <summary>
		/// Initializes a new instance of the <see cref="MivoDor.TextImageDescriptionContent"/> class.
		/// </summary>
		public TextImageDescriptionContent()
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="MivoDor.TextImageDescriptionContent"/> class.
		/// </summary>
		/// <param name="name">The name.</param>
		public TextImageDescriptionContent(string name)
		{
			this.name = name;
		}

		/// <summary>
		/// Gets the name.
		/// </summary>
		/// <returns>The name.</returns>
		public string GetName()
		{
			return this.name;
		}

		/// <summary>
		/// Gets the description.
		/// </summary>
		/// <returns>The description.</returns>
		public string GetDescription()
		{
			return this.description;
		}

		/// <summary>
		/// Gets the name and icon as GUI content.
		/// </summary>
		/// <returns>The GUI content.</returns>
		public GUIContent GetContent()
		{
			return new GUIContent(this.name, (Texture)this.icon);
		}
	}
}
