namespace MivoDor
{
	/// <summary>
	/// An asset referenced directly.
	/// </summary>
	public class ReferenceAssetSource<T> : BaseAssetSource where T : UnityEngine.Object
	{
		[ORKEditorHelp("Asset", "Select the asset.", "")]
		public T asset;

		/// <summary>
		/// Creates a source without asset.
		/// </summary>
		public ReferenceAssetSource()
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
		/// Returns the asset.
		/// </summary>
		public override UnityEngine.Object GetAsset()
		{
			return this.asset;
		}
	}
}
