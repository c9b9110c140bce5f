namespace MivoDor
{
	/// <summary>
	/// An asset source that loads from an asset bundle.
	/// </summary>
	public interface IAssetBundleAssetSource
	{
		/// <summary>
		/// The asset bundle.
		/// </summary>
		AssetBundleSetting AssetBundle
		{
			get;
		}

		/// <summary>
		/// The name of the asset in the bundle.
		/// </summary>
		string AssetName
		{
			get;
		}
	}
}
