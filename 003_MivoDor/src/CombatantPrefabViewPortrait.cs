using System;

using UnityEngine;

namespace MivoDor
{
	/// <summary>
	/// The assigned information for portraits.
	/// </summary>
	public class CombatantPrefabViewPortrait : BasePortrait
	{
		/// <summary>
		/// The portret type.
		/// 
		/// Used to assign it to a dialogue.
		/// </summary>
		[ORKEditorHelp("Portrait Type", "Select the portrait type of this portrait.\n" +
			"This portrait will be displayed when the selected portrait type is used in a dialogue.", "")]
		[ORKEditorInfo(ORKDataType.PortraitType)]
		public int typeID = 0;
		
		/// <summary>
		/// Use a prefab instead of an actual image.
		/// </summary>
		[ORKEditorHelp("Use Prefab View", "View a spawned prefab as the portrait.", "")]
		public bool usePrefabView = false;
		
		/// <summary>
		/// Allow to set the prefab by script.
		/// </summary>
		[ORKEditorLayout("usePrefabView", true, setDefault=true, defaultValue=false)]
		[ORKEditorHelp("Set Prefab", "Define a prefab that will be used instead of the actual prefab.", "")]
		public bool setPrefab = false;
		
		/// <summary>
		/// Ignore the display conditions from equipment viewers.
		/// </summary>
		[ORKEditorHelp("Ignore Viewer Conditions", "Ignore the display conditions of equipment viewers on the portrait prefab, " +
			"i.e. always display the equipment.", "")]
		public bool ignoreEquipmentViewerConditions = false;
		
		/// <summary>
		/// Any prefab used for this portrait.
		/// </summary>
		[ORKEditorHelp("Prefab", "Select the prefab that will be used.", "")]
		[ORKEditorLayout("setPrefab", true, endCheckGroup=true, autoInit=true)]
		public AssetSource<GameObject> prefab;
		
		/// <summary>
		/// The rotation of the prefab.
		/// </summary>
		[ORKEditorHelp("Rotation", "The rotation the prefab will be spawned with.", "")]
		public Vector3 rotation = Vector3.zero;
		
		/// <summary>
		/// Use an own child object.
		/// </summary>
		[ORKEditorHelp("Own Child Object", "Use a different child object than defined in the default prefab view portrait settings", "")]
		public bool ownChildObject = false;
		
		/// <summary>
		/// Name of the object children, for which the view is used.
		/// </summary>
		[ORKEditorInfo(expandWidth=true)]
		[ORKEditorHelp("Child Object", "The camera targets a child object of the prefab.", "")]
		[ORKEditorLayout("ownChildObject", true, endCheckGroup=true)]
		public string childName = "";

		/// <summary>
		/// Own camera settings.
		/// </summary>
		[ORKEditorInfo(separator=true, labelText="Camera Settings")]
		[ORKEditorHelp("Own Camera Settings", "This portrait overrides the default camera settings defined in the prefab view settings.", "")]
		public bool ownCamera = false;
		
		/// <summary>
		/// The camera settings.
		/// </summary>
		[ORKEditorLayout("ownCamera", true, endCheckGroup=true, autoInit=true)]
		public UI.PrefabViewCameraSettings camera;
		
		/// <summary>
		/// Use a own background.
		/// </summary>
		[ORKEditorInfo(separator=true, labelText="Background Settings")]
		[ORKEditorHelp("Own Background", "This portrait overrides the default background settings defined in the prefab view settings.", "")]
		public bool ownBackground = false;
		
		/// <summary>
		/// The background settings.
		/// </summary>
		[ORKEditorLayout("ownBackground", true, endCheckGroup=true, autoInit=true)]
		public UI.PrefabViewBackgroundSettings background;
		
		/// <summary>
		/// Image that is shown for this portrait.
		/// </summary>
		[ORKEditorHelp("Portrait Image", "Select the image that will be displayed.", "")]
		[ORKEditorLayout(elseCheckGroup=true, endCheckGroup=true, autoInit=true)]
		public AssetSource<Texture> image;
		
		/// <summary>
		/// The instance for the prefab sprites.
		/// </summary>
		private UI.CombatantPrefabViewInstance prefabViewInstance;
		
		/// <summary>
		/// Initializes a new instance of the <see cref="MivoDor.CombatantPrefabViewPortrait"/> class.
		/// </summary>
		public CombatantPrefabViewPortrait()
		{
		}
		
		/// <summary>
		/// Sets the data of this object.
		/// </summary>
		/// <param name="data">Object data.</param>
		public override void SetData(DataObject data)
		{
			base.SetData(data);
			
			// The prefab is read only when prefab view and set prefab are both on and the data
			// contains one.
			if(this.usePrefabView && this.setPrefab && data.Contains<GameObject>("prefab"))
			{
				this.prefab = new AssetSource<GameObject>();
				this.prefab.Upgrade(data, "prefab");
			}
			// The image is loaded only in image mode, so a portrait in prefab view mode keeps
			// whatever image field it has.
			if(!this.usePrefabView && data.Contains<Texture>("image"))
			{
				this.image = new AssetSource<Texture>();
				this.image.Upgrade(data, "image");
			}
			// Data with a child name but no ownChildObject flag turns the flag on, so that name
			// still takes effect.
			if(this.childName!="" && !data.Contains<bool>("ownChildObject"))
			{
				this.ownChildObject = true;
			}
		}
		
