using UnityEngine;

namespace MivoDor
{
	/// <summary>
	/// A name and icon, e.g. of a slot title.
	/// </summary>
	public class TextImageContent : BaseData
	{
		[ORKEditorHelp("Name", "The name of the content.", "")]
		[ORKEditorInfo(expandWidth = true)]
		public string name = "";

		[ORKEditorHelp("Icon", "The icon of the content.", "")]
		public AssetSource<Texture> icon = new AssetSource<Texture>();

		/// <summary>
		/// Initializes a new instance of the <see cref="MivoDor.TextImageContent"/> class.
		/// </summary>
		public TextImageContent()
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="MivoDor.TextImageContent"/> class.
		/// </summary>
		/// <param name="name">The name.</param>
		public TextImageContent(string name)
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
		/// Gets the icon.
		/// </summary>
		/// <returns>The icon.</returns>
		public Texture GetIcon()
		{
			return this.icon;
		}
	}
}
