using System;
using UnityEngine;

namespace MivoDor
{
	/// <summary>
	/// An asset loaded from an asset bundle by its name.
	/// </summary>
	public class AssetBundleAssetSource<T> : BaseAssetSource, IAssetBundleAssetSource where T : UnityEngine.Object
	{
		public AssetBundleSetting assetBundle = new AssetBundleSetting();

		[ORKEditorHelp("Asset Name", "The name of the asset in the asset bundle.", "")]
		public string assetName = "";

		/// <summary>
		/// The asset shown in the editor (not stored).
		/// </summary>
		[NonSerialized]
		[ORKEditorHelp("Asset", "Select the asset; it must belong to an asset bundle.", "")]
		public T asset;

		/// <summary>
		/// Creates a source without bundle.
		/// </summary>
		public AssetBundleAssetSource()
		{
		}

		/// <summary>
		/// The asset bundle.
		/// </summary>
		public AssetBundleSetting AssetBundle
		{
			get { return this.assetBundle; }
		}

		/// <summary>
		/// The name of the asset in the bundle.
		/// </summary>
		public string AssetName
		{
			get { return this.assetName; }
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
		/// Takes the bundle name and the asset's name after the asset changed.
		/// </summary>
		public override void EditorAfter(bool changed, string assetFilename)
		{
			if(changed)
			{
				this.assetBundle.Name = assetFilename;
				this.assetName = this.asset != null ? this.asset.name : "";
			}
		}

		/// <summary>
		/// Gets the asset bundle and asset name.
		/// </summary>
		public override string GetInfoText()
		{
			return "Asset Bundle: " + this.assetBundle.Name + "/" + this.assetName;
		}

		/// <summary>
		/// Loads the asset from the bundle.
		/// </summary>
		public override UnityEngine.Object GetAsset()
		{
			if(this.assetBundle.Name != "" && this.assetName != "")
			{
				UnityEngine.AssetBundle bundle = this.assetBundle.Load();
				return bundle != null ? bundle.LoadAsset<T>(this.assetName) : null;
			}
			return null;
		}
	}
}
