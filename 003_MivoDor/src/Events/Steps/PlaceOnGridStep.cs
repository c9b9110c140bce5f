/*
 * Moves combatants that are not yet on a grid cell onto the nearest free cell, or the nearest free
 * deployment cell, of the current battle grid, and records that cell on the combatant. Execute
 * picks the combatants either from the event's actor slots or from usedObject, and Place does the
 * lookup and the move for each combatant. If there is no current grid, nothing is placed, but the
 * event still continues at the next step.
 */
using System.Collections.Generic;
using UnityEngine;
using MivoDor;
using MivoDor.Behaviours;


namespace MivoDor.Events.Steps
{
	[ORKEditorHelp("Place On Grid", "Place combatants participating in this battle at the nearest free grid cell.\n" +
		"Only combatants that aren't yet placed on the grid will be used.", "")]
	[ORKEventStep(typeof(BattleStartEvent), typeof(BattleEvent), typeof(BattleEndEvent), typeof(PhaseChangeEvent))]
	[ORKNodeInfo("Battle/Grid", "Battle/Combatant")]
	public class PlaceOnGridStep : BaseEventStep
	{

		[ORKEditorHelp("Use Deployment Cells", "Use the nearest free deployment cell.\n" +
			"If disabled, the nearest free cell is used.", "")]
		public bool useDeploymentCells = false;

		[ORKEditorHelp("Place All", "All combatants participating in this battle will be placed.\n" +
			"Note that only combatants that are already in the scene and not placed on grid cells will be placed.", "")]
		public bool all = true;

		[ORKEditorInfo(separator = true, labelText = "Group")]
		[ORKEditorLayout("all", false, endCheckGroup = true)]
		public EventObjectSetting usedObject = new EventObjectSetting();

		
		public PlaceOnGridStep()
		{

		}

		public override void Execute(BaseEvent baseEvent)
		{
            if (ORK.Battle.Grid != null)
            {
                // For a BattleEvent, 'all' reads actor indices 0 and 1; any other event type also
                // reads index 2.
                if (baseEvent as BattleEvent != null)
                {
                    if (this.all)
                    {
                        this.Place(baseEvent.GetActorCombatant(0));
                        this.Place(baseEvent.GetActorCombatant(1));
                    }
                    else
                    {
                        // Combatants chosen here are filtered in Place only by their grid state,
                        // not by whether they take part in the battle.
                        this.Place(this.usedObject.GetCombatant(baseEvent));
                    }
                }
                else
                {
                    if (this.all)
                    {
                        this.Place(baseEvent.GetActorCombatant(0));
                        this.Place(baseEvent.GetActorCombatant(1));
                        this.Place(baseEvent.GetActorCombatant(2));
                    }
                    else
                    {
                        this.Place(this.usedObject.GetCombatant(baseEvent));
                    }
                }
            }
			
			baseEvent.StepFinished(this.next);
		}

		private void Place(List<Combatant> combatants)
		{
			for (int i = 0; i < combatants.Count; ++i)
			{
				// Combatants without a game object, or already assigned a cell, are left
				// untouched, so running the step again does not move anyone already placed.
				if (combatants[i] != null && 
					combatants[i].GameObject != null && combatants[i].Grid.Cell == null)
				{
					BattleGridCellComponent cell = null;
					if (this.useDeploymentCells)
					{
						cell = ORK.Battle.Grid.GetNearestDeploymentCell(combatants[i], true);
					}
					else
					{
						cell = ORK.Battle.Grid.GetNearestFreeCell(combatants[i]);
					}

					// If no cell is found, the combatant stays where it is and remains unplaced,
					// without any error.
					if (cell != null)
					{
						// The transform is moved first and the cell is assigned after it. Both are
						// needed because Place judges placement by Grid.Cell, not by position.
						combatants[i].GameObject.transform.position = cell.transform.position;
						combatants[i].Grid.Cell = cell;
					}
				}
			}
		}

        public override string GetNodeDetails()
        {
            // Shows 'All' or the selected object's info; the deployment-cell option does not
            // appear in the label.
            return (this.all ? "All" : this.usedObject.GetInfoText());
        }

	}
}
