using UnityEngine;

namespace MivoDor.Behaviours
{
	/// <summary>
	/// What the component and game object managers share: they watch their requirements and turn
	/// their objects on while the requirements are valid and off otherwise.
	/// </summary>
	public abstract class BaseRequirementManager : MonoBehaviour
	{
		/// <summary>
		/// The requirements for the objects to be on.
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
		/// Turns the objects on or off after the requirements changed.
		/// </summary>
		protected virtual void Update()
		{
			if(this.changed)
			{
				this.changed = false;
				this.SetActive(this.settings.Check(this.gameObject));
			}
		}

		/// <summary>
		/// Turns the objects on or off.
		/// </summary>
		/// <param name="active">On (or off).</param>
		protected abstract void SetActive(bool active);
	}
}
