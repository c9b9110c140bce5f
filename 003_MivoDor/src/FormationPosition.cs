using UnityEngine;

namespace MivoDor
{
	/// <summary>
    /// Define a position relative to a leader.
    /// </summary>
	[System.Serializable()]
	public class FormationPosition : BaseData
	{
		/// <summary>
		/// Offset from the leader, interpreted through localSpace when placing.
		/// </summary>
		[ORKEditorHelp("Position", "The position relative to the leader.","")]
        public Vector3 position = Vector3.zero;

		[ORKEditorHelp("Ignore Combatant Radius", "Ignore the radius of the leader and the position's user when placing.\nIf disabled, the position will be adjusted based on the box radius of the combatants.","")]
		public bool ignoreCombatantRadius = false;

		[ORKEditorHelp("Local Space", "The position is in local space of the leader.","")]
		public LocalSpace localSpace = new LocalSpace();

		/// <summary>
		/// Constructor.
		/// </summary>
		public FormationPosition()
		{

		}

		/// <summary>
		/// Gets the offset position.
		/// </summary>
		/// <returns>The offset position.</returns>
		/// <param name="leader">Transform of position's leader.</param>
		/// <param name="radius">Assigned combatant radius.</param>
		public Vector3 GetPosition(Transform leader, float radius)
		{
			// When set, the stored offset is used unchanged regardless of the radius passed in.
			if (this.ignoreCombatantRadius == true)
			{
				return this.localSpace.GetOffsetPosition(leader, this.position);
			}
			// The offset is pushed outward along its own direction from the origin by the radius,
			// e.g. (2,0,0) with radius 1 becomes (3,0,0); a zero offset has no direction to push
			// along.
			return this.localSpace.GetOffsetPosition(leader, this.position + 
				VectorHelper.GetDirection(Vector3.zero, this.position).normalized * radius);
		}
	}
}
