using System.Collections.Generic;
using UnityEngine;

namespace MivoDor
{
	/// <summary>
	/// An asset bundle by name, loaded from the asset bundle path of the game (or its own path).
	/// </summary>
	public class AssetBundleSetting : BaseData
	{
		private static Dictionary<string, AssetBundle> loaded = new Dictionary<string, AssetBundle>();

		[ORKEditorHelp("Asset Bundle Name", "The name of the asset bundle.", "")]
		public string name = "";

		[ORKEditorHelp("Own Path", "The asset bundle is loaded from its own path.\n" +
			"If disabled, the asset bundle path of the game settings is used.", "")]
		public bool ownPath = false;

		[ORKEditorLayout("ownPath", true, endCheckGroup = true, autoInit = true)]
		public ApplicationPath path;

		/// <summary>
		/// The name of the asset bundle.
		/// </summary>
		public string Name
		{
			get { return this.name; }
			set { this.name = value; }
		}

		/// <summary>
		/// True if the bundle has its own path.
		/// </summary>
		public bool OwnPath
		{
			get { return this.ownPath; }
			set
			{
				this.ownPath = value;
				if(this.ownPath && this.path == null)
				{
					this.path = new ApplicationPath();
				}
			}
		}

		/// <summary>
		/// The bundle's own path.
		/// </summary>
		public ApplicationPath Path
		{
			get
			{
				if(this.path == null)
				{
					this.path = new ApplicationPath();
				}
				return this.path;
			}
		}

		/// <summary>
		/// Loads the asset bundle (once; later calls return the loaded bundle).
		/// </summary>
		public AssetBundle Load()
		{
			string file = (this.ownPath ? this.Path : ORK.GameSettings.assetSettings.assetBundlePath).GetPath() + this.name;
			AssetBundle bundle;
			if(!loaded.TryGetValue(file, out bundle))
			{
				bundle = AssetBundle.LoadFromFile(file);
				loaded.Add(file, bundle);
			}
			return bundle;
		}
	}
}
