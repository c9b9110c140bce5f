using UnityEngine;

namespace MivoDor
{
	/// <summary>
	/// The origin of a drag and drop.
	/// </summary>
	public interface IDragOrigin
	{
		/// <summary>
		/// Called when a drag of this origin was dropped.
		/// </summary>
		void Dropped(DragInfo drag);

		/// <summary>
		/// Called when a drag of this origin is dropped on a combatant.
		/// </summary>
		bool DroppedOnCombatant(Combatant combatant, DragInfo drag);

		/// <summary>
		/// Called when a drag of this origin is dropped into the world.
		/// </summary>
		bool DroppedToWorld(Vector3 position, DragInfo drag);
	}
}
