using UnityEngine;

namespace MivoDor.Behaviours
{
	/// <summary>
	/// Activates the child game objects while the requirements are valid and deactivates them otherwise.
	/// </summary>
	public class GameObjectManager : MonoBehaviour
	{
		/// <summary>
		/// The requirements for the child game objects to be active.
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
		/// Activates or deactivates the child game objects after the requirements changed.
		/// </summary>
		protected virtual void Update()
		{
			if(this.changed)
			{
				this.changed = false;
				bool active = this.settings.Check(this.gameObject);
				for(int i = 0; i < this.transform.childCount; i++)
				{
					this.transform.GetChild(i).gameObject.SetActive(active);
				}
			}
		}
	}
}
