using UnityEngine;

namespace MivoDor.Behaviours
{
	/// <summary>
	/// Enables the added components (behaviours, colliders, renderers) while the requirements are
	/// valid and disables them otherwise.
	/// </summary>
	public class ComponentManager : MonoBehaviour
	{
		/// <summary>
		/// The components that are enabled or disabled.
		/// </summary>
		public Component[] components = new Component[0];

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
				for(int i = 0; i < this.components.Length; i++)
				{
					if(this.components[i] is Behaviour)
					{
						((Behaviour)this.components[i]).enabled = active;
					}
					else if(this.components[i] is Collider)
					{
						((Collider)this.components[i]).enabled = active;
					}
					else if(this.components[i] is Renderer)
					{
						((Renderer)this.components[i]).enabled = active;
					}
				}
			}
		}
	}
}
