using UnityEngine;

using MivoDor.Behaviours;
using MivoDor.Events;

namespace MivoDor.Events.Steps
{
	/// <summary>
	/// Grid Cell From Coordinate step.
	/// </summary>
	[ORKEditorHelp("Grid Cell From Coordinate", "Stores a cell (or combatants on the cell) into a found/global object "
	               + "based on a Vector3 value as the cell's coordinates in the grid.", "")]
	[ORKEventStep(typeof(BaseEvent))]
	[ORKNodeInfo("Battle/Grid", "Value/Variable")]
	public class GridCellFromCoordinateStep : BaseEventStep
	{
		public FoundObjectSetting foundObject = new FoundObjectSetting();
		
		[ORKEditorHelp("Store Combatant", "Store the combatant placed on the cell instead of the cell.", "")]
		[ORKEditorLayout("foundObject.changeType", ListChangeType.Clear, elseCheckGroup = true)]
		public bool storeCombatant = false;

		[ORKEditorInfo(separator = true, labelText = "Coordinate in Grid")]
		[ORKEditorLayout(endCheckGroup = true)]
		public EventVector3 coordinate = new EventVector3();

		/// <summary>
		/// Creates the default instance of the <see cref="GridCellFromCoordinateStep"/> class.
		/// </summary>
		public GridCellFromCoordinateStep()
		{

		}

		/// <summary>
		/// Called when the step will be executed.
		/// </summary>
		/// <param name="baseEvent">The event the step belongs to.</param>
		public override void Execute(BaseEvent baseEvent)
		{
			// Without an active battle grid nothing is stored and the event just continues.
			if (ORK.Battle.Grid != null)
			{
				// The Vector3 is turned into a cube coordinate before the lookup, so it must hold
				// a grid coordinate and not a world position.
				BattleGridCellComponent result = ORK.Battle.Grid.GetCell(
					CubeCoord.FromVector3(this.coordinate.GetValue(baseEvent)));
				// A coordinate with no cell on the grid stores nothing.
				if (result != null)
				{
					if (this.storeCombatant)
					{
						// An empty cell stores nothing when the combatant is wanted, so the found
						// objects are left as they were.
						if (result.Combatant != null)
						{
							this.foundObject.Store(result.Combatant.GameObject, baseEvent);
						}
					}
					else
					{
						this.foundObject.Store(result.gameObject, baseEvent);
					}
				}
			}
			// The step continues in every case, whether or not anything was stored.
			baseEvent.StepFinished(this.next);
		}
		
		/// <summary>
		/// Gets the node details.
		/// </summary>
		public override string GetNodeDetails()
		{
			return this.foundObject.GetInfoText() + ": " + this.coordinate.GetInfoText();
		}
	}
}
