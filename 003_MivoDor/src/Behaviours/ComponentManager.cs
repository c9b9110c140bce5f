using UnityEngine;

namespace MivoDor.Behaviours
{
	/// <summary>
	/// Enables the added components (behaviours, colliders, renderers) while the requirements are
	/// valid and disables them otherwise.
	/// </summary>
	public class ComponentManager : BaseRequirementManager
	{
		/// <summary>
		/// The components that are enabled or disabled.
		/// </summary>
		public Component[] components = new Component[0];


		/// <summary>
		/// Enables or disables the components after the requirements changed.
		/// </summary>
		/// <param name="active">Enable (or disable).</param>
		protected override void SetActive(bool active)
		{
			for(int i = 0; i < this.components.Length; i++)
			{
				ComponentHelper.EnableComponent(this.components[i], active);
			}
		}
	}
}
