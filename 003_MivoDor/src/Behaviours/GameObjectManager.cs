using UnityEngine;

namespace MivoDor.Behaviours
{
	/// <summary>
	/// Activates the added game objects while the requirements are valid and deactivates them otherwise.
	/// </summary>
	public class GameObjectManager : BaseRequirementManager
	{
		/// <summary>
		/// The game objects that are activated or deactivated.
		/// </summary>
		public GameObject[] gameObjects = new GameObject[0];


		/// <summary>
		/// Activates or deactivates the child game objects after the requirements changed.
		/// </summary>
		/// <param name="active">Activate (or deactivate).</param>
		protected override void SetActive(bool active)
		{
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
