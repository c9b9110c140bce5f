/*
 * Spawns a configured prefab on a combatant's game object, places it with the mount settings and
 * later removes it. Create instantiates and mounts the prefab; when autoDestroy is on, it starts a
 * coroutine through ORK that waits autoDestroyAfter seconds and then calls Destroy. Otherwise the
 * caller keeps the returned instance and calls Destroy itself, typically when the status effect
 * ends. Destroy either stops particle emission or destroys the object, delayed by destroyAfter
 * when that is positive.
 */
using System.Collections;
using UnityEngine;

namespace MivoDor
{
	/// <summary>
	/// Describes the effect prefab settings.
	/// </summary>
	public class EffectPrefab : BaseData
	{
		[ORKEditorHelp("Prefab", "Select the selected prefab will be spawned.", "")]
		public AssetSource<GameObject> prefab = new AssetSource<GameObject>();

		public MountSettings mount = new MountSettings();

		[ORKEditorHelp("Auto Destroy", "Automatically destroy the prefab after a defined time." +
		               "\nIf disabled, the prefab will be destroyed when the status effect is removed.", "")]
		[ORKEditorInfo(separator = true, labelText = "Destroy Settings")]
		public bool autoDestroy = false;

		/// <summary>
		/// Delay before Destroy is called; destroyAfter adds its own delay. With 1 and 2 and no
		/// particle stop, the destroy call is issued after 1 s with a 2 s delay.
		/// </summary>
		[ORKEditorHelp("Auto Destroy After (s)", "The time in seconds until the prefab will be destroyed automatically after spawning." +
		               "\nThis is used in combination with the 'Destroy After' time, e.g. if you want to destroy the" +
		               " prefab automatically after 1 second but still want to fade out particles.", "")]
		[ORKEditorInfo(indent = true)]
		[ORKEditorLimit(0.0f, false)]
		[ORKEditorLayout("autoDestroy", true, endCheckGroup = true)]
		public float autoDestroyAfter = 1.0f;
		
		[ORKEditorHelp("Stop Particles", "Particles emitting from the prefab will stop emitting." +
		               "\nUse this option in combination with 'Destroy After' to fade out particle effects.", "")]
		public bool stopParticles = false;
		
		[ORKEditorHelp("Destroy After (s)", "The time in seconds until the prefab will be destroyed.", "")]
		[ORKEditorLimit(0.0f, false)]
		public float destroyAfter = 0.0f;


		public override void SetData(DataObject data)
		{
			base.SetData(data);
			
			// After the base load, the asset source reads its own 'prefab' entry from the data.
			this.prefab.Upgrade(data, "prefab");
		}
		
		/// <summary>
		/// Creates the prefab on the given combatant.
		/// </summary>
		/// <returns>The prefab.</returns>
		/// <param name="c">The combatant to place the prefab on.</param>
		public GameObject Create(Combatant c)
		{
			GameObject go = null;
			// Without a scene object there is nothing to mount to, so null is returned and no
			// coroutine is started.
			if(c.GameObject != null)
			{
				// The asset source converts to its GameObject, which is null when no asset is set.
				GameObject pre = this.prefab;
				if(pre != null)
				{
					go = UnityWrapper.Instantiate(pre);
					if(go != null)
					{
						this.mount.MountTo(c.GameObject.transform, go.transform);
					}
				}
			}
			
			if(go != null)
			{
				if(this.autoDestroy)
				{
					ORK.StartCoroutine(this.AutoDestroy(go));
				}
			}
			return go;
		}

		public IEnumerator AutoDestroy(GameObject prefabInstance)
		{
			yield return new WaitForSeconds(this.autoDestroyAfter);
			// If the instance was already destroyed, Unity's null comparison makes Destroy skip
			// it.
			this.Destroy(prefabInstance);
		}
		
		/// <summary>
		/// Destroys the given instance of the effect prefab with the given settings.
		/// </summary>
		/// <param name="prefabInstance">The instance of the effect prefab created with 'Create'</param>
		public void Destroy(GameObject prefabInstance)
		{
			if(prefabInstance != null)
			{
				if(this.stopParticles)
				{
					// Emission is switched off and destroyAfter is passed to the helper instead of
					// destroying the object here.
					ComponentHelper.EmitParticles(prefabInstance,
					                              false, 
					                              this.destroyAfter);
				}
				else
				{
					if(this.destroyAfter > 0.0f)
					{
						UnityWrapper.Destroy(prefabInstance, this.destroyAfter);
					}
					else
					{
						// A destroyAfter of 0 removes the instance at once.
						UnityWrapper.Destroy(prefabInstance);
					}
				}
			}
		}
	}
}
