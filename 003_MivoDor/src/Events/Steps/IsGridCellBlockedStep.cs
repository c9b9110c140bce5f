/*
 * Event step that checks the objects of cellObject for blocked battle grid cells, then continues
 * at next or nextFail. DoCheck applies the Needed rule while walking the list.
 */
using UnityEngine;
using System.Collections.Generic;
using MivoDor.Behaviours;

namespace MivoDor.Events.Steps
{
	[ORKEditorHelp("Is Grid Cell Blocked", "Checks if a battle grid cell on a game object is blocked " +
		"(i.e. 'Blocked' enabled in the settings of the grid cell type).\nIf the cell is blocked, 'Success' will " +
		"be executed, otherwise (or if no cell on the game object) 'Failed'.", "")]
	[ORKEventStep(typeof(BaseEvent))]
	[ORKNodeInfo("Battle/Grid", "Check/Battle")]
	public class IsGridCellBlockedStep : BaseEventCheckStep
	{
		[ORKEditorInfo(labelText = "Cell Object")]
		public EventObjectSetting
			cellObject = new EventObjectSetting();
		[ORKEditorHelp("Needed", "Either all or only one of the " +
			"used cells must be blocked.", "")]
		[ORKEditorInfo(isEnumToolbar = true, toolbarWidth = 75)]
		public Needed needed = Needed.All;
		
		public override void Execute(BaseEvent baseEvent)
		{
			if (DoCheck(cellObject.GetObject(baseEvent)))
			{
				baseEvent.StepFinished(next);
			}
			else
			{
				baseEvent.StepFinished(nextFail);
			}
		}
		
		private bool DoCheck(List<GameObject> list)
		{
			bool
				fail = false;
				
			for (int i = 0; i < list.Count; i++)
			{
				// Null objects are skipped, but an object without a BattleGridCellComponent counts
				// as not blocked, which fails All at once.
				if (list[i] != null)
				{
					BattleGridCellComponent
						cell = list[i].GetComponent<BattleGridCellComponent>();
					if (cell != null && cell.IsBlocked)
					{
						if (Needed.One == needed)
						{
							return true;
						}
						else
						{
							fail = true;
						}
					}
					else if (needed == Needed.All)
					{
						return false;
					}
				}
			}
			// fail is only set once a blocked cell is seen, so an empty list, or one of only
			// nulls, yields false.
			return fail;
		}
		
		public override string GetNodeDetails()
		{
			return cellObject.GetInfoText();
		}
	}
}
