namespace MivoDor
{
	/// <summary>
	/// Where an asset is loaded from: a direct reference, a Resources path or an asset bundle.
	/// </summary>
	public abstract class BaseAssetSource : BaseData
	{
		/// <summary>
		/// True if the editor shows an asset field for the source.
		/// </summary>
		public virtual bool EditorHasAssetField
		{
			get { return true; }
		}

		/// <summary>
		/// The asset shown in the editor.
		/// </summary>
		public abstract UnityEngine.Object EditorAsset
		{
			get;
			set;
		}

		/// <summary>
		/// Called by the editor before showing the source: finds the editor asset if it isn't set.
		/// </summary>
		public virtual void EditorBefore()
		{
		}

		/// <summary>
		/// Called by the editor after showing the source.
		/// </summary>
		/// <param name="changed">True if the asset or source type changed.</param>
		/// <param name="assetFilename">The asset's path, or the asset bundle name for bundle sources.</param>
		public virtual void EditorAfter(bool changed, string assetFilename)
		{
		}

		/// <summary>
		/// Gets a short text naming the source's asset (e.g. for inspectors).
		/// </summary>
		public virtual string GetInfoText()
		{
			return this.EditorAsset != null ? this.EditorAsset.name : "None";
		}

		/// <summary>
		/// Loads the asset.
		/// </summary>
		public abstract UnityEngine.Object GetAsset();
	}
}
