using System;
using UnityEngine;

namespace MivoDor
{
	/// <summary>
	/// An asset loaded from a Resources folder by its path.
	/// </summary>
	public class ResourcesAssetSource<T> : BaseAssetSource where T : UnityEngine.Object
	{
		[ORKEditorHelp("Resources Path", "The path of the asset in a Resources folder, without extension.", "")]
		public string path = "";

		/// <summary>
		/// The asset shown in the editor (not stored).
		/// </summary>
		[NonSerialized]
		[ORKEditorHelp("Asset", "Select the asset; it must be in a Resources folder.", "")]
		public T asset;

		/// <summary>
		/// Creates a source without path.
		/// </summary>
		public ResourcesAssetSource()
		{
		}

		/// <summary>
		/// The asset shown in the editor.
		/// </summary>
		public override UnityEngine.Object EditorAsset
		{
			get { return this.asset; }
			set { this.asset = value as T; }
		}

		/// <summary>
		/// Loads the editor asset from the path.
		/// </summary>
		public override void EditorBefore()
		{
			if(this.asset == null && this.path != "")
			{
				this.asset = Resources.Load<T>(this.path);
			}
		}

		/// <summary>
		/// Takes the Resources path from the asset's path, e.g. "Assets/Art/Resources/Icons/sword.png"
		/// gives "Icons/sword" (an asset outside Resources gives an empty path).
		/// </summary>
		public override void EditorAfter(bool changed, string assetFilename)
		{
			if(changed)
			{
				this.path = "";
				int index = assetFilename != null ? assetFilename.IndexOf("/Resources/", StringComparison.OrdinalIgnoreCase) : -1;
				if(index >= 0)
				{
					index += "/Resources/".Length;
					int end = assetFilename.LastIndexOf('.');
					this.path = end > index ? assetFilename.Substring(index, end - index) : assetFilename.Substring(index);
				}
			}
		}

		/// <summary>
		/// Gets the resources path of the asset.
		/// </summary>
		public override string GetInfoText()
		{
			return "Resources: " + this.path;
		}

		/// <summary>
		/// Loads the asset from the path.
		/// </summary>
		public override UnityEngine.Object GetAsset()
		{
			return this.path != "" ? Resources.Load<T>(this.path) : null;
		}
	}
}