		/// <summary>
		/// Gets the image.
		/// </summary>
		/// <value>The image.</value>
		public override Texture Image
		{
			get
			{
				// In prefab view mode the image comes from the live view and is null until the
				// view has been created.
				if(this.usePrefabView)
				{
					return this.prefabViewInstance!=null ? this.prefabViewInstance.Image : null;
				}
				return this.image;
			}
		}
		
		/// <summary>
		/// Gets the camera settings.
		/// </summary>
		/// <value>The camera.</value>
		public UI.PrefabViewCameraSettings Camera
		{
			get
			{
				return this.ownCamera ? this.camera : ORK.GUI.Settings.prefabView.camera;
			}
		}
		
		/// <summary>
		/// Gets the background settings.
		/// </summary>
		/// <value>The background.</value>
		public UI.PrefabViewBackgroundSettings Background
		{
			get
			{
				return this.ownBackground ? this.background : ORK.GUI.Settings.prefabView.background;
			}
		}
		
		/// <summary>
		/// Gets a value indicating whether this <see cref="MivoDor.CombatantPrefabViewPortrait"/> does can set prefab.
		/// </summary>
		/// <value><c>true</c> if does can set prefab; otherwise, <c>false</c>.</value>
		public bool CanSetPrefab
		{
			get
			{
				// A script may set the prefab only when the portrait uses prefab view and no fixed
				// prefab is chosen.
				return this.usePrefabView && !this.setPrefab;
			}
		}
		
		/// <summary>
		/// Gets the prefab view of this portrait.
		/// </summary>
		/// <value>The prefab view.</value>
		private UI.CombatantPrefabViewInstance PrefabView
		{
			get
			{
				// The view is created lazily on first use, so image-only portraits never build
				// one.
				if(this.prefabViewInstance==null)
				{
					this.prefabViewInstance = new MivoDor.UI.CombatantPrefabViewInstance(this);
				}
				return this.prefabViewInstance;
			}
		}
		
		/// <summary>
		/// Sets the prefab.
		/// </summary>
		/// <param name="prefab">Prefab.</param>
		public void SetPrefab(GameObject prefab)
		{
			if(this.usePrefabView && !this.setPrefab && prefab!=null)
			{
				this.PrefabView.SetPrefab(prefab);
			}
		}
		
		/// <summary>
		/// Init this instance.
		/// </summary>
		public override void Init()
		{
			// The view is only started in play mode, so editor previews don't spawn prefabs.
			if(this.usePrefabView && Application.isPlaying)
			{
				this.PrefabView.Init();
			}
		}
		
		/// <summary>
		/// Clear this portrait.
		/// </summary>
		public override void Clear()
		{
			// Clearing never creates a view; it runs only if one already exists.
			if(this.usePrefabView && this.prefabViewInstance!=null)
			{
				this.PrefabView.Clear();
			}
		}
		
		/// <summary>
		/// Upgrades the data.
		/// </summary>
		/// <returns>The data.</returns>
		/// <param name="data">Data.</param>
		/// <param name="usePortraitName">Use portrait name.</param>
		/// <param name="portraitName">Portrait name.</param>
		public static TypePrefabViewPortrait[] UpgradeData(DataObject data, string usePortraitName, string portraitName)
		{
			if(data.Contains<bool>(usePortraitName))
			{
				bool usedefault = false;
				data.Get(usePortraitName, ref usedefault);
				if(usedefault)
				{
					// An empty array means no portrait was found; one entry is built from the
					// named file only when the flag is true.
					DataObject file = data.GetFile(portraitName);
					if(file!=null)
					{
						TypePrefabViewPortrait[] array = new TypePrefabViewPortrait[1];
						array[0] = new TypePrefabViewPortrait();
						array[0].SetData(file);
						return array;
					}
				}
			}
			return new TypePrefabViewPortrait[0];
		}
		
		/// <summary>
		/// Gets the portrait.
		/// </summary>
		/// <returns>The portrait.</returns>
		/// <param name="typeID">Type identifier.</param>
		/// <param name="portrait">Portrait.</param>
		public static CombatantPrefabViewPortrait GetPortrait(int typeID, CombatantPrefabViewPortrait[] portrait)
		{
			if(portrait!=null)
			{
				for(int i=0; i<portrait.Length; ++i)
				{
					// The first portrait with a matching type wins; null is returned when none
					// match or the array is null.
					if(portrait[i].typeID==typeID)
					{
						return portrait[i];
					}
				}
			}
			return null;
		}	}}
