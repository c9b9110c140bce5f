/*
 * Event step that, during a grid battle, exchanges the combatants of the cells resolved from
 * cellObject and cellObject2 through SwapCombatants, passing placeAtCell on. It always continues
 * at next.
 */
using UnityEngine;
using MivoDor.Behaviours;

namespace MivoDor.Events.Steps
{
	[ORKEditorHelp("Swap Grid Cell Combatants", "Exchange the combatants of two grid cells.\n" +
		"If one cell is empty, the combatant will be moved to the empty cell (if it's not blocked).\n" +
		"This will only be performed during grid battles.", "")]
	[ORKEventStep(typeof(BaseEvent))]
	[ORKNodeInfo("Battle/Grid")]
	public class SwapGridCellCombatantsStep : BaseEventStep
	{
		[ORKEditorHelp("Place At Cell", "Place the combatant at the position of the grid cell.", "")]
		public bool placeAtCell = false;
		
		[ORKEditorInfo(separator = true, labelText = "Cell 1")]
		public EventObjectSetting
			cellObject = new EventObjectSetting();
		[ORKEditorInfo(separator = true, labelText = "Cell 2")]
		public EventObjectSetting
			cellObject2 = new EventObjectSetting();
		
		public override void Execute(BaseEvent baseEvent)
		{
			if (ORK.Battle.Grid != null)
			{
				BattleGridCellComponent
					cell1 = BattleGridHelper.GetCell(cellObject.GetObject(baseEvent));
				// Only the first cell is checked for null and blocked here; the second is handed
				// to SwapCombatants as it was resolved.
				if (cell1 != null && !cell1.IsBlocked)
				{
					cell1.SwapCombatants(
						BattleGridHelper.GetCell(cellObject2.GetObject(baseEvent)),
						placeAtCell);
				}
			}
			baseEvent.StepFinished(next);
		}
		
		public override string GetNodeDetails()
		{
			return cellObject.GetInfoText() + " - " + cellObject2.GetInfoText();
		}
	}
}
