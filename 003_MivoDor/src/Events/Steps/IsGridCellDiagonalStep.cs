/*
 * Event step that tests whether cells from two object settings lie diagonally to each other on a
 * square grid, then continues at next or nextFail. Execute sends every non-square grid to nextFail
 * without calling DoCheck. DoCheck pairs each cell of the first list with each cell of the second.
 * For each pair it chooses a combatant-based or coordinate-based test and uses Needed to stop
 * early.
 */
using UnityEngine;
using System.Collections.Generic;
using MivoDor.Behaviours;

namespace MivoDor.Events.Steps
{
	[ORKEditorHelp("Is Grid Cell Diagonal", "Checks if two grid cells are diagonal to each other " +
		"('Square' grids only).\nIf the check is valid, 'Success' is executed, otherwise 'Failed'.", "")]
	[ORKEventStep(typeof(BaseEvent))]
	[ORKNodeInfo("Battle/Grid", "Check/Battle")]
	public class IsGridCellDiagonalStep : BaseEventCheckStep
	{
		[ORKEditorHelp("Needed", "Either all or only one of the " +
			"cells checks must be valid.", "")]
		[ORKEditorInfo(isEnumToolbar = true, toolbarWidth = 75)]
		public Needed needed = Needed.All;
		[ORKEditorInfo(separator = true, labelText = "Cell Object")]
		public EventObjectSetting
			cellObject = new EventObjectSetting();
		[ORKEditorHelp("Check Cell Combatant", "The diagonal check uses the combatant placed on the " +
			"cell, taking the combatant's size cells into account.\nThe check fails if no combatant is " +
			"on the cell.", "")]
		public bool checkCellCombatant = false;
		[ORKEditorInfo(separator = true, labelText = "Cell Object 2")]
		public EventObjectSetting
			cellObject2 = new EventObjectSetting();
		[ORKEditorHelp("Check Cell Combatant", "The diagonal check uses the combatant placed on the " +
			"cell, taking the combatant's size cells into account.\nThe check fails if no combatant is " +
			"on the cell.", "")]
		public bool checkCellCombatant2 = false;
		
		public override void Execute(BaseEvent baseEvent)
		{
			// Because of the &&, DoCheck and the cell lookups inside it only run when the grid is
			// square.
			if (ORK.Battle.SystemSettings.gridSettings.IsSquare
				&& DoCheck(baseEvent))
			{
				baseEvent.StepFinished(next);
			}
			else
			{
				baseEvent.StepFinished(nextFail);
			}
		}
		
		private bool DoCheck(BaseEvent baseEvent)
		{
			List<BattleGridCellComponent>
				list1 = BattleGridHelper.GetCells(cellObject.GetObject(baseEvent)),
				list2 = BattleGridHelper.GetCells(cellObject2.GetObject(baseEvent));
			
			bool
				fail = false;
			
			for (int i = 0; i < list1.Count; i++)
			{
				// Cells that are null, or that lack a combatant while their side uses the
				// combatant, are left out, so no pair is formed with them.
				if (list1[i] == null || (checkCellCombatant && list1[i].Combatant == null))
				{
					continue;
				}
				
				for (int j = 0; j < list2.Count; j++)
				{
					if (list2[j] == null || (checkCellCombatant2 && list2[j].Combatant == null))
					{
						continue;
					}
					
					bool
						success = false;
					
					if (checkCellCombatant && checkCellCombatant2)
					{
						if (list1[i].Combatant.Grid.CheckDiagonal(list2[j].Combatant))
						{
							success = true;
						}
					}
					else if (checkCellCombatant)
					{
						// With only one side using its combatant, that combatant's grid is asked
						// about the other side's cell; for checkCellCombatant2 the roles of the
						// two lists are swapped.
						if (list1[i].Combatant.Grid.CheckDiagonal(list2[j]))
						{
							success = true;
						}
					}
					else if (checkCellCombatant2)
					{
						if (list2[j].Combatant.Grid.CheckDiagonal(list1[i]))
						{
							success = true;
						}
					}
					else
					{
						if (CubeCoord.IsSquareDiagonal(list1[i].CubeCoord, list2[j].CubeCoord))
						{
							success = true;
						}
					}
					
					// Under All, every formed pair must be diagonal and at least one pair must
					// exist. Under One, the first diagonal pair ends the search with true.
					if (success)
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
			return fail;
		}
		
		public override string GetNodeDetails()
		{
			return cellObject.GetInfoText() + ": " + cellObject2.GetInfoText();
		}
	}
}
