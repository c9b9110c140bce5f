using System;

namespace MivoDor
{
	/// <summary>
	/// An asset of type T and the source it is loaded from; converts to the asset.
	/// </summary>
	public class AssetSource<T> : AssetSource where T : UnityEngine.Object
	{
		public BaseAssetSource settings = new ReferenceAssetSource<T>();

		private T storedAsset;

		/// <summary>
		/// Creates a source referencing no asset.
		/// </summary>
		public AssetSource()
		{
		}

		/// <summary>
		/// The source of the asset.
		/// </summary>
		public override BaseAssetSource Source
		{
			get { return this.settings; }
		}

		/// <summary>
		/// The type of the asset.
		/// </summary>
		public override Type GetAssetType()
		{
			return typeof(T);
		}

		/// <summary>
		/// The asset, loaded from the source on first use.
		/// </summary>
		public T StoredAsset
		{
			get
			{
				if(this.storedAsset == null && this.settings != null)
				{
					this.storedAsset = this.settings.GetAsset() as T;
				}
				return this.storedAsset;
			}
		}

		/// <summary>
		/// The asset of the source.
		/// </summary>
		public static implicit operator T(AssetSource<T> assetSource)
		{
			return assetSource != null ? assetSource.StoredAsset : null;
		}

		/// <summary>
		/// Creates the source of the named type (a reference source if the name is unknown).
		/// </summary>
		private static BaseAssetSource CreateSource(string type)
		{
			if(ReflectionTypeHandler.GetGenericTypeName(typeof(ResourcesAssetSource<>)) == type)
			{
				return new ResourcesAssetSource<T>();
			}
			else if(ReflectionTypeHandler.GetGenericTypeName(typeof(AssetBundleAssetSource<>)) == type)
			{
				return new AssetBundleAssetSource<T>();
			}
			return new ReferenceAssetSource<T>();
		}

		/// <summary>
		/// Changes the source to the named type, keeping the editor asset.
		/// </summary>
		public override void SetSettingsType(string type)
		{
			if(this.type != type || this.settings == null)
			{
				UnityEngine.Object asset = this.settings != null ? this.settings.EditorAsset : null;
				this.type = type;
				this.settings = CreateSource(type);
				this.settings.EditorAsset = asset;
				this.storedAsset = null;
			}
		}

		/// <summary>
		/// Sets up the source after the source type was selected.
		/// </summary>
		public override void EditorAutoSetup(string fieldName)
		{
			if(this.settings == null || ReflectionTypeHandler.GetGenericTypeName(this.settings.GetType()) != this.type)
			{
				string selected = this.type;
				this.type = "";
				this.SetSettingsType(selected);
			}
		}

		/// <summary>
		/// Reads the source type, then the source.
		/// </summary>
		public override void SetData(DataObject data)
		{
			if(data != null)
			{
				string selected = this.type;
				data.Get("type", ref selected);
				this.settings = CreateSource(selected);
				this.storedAsset = null;
				base.SetData(data);
			}
		}

		/// <summary>
		/// Takes the asset stored directly under the key (data of older versions) as referenced asset.
		/// </summary>
		public void Upgrade(DataObject data, string key)
		{
			T asset = null;
			if(data != null && data.Get(key, ref asset))
			{
				this.type = ReflectionTypeHandler.GetGenericTypeName(typeof(ReferenceAssetSource<>));
				this.settings = new ReferenceAssetSource<T>();
				this.settings.EditorAsset = asset;
				this.storedAsset = null;
			}
		}
	}
}
