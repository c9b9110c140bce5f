using UnityEngine;

namespace MivoDor
{
	/// <summary>
	/// An icon (one per language).
	/// </summary>
	public class IconInfo : BaseData
	{
		/// <summary>
		/// The icon.
		/// </summary>
		[ORKEditorHelp("Icon", "Select the icon.", "")]
		public AssetSource<Texture> icon = new AssetSource<Texture>();

		/// <summary>
		/// Initializes a new instance of the <see cref="MivoDor.IconInfo"/> class.
		/// </summary>
		public IconInfo()
		{
		}
	}
}
