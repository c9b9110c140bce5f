using UnityEngine;

namespace MivoDor.Behaviours
{
	/// <summary>
	/// Activates the added game objects while the requirements are valid and deactivates them otherwise.
	/// </summary>
	public class GameObjectManager : MonoBehaviour
	{
		/// <summary>
		/// The game objects that are activated or deactivated.
		/// </summary>
		public GameObject[] gameObjects = new GameObject[0];

		/// <summary>
		/// The requirements for the game objects to be active.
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
				for(int i = 0; i < this.gameObjects.Length; i++)
				{
					if(this.gameObjects[i] != null)
					{
						this.gameObjects[i].SetActive(active);
					}
				}
			}
		}
	}
}
