/*
 * Defines two portrait kinds that supply a Texture for display. ImagePortrait returns its
 * configured image. TypePrefabViewPortrait is matched by portrait type ID and returns either its
 * own image or, in prefab view mode, the image of a PrefabViewInstance that is created on demand,
 * set up by Init, given a prefab by SetPrefab and released by Clear. Camera and background
 * settings fall back to the global prefab view settings unless overridden. The static helpers
 * build portrait arrays from stored data and look portraits up by type.
 */
using UnityEngine;

using MivoDor.UI;

namespace MivoDor
{
	[ORKEditorInfo(variableType = VariableType.Portrait, isUnregistered = true)]
	public class ImagePortrait : BasePortrait
	{
		[ORKEditorHelp("Portrait Image", "Select the image that will be displayed.", "")]
		public AssetSource<Texture> image = new AssetSource<Texture>();
		
		public override void SetData(DataObject data)
		{
			base.SetData(data);
			// Fills the asset source from the stored 'image' entry after the base fields are
			// loaded.
			this.image.Upgrade(data, "image");
		}
		
		public override Texture Image
		{
			get
			{
				// Relies on a conversion from AssetSource<Texture> to Texture.
				return this.image;
			}
		}
	}
	
	[ORKEditorInfo(variableType = VariableType.Portrait)]
	public class TypePrefabViewPortrait : BasePortrait
	{
		[ORKEditorHelp("Portrait Type", "Select the portrait type of this portrait.\n" +
			"This portrait will be displayed when the selected portrait type is used in a dialogue.", "")]
		[ORKEditorInfo(ORKDataType.PortraitType)]
		public int typeID = 0;
		[ORKEditorHelp("Use Prefab View", "View a spawned prefab as the portrait.", "")]
		public bool usePrefabView = false;
		[ORKEditorHelp("Set Prefab", "Define a prefab that will be used instead of the actual prefab.", "")]
		[ORKEditorLayout("usePrefabView", true, setDefault = true, defaultValue = false)]
		public bool setPrefab = false;
		[ORKEditorHelp("Prefab", "Select the prefab that will be used.", "")]
		[ORKEditorLayout("setPrefab", true, endCheckGroup = true, autoInit = true)]
		public AssetSource<GameObject> prefab;
		[ORKEditorHelp("Rotation", "The rotation the prefab will be spawned with.", "")]
		public Vector3 rotation = Vector3.zero;
		[ORKEditorHelp("Own Child Object", "Use a different child object than defined in the default prefab view portrait settings", "")]
		public bool ownChildObject = false;
		[ORKEditorHelp("Child Object", "The camera targets a child object of the prefab.", "")]
		[ORKEditorInfo(expandWidth = true)]
		[ORKEditorLayout("ownChildObject", true, endCheckGroup = true)]
		public string childName = "";
		[ORKEditorHelp("Own Camera Settings", "This portrait overrides the default camera settings defined in the prefab view settings.", "")]
		[ORKEditorInfo(separator = true, labelText = "Camera Settings")]
		public bool ownCamera = false;
		[ORKEditorLayout("ownCamera", true, endCheckGroup = true, autoInit = true)]
		public PrefabViewCameraSettings camera;
		[ORKEditorHelp("Own Background", "This portrait overrides the default background settings defined in the prefab view settings.", "")]
		[ORKEditorInfo(separator = true, labelText = "Background Settings")]
		public bool ownBackground = false;
		[ORKEditorLayout("ownBackground", true, endCheckGroup = true, autoInit = true)]
		public PrefabViewBackgroundSettings background;
		[ORKEditorHelp("Portrait Image", "Select the image that will be displayed.", "")]
		[ORKEditorLayout(elseCheckGroup = true, endCheckGroup = true, autoInit = true)]
		public AssetSource<Texture> image;
		
		private PrefabViewInstance prefabViewInstance;
		
