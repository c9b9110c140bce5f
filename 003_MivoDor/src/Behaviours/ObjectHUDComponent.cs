using UnityEngine;
using MivoDor.UI;

namespace MivoDor.Behaviours
{
	/// <summary>
	/// Displays an 'Object' HUD for the game object while its requirements are valid.
	/// </summary>
	public class ObjectHUDComponent : MonoBehaviour
	{
		/// <summary>
		/// The HUD and its requirements.
		/// </summary>
		public ObjectHUDSelection settings = new ObjectHUDSelection();


		/// <summary>
		/// Registers the HUD's requirements.
		/// </summary>
		protected virtual void OnEnable()
		{
			this.settings.Register(this.gameObject);
		}

		/// <summary>
		/// Unregisters the HUD's requirements and closes the HUD.
		/// </summary>
		protected virtual void OnDisable()
		{
			this.settings.Unregister(this.gameObject);
		}

		/// <summary>
		/// Updates the HUD.
		/// </summary>
		protected virtual void Update()
		{
			this.settings.Tick(this.gameObject);
		}
	}
}
