using UnityEngine;

namespace MivoDor.Behaviours
{
	/// <summary>
	/// Links a game object (e.g. equipment spawned by an equipment viewer) to its equipment.
	/// </summary>
	public class EquipShortcutLinkerComponent : MonoBehaviour
	{
		/// <summary>
		/// The linked equipment.
		/// </summary>
		public EquipShortcut equipment;


		/// <summary>
		/// Gets the linked equipment.
		/// </summary>
		public EquipShortcut Equipment
		{
			get { return this.equipment; }
		}
	}
}
