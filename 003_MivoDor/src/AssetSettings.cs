using UnityEngine;

namespace MivoDor
{
	/// <summary>
	/// Asset bundles that are loaded when the game starts.
	/// </summary>
	public class AssetSettings : BaseData
	{
		[ORKEditorInfo("Asset Bundle Settings", "Asset bundles loaded when the game starts.", "",
			labelText="Asset Bundle Path")]
		public ApplicationPath assetBundlePath = new ApplicationPath(ApplicationPathType.StreamingAssetsPath, "");

		[ORKEditorHelp("Asset Bundle", "The name of an asset bundle that is loaded at the start.", "")]
		[ORKEditorInfo(endFoldout=true)]
		[ORKEditorArray(false, "Add Asset Bundle", "Adds an asset bundle that is loaded at the start.", "",
			"Remove", "Removes this asset bundle.", "")]
		public string[] startBundles = new string[0];

		private AssetBundle[] loaded;

		/// <summary>
		/// Creates the settings.
		/// </summary>
		public AssetSettings()
		{
		}

		/// <summary>
		/// Loads the start asset bundles (once).
		/// </summary>
		public void LoadAssetBundles()
		{
			if(this.loaded == null)
			{
				this.loaded = new AssetBundle[this.startBundles.Length];
				for(int i = 0; i < this.startBundles.Length; i++)
				{
					this.loaded[i] = AssetBundle.LoadFromFile(this.assetBundlePath.GetPath() + this.startBundles[i]);
				}
			}
		}
	}
}
