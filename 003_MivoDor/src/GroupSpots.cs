using UnityEngine;

namespace MivoDor
{
	/// <summary>
	/// The battle spot of a combatant: its offset to the battle's object (in the object's space)
	/// without advantage, with player advantage and with enemy advantage.
	/// </summary>
	public class GroupSpots : BaseData
	{
		/// <summary>
		/// The spot offsets: without advantage, with player advantage, with enemy advantage (a
		/// missing one uses the first).
		/// </summary>
		[ORKEditorHelp("Spot Offset", "The offset of the battle spot to the battle's object (e.g. the battle component):\n" +
			"the first without advantage, the second with player advantage, the third with enemy advantage.\n" +
			"A missing one uses the first.", "")]
		public Vector3[] spot = new Vector3[] { Vector3.zero };

		/// <summary>
		/// Creates the group spots.
		/// </summary>
		public GroupSpots()
		{
		}
	}
}
