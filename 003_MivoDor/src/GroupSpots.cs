using UnityEngine;

namespace MivoDor
{
	/// <summary>
	/// Battle spots of a group: the offset of each member's spot (by group position) to the
	/// group's battle position.
	/// </summary>
	public class GroupSpots : BaseData
	{
		/// <summary>
		/// The spot offsets, one for each group position.
		/// </summary>
		[ORKEditorHelp("Spot Offset", "The offset of the battle spot to the group's battle position.", "")]
		public Vector3[] spot = new Vector3[] { Vector3.zero };

		/// <summary>
		/// Creates the group spots.
		/// </summary>
		public GroupSpots()
		{
		}
	}
}
