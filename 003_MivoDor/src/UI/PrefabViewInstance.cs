using UnityEngine;

using MivoDor;

namespace MivoDor.UI
{
	/// <summary>
	/// Prefab view instance.
	/// </summary>
	public class PrefabViewInstance
	{
		/// <summary>
		/// The setting.
		/// </summary>
		private TypePrefabViewPortrait setting;
		/// <summary>
		/// The used prefab.
		/// </summary>
		private GameObject usedPrefab;
		/// <summary>
		/// The prefab.
		/// </summary>
		private GameObject prefabInstance;
		/// <summary>
		/// The background.
		/// </summary>
		private GameObject backgroundInstance;
		/// <summary>
		/// The camera.
		/// </summary>
		private GameObject cameraInstance;
		/// <summary>
		/// The render texture.
		/// </summary>
		private RenderTexture renderTexture;
		/// <summary>
		/// The view counter.
		/// </summary>
		private int viewCounter = 0;
		/// <summary>
		/// The clear call.
		/// </summary>
		public Notify clearCall;
		/// <summary>
		/// The index of the spawned prefab.
		/// </summary>
		private int spawnIndex = -1;


		/// <summary>
		/// Initializes a new instance of the <see cref="MivoDor.UI.PrefabViewInstance"/> class.
		/// </summary>
		/// <param name="setting">Setting.</param>
		public PrefabViewInstance(TypePrefabViewPortrait setting)
		{
			// Nothing is created here; the prefab, background, camera and texture are built on the
			// first Init.
			this.setting = setting;
		}


		/// <summary>
		/// Gets the draw image.
		/// </summary>
		/// <value>The image.</value>
		public Texture Image
		{
			get
			{
				// Null until Init has created a render texture, and again after the last Clear.
				return this.renderTexture;
			}
		}

		
		/// <summary>
		/// Sets the prefab.
		/// </summary>
		/// <param name="prefab">Prefab.</param>
		public void SetPrefab(GameObject prefab)
		{
			// A null prefab or the prefab already in use is ignored.
			if(prefab != null && this.usedPrefab != prefab)
			{
				// Only while the view is in use is the shown instance swapped; otherwise the
				// prefab is just stored for the next Init.
				if(this.viewCounter > 0)
				{
					// The old instance is destroyed with index -1 rather than its spawn index, and
					// the new one below overwrites spawnIndex.
					ORK.GUI.Settings.prefabView.prefab.DestroyPrefabInstance(
						this.prefabInstance, -1);
					
					this.usedPrefab = prefab;
					
					this.prefabInstance =
						ORK.GUI.Settings.prefabView.prefab.CreatePrefabInstance(
						this.usedPrefab != null ? this.usedPrefab : (GameObject)this.setting.prefab,
							this.setting.rotation, ref this.spawnIndex);
					
					// Background and camera are kept and moved to the new instance instead of
					// being recreated, so the render texture stays the same.
					if(this.backgroundInstance != null)
					{
						this.setting.Background.SetBackgroundPosition(
							this.backgroundInstance, this.prefabInstance.transform);
					}
					if(this.cameraInstance != null)
					{
						this.setting.Camera.SetCameraPosition(
							this.cameraInstance,
							TransformHelper.GetChild(this.setting.childName, 
							                         this.prefabInstance.transform));
					}
				}
				else
				{
					// Remembered so that Init spawns this prefab instead of the setting's default.
					this.usedPrefab = prefab;
				}
			}
		}

		/// <summary>
		/// Gets the instance.
		/// </summary>
		/// <value>The instance.</value>
		public GameObject PrefabInstance
		{
			get
			{
				return this.prefabInstance;
			}
		}

		/// <summary>
		/// Init this instance.
		/// </summary>
		public void Init()
		{
			if(Application.isPlaying == true)
			{
				// Counts the users of this view; everything is created once and torn down only
				// when the count returns to zero in Clear.
				this.viewCounter++;

				if(this.prefabInstance == null)
				{
					this.prefabInstance = 
						ORK.GUI.Settings.prefabView.prefab.CreatePrefabInstance(
							this.usedPrefab != null ? this.usedPrefab : (GameObject)this.setting.prefab, 
							this.setting.rotation, ref this.spawnIndex);
				}
				if(this.prefabInstance != null)
				{
					if(this.backgroundInstance == null)
					{
						this.backgroundInstance = this.setting.Background.CreateBackground(this.prefabInstance.transform);
					}
					if(this.renderTexture == null)
					{
						this.renderTexture = this.setting.Camera.CreateTexture();
					}
					// The camera renders into the texture, so it is only made once a texture
					// exists.
					if(this.renderTexture != null)
					{
						this.renderTexture.Create();

						if(this.cameraInstance == null)
						{
							this.cameraInstance = this.setting.Camera.CreateCamera(this.prefabInstance.transform, 
							                                                       this.renderTexture, 
							                                                       this.setting.ownChildObject ? this.setting.childName : null);
						}
					}
				}
			}
		}

		/// <summary>
		/// Clears the instance.
		/// </summary>
		public void Clear()
		{
			// Clear without a matching Init does nothing, keeping the counter from going negative.
			if(this.viewCounter > 0)
			{
				this.viewCounter--;

				// Objects are only destroyed when the last user has cleared.
				if(this.viewCounter == 0)
				{
					if(this.prefabInstance != null)
					{
						ORK.GUI.Settings.prefabView.prefab.DestroyPrefabInstance(
							this.prefabInstance, this.spawnIndex);
						this.spawnIndex = -1;
					}
					if(this.backgroundInstance != null)
					{
						GameObject.DestroyImmediate(this.backgroundInstance);
					}
					if(this.cameraInstance != null)
					{
						GameObject.DestroyImmediate(this.cameraInstance);
					}
					if(this.renderTexture != null)
					{
						// The texture goes back to the shared prefab view settings instead of
						// being destroyed.
						ORK.GUI.Settings.prefabView.ReturnRenderTexture(this.setting.Camera.renderTexture, this.renderTexture);
						this.renderTexture = null;
					}
					// The callback runs once, after all objects are released, and is then dropped
					// so a later teardown does not call it again.
					if(this.clearCall != null)
					{
						this.clearCall();
						this.clearCall = null;
					}
				}
			}
		}
	}
}
