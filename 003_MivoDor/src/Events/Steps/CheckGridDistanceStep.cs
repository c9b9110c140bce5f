/*
 * Event step that compares the grid distance of every pairing of cells from two object settings
 * against a value check, then continues at next or nextFail. Execute calls DoCheck, which collects
 * the cells of both settings through BattleGridHelper.GetCells and walks each pair in a nested
 * loop. For each pair it chooses one of four tests, depending on whether the cell's combatant
 * stands in for either side. The Needed setting decides when the loop can stop early.
 */
using UnityEngine;
using System.Collections.Generic;
using MivoDor.Behaviours;

namespace MivoDor.Events.Steps
{
	[ORKEditorHelp("Check Grid Distance", "The distance between two grid cells is " +
		"checked against a value.\nIf the check is valid, 'Success' is executed, otherwise 'Failed'.", "")]
	[ORKEventStep(typeof(BaseEvent))]
	[ORKNodeInfo("Battle/Grid", "Check/Battle")]
	public class CheckGridDistanceStep : BaseEventCheckStep
	{
		[ORKEditorInfo(labelText = "Cell Object")]
		public EventObjectSetting
			cellObject = new EventObjectSetting();
		[ORKEditorHelp("Check Cell Combatant", "The distance check uses the combatant placed on the " +
			"cell, taking the combatant's size cells into account.\nThe check fails if no combatant is " +
			"on the cell.", "")]
		public bool checkCellCombatant = false;
		[ORKEditorInfo(separator = true, labelText = "Cell Object 2")]
		public EventObjectSetting
			cellObject2 = new EventObjectSetting();
		[ORKEditorHelp("Check Cell Combatant", "The distance check uses the combatant placed on the " +
			"cell, taking the combatant's size cells into account.\nThe check fails if no combatant is " +
			"on the cell.", "")]
		public bool checkCellCombatant2 = false;
		[ORKEditorHelp("Block Diagonal Distance 1", "Diagonal cells in square grids will have a distance " +
			"of 2 instead of 1 (when 'Diagonal Distance 1' is enabled in the grid settings).", "")]
		[ORKEditorInfo(separator = true, labelText = "Check")]
		public bool blockDiagonalDistance1 = false;
		[ORKEditorHelp("Needed", "Either all or only one of the objects " +
			"must match the defined check.", "")]
		[ORKEditorInfo(isEnumToolbar = true, toolbarWidth = 75)]
		public Needed needed = Needed.All;
		public EventValueCheck check = new EventValueCheck();
		
		public override void SetData(DataObject data)
		{
			base.SetData(data);
			
			// Runs after base.SetData, so the loaded check is passed through UpgradeEventFloat
			// with the 'distance' and 'distance2' keys of data.
			check.UpgradeEventFloat(data, "check", "distance", "distance2");
		}
		
		public override void Execute(BaseEvent baseEvent)
		{
			if (DoCheck(baseEvent))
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
			
			// fail stays false until a pair passes and is returned when the loops end. Empty
			// lists, or lists where every cell is skipped, therefore lead to nextFail in both
			// Needed modes.
			bool
				fail = false;
			
			for (int i = 0; i < list1.Count; i++)
			{
				// A null cell, or a cell with no combatant while checkCellCombatant is set, takes
				// no part in any pair rather than counting as a failed pair.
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
						// Both sides use combatants, so the distance is measured from combatant to
						// combatant. Both check values are cast to int, which drops fractions (2.7
						// becomes 2), and a missing value2 counts as 0.
						if (list1[i].Combatant.Grid.CheckDistance(list2[j].Combatant,
							blockDiagonalDistance1,
							(int)check.value.GetValue(baseEvent), 
							(int)(check.value2 == null ? 0 : check.value2.GetValue(baseEvent)),
							check.type))
						{
							success = true;
						}
					}
					else if (checkCellCombatant)
					{
						// With only one side using its combatant, that combatant's grid measures
						// to the other side's cell; for checkCellCombatant2 the two lists swap
						// roles.
						if (list1[i].Combatant.Grid.CheckDistance(list2[j],
							blockDiagonalDistance1,
							(int)check.value.GetValue(baseEvent), 
							(int)(check.value2 == null ? 0 : check.value2.GetValue(baseEvent)),
							check.type))
						{
							success = true;
						}
					}
					else if (checkCellCombatant2)
					{
						if (list2[j].Combatant.Grid.CheckDistance(list1[i],
							blockDiagonalDistance1,
							(int)check.value.GetValue(baseEvent), 
							(int)(check.value2 == null ? 0 : check.value2.GetValue(baseEvent)),
							check.type))
						{
							success = true;
						}
					}
					else
					{
						// Neither side uses a combatant, so the plain cube coordinate distance
						// goes through check.Check, which reads its values itself without the int
						// casts.
						if (check.Check(list1[i].CubeCoord.Distance(list2[j].CubeCoord, blockDiagonalDistance1),
							baseEvent))
						{
							success = true;
						}
					}
					
					// Example with two cells in list1 and one in list2: under All, pair (0,0)
					// passing sets fail and pair (1,0) failing returns false. Under One, the first
					// passing pair returns true at once.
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
