/*
 * Replaces the current battle grid in ORK.Battle.Grid according to gridUseType: the grid is
 * cleared, taken from a defined game object, or found as the grid nearest to a game object. Every
 * path continues at the next step, including when no grid could be found.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using MivoDor;
using MivoDor.Behaviours;


namespace MivoDor.Events.Steps
{

	[ORKEditorHelp("Set Battle Grid", "Sets the grid for a running battle.", "")]
	[ORKEventStep(typeof(BaseEvent))]
	[ORKNodeInfo("Battle/Grid")]
	public class SetBattleGridStep : BaseEventStep
	{

		[ORKEditorHelp("Grid Use Type", "Select which grid to use:\n" +
			"- No Grid: Doesn't use a grid, an already set grid will be removed.\n" +
			"- Nearest Grid: Uses the nearest grid to a defined game object (e.g. the battle arena).\n" +
			"- Defined Grid: Uses a grid on a defined game object.", "")]
		public GridUseBattleType gridUseType = GridUseBattleType.NearestGrid;

		[ORKEditorInfo(separator = true, labelText = "Game Object")]
		[ORKEditorLayout("gridUseType", GridUseBattleType.NoGrid, elseCheckGroup = true,
			endCheckGroup = true, autoInit = true)]
		public EventObjectSetting usedObject = new EventObjectSetting();


		public SetBattleGridStep()
		{

		}


		public override void Execute(BaseEvent baseEvent)
		{
			if (this.gridUseType == GridUseBattleType.NoGrid)
			{
                ORK.Battle.Grid = null;
			}
			else if (GridUseBattleType.DefinedGrid == this.gridUseType)
			{
				// The whole resolved object list goes to ComponentHelper.Get. If it yields null,
				// the assignment clears the current grid as well.
				BattleGridComponent grid = ComponentHelper.Get<BattleGridComponent>(
					this.usedObject.GetObject(baseEvent));
				ORK.Battle.Grid = grid;
			}
			else if (GridUseBattleType.NearestGrid == this.gridUseType)
			{
				List<GameObject> list = this.usedObject.GetObject(baseEvent);
				// Only the first non-null object serves as the search position. With an empty or
				// all-null list, the current grid is left unchanged.
				for (int i = 0; i < list.Count; ++i)
				{
					if (list[i] != null)
					{
						BattleGridComponent grid = ComponentHelper.GetNearest<BattleGridComponent>(list[i].transform.position);
                        // Assigned even when GetNearest returns null, which then clears the grid.
                        ORK.Battle.Grid = grid;
						break;
					}
				}
			}

			baseEvent.StepFinished(this.next);
		}

        public override string GetNodeDetails()
        {
            // The object info is appended only for DefinedGrid, although NearestGrid also reads
            // usedObject.
            return this.gridUseType.ToString() + (this.gridUseType == GridUseBattleType.DefinedGrid ? 
                " " + this.usedObject.GetInfoText() : "");
        }
	}
}
