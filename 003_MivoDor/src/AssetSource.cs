using System;

namespace MivoDor
{
	/// <summary>
	/// An asset and the source it is loaded from (selected by the source's type name).
	/// </summary>
	public abstract class AssetSource : BaseData
	{
		[ORKEditorHelp("Source", "Select where the asset is loaded from:\n" +
			"- Reference: The asset is referenced directly.\n" +
			"- Resources: The asset is loaded from a Resources folder.\n" +
			"- Asset Bundle: The asset is loaded from an asset bundle.", "")]
		[ORKEditorInfo(settingBaseType = typeof(BaseAssetSource), settingAutoSetup = "settings")]
		public string type = ReflectionTypeHandler.GetGenericTypeName(typeof(ReferenceAssetSource<>));

		/// <summary>
		/// The source of the asset.
		/// </summary>
		public abstract BaseAssetSource Source
		{
			get;
		}

		/// <summary>
		/// True if the source has an asset (the asset the editor shows for it).
		/// </summary>
		public bool HasAsset
		{
			get { return this.Source != null && this.Source.EditorAsset != null; }
		}

		/// <summary>
		/// The type of the asset.
		/// </summary>
		public abstract Type GetAssetType();

		/// <summary>
		/// The type name of the source (e.g. "ReferenceAssetSource").
		/// </summary>
		public string GetSettingsType()
		{
			return this.type;
		}

		/// <summary>
		/// Changes the source to the named type, keeping the editor asset.
		/// </summary>
		public abstract void SetSettingsType(string type);
	}
}
