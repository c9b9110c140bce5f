using UnityEngine;

namespace MivoDor.Behaviours
{
	/// <summary>
	/// Enables the other components (behaviours, colliders, renderers) of the game object while the
	/// requirements are valid and disables them otherwise.
	/// </summary>
	public class ComponentManager : MonoBehaviour
	{
		/// <summary>
		/// The requirements for the components to be enabled.
		/// </summary>
		public ObjectRequirement settings = new ObjectRequirement();


		// in-game
		private bool changed = true;


		/// <summary>
		/// Registers for changes of the requirements.
		/// </summary>
		protected virtual void OnEnable()
		{
			this.settings.Register(this.gameObject, this.Changed);
			this.changed = true;
		}

		/// <summary>
		/// Unregisters from changes of the requirements.
		/// </summary>
		protected virtual void OnDisable()
		{
			this.settings.Unregister(this.gameObject, this.Changed);
		}

		private void Changed()
		{
			this.changed = true;
		}

		/// <summary>
		/// Enables or disables the components after the requirements changed.
		/// </summary>
		protected virtual void Update()
		{
			if(this.changed)
			{
				this.changed = false;
				bool active = this.settings.Check(this.gameObject);
				Behaviour[] behaviours = this.GetComponents<Behaviour>();
				for(int i = 0; i < behaviours.Length; i++)
				{
					if(behaviours[i] != this)
					{
						behaviours[i].enabled = active;
					}
				}
				Collider[] colliders = this.GetComponents<Collider>();
				for(int i = 0; i < colliders.Length; i++)
				{
					colliders[i].enabled = active;
				}
				Renderer[] renderers = this.GetComponents<Renderer>();
				for(int i = 0; i < renderers.Length; i++)
				{
					renderers[i].enabled = active;
				}
			}
		}
	}
}