		public override void SetData(DataObject data)
		{
			base.SetData(data);
			// The prefab and image asset sources are created only for the active mode, and only
			// when the data holds a matching entry; otherwise they keep their current value.
			if (this.usePrefabView && this.setPrefab && data.Contains<GameObject>("prefab"))
			{
				this.prefab = new AssetSource<GameObject>();
				this.prefab.Upgrade(data, "prefab");
			}
			if (!this.usePrefabView && data.Contains<Texture>("image"))
			{
				this.image = new AssetSource<Texture>();
				this.image.Upgrade(data, "image");
			}
			
			// upgrade custom child object
			if (this.childName != "" &&
				!data.Contains<bool>("ownChildObject"))
			{
				// Data saved without the ownChildObject flag but with a child name is treated as
				// using its own child object.
				this.ownChildObject = true;
			}
		}
		
		public override Texture Image
		{
			get
			{
				if (this.usePrefabView)
				{
					// The instance stays null until PrefabView has been accessed, for example by
					// Init or SetPrefab.
					return this.prefabViewInstance != null ? this.prefabViewInstance.Image : null;
				}
				else
				{
					return this.image;
				}
			}
		}
		
		public PrefabViewCameraSettings Camera
		{
			get
			{
				// Falls back to the shared settings in ORK.GUI.Settings.prefabView unless this
				// portrait overrides them; Background works the same way.
				return (this.ownCamera ? this.camera :
					ORK.GUI.Settings.prefabView.camera);
			}
		}
		
		public PrefabViewBackgroundSettings Background
		{
			get
			{
				return (this.ownBackground ? this.background :
					ORK.GUI.Settings.prefabView.background);
			}
		}
		
		public bool CanSetPrefab
		{
			get
			{
				// A prefab can only be supplied at runtime when prefab view is used and no fixed
				// prefab is configured.
				return this.usePrefabView &&
					!this.setPrefab;
			}
		}
		
		public PrefabViewInstance PrefabView
		{
			get
			{
				// Created on first access and then reused.
				if (this.prefabViewInstance == null)
				{
					this.prefabViewInstance = new PrefabViewInstance(this);
				}
				return this.prefabViewInstance;
			}
		}
		
		public void SetPrefab(GameObject prefab)
		{
			// Null prefabs are ignored, and so are portraits with a fixed prefab.
			if (this.usePrefabView &&
				!this.setPrefab &&
				prefab != null)
			{
				this.PrefabView.SetPrefab(prefab);
			}
		}
		
		public override void Init()
		{
			// prefab view
			if (this.usePrefabView &&
				Application.isPlaying)
			{
				// Skipped outside play mode, so no prefab view is set up in the editor.
				this.PrefabView.Init();
			}
		}
		
		public override void Clear()
		{
			// prefab view
			if (this.usePrefabView &&
				this.prefabViewInstance != null)
			{
				// Checks the field rather than the property, so Clear never creates an instance
				// just to clear it.
				this.PrefabView.Clear();
			}
		}
		
		public static TypePrefabViewPortrait[] UpgradeData(DataObject data,
			string usePortraitName, string portraitName)
		{
			// Returns a one-element array only when the bool under usePortraitName is true and the
			// portraitName sub-file exists. Every other case yields an empty array, never null.
			if (data.Contains<bool>(usePortraitName))
			{
				bool use = false;
				data.Get(usePortraitName, ref use);
				if (use)
				{
					DataObject porData = data.GetFile(portraitName);
					if (porData != null)
					{
						TypePrefabViewPortrait[] portrait = new TypePrefabViewPortrait[1];
						portrait[0] = new TypePrefabViewPortrait();
						portrait[0].SetData(porData);
						return portrait;
					}
				}
			}
			return new TypePrefabViewPortrait[0];
		}
		
		public static TypePrefabViewPortrait GetPortrait(int typeID, TypePrefabViewPortrait[] portrait)
		{
			if (portrait != null)
			{
				// Linear search that returns the first portrait with the requested type ID, or
				// null when none matches or the array is null. Entries must be non-null.
				for (int i = 0; i < portrait.Length; i++)
				{
					if (portrait[i].typeID == typeID)
					{
						return portrait[i];
					}
				}
			}
			return null;
		}
	}
}
