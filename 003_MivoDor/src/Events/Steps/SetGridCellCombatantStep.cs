/*
 * Event step that, during a grid battle, uses the first combatant of combatantObject with a battle
 * grid cell. Depending on setType, the combatant becomes the cell's occupant or a guest, the cell
 * becomes its move cell, or it is removed from the cell. The cell is either the nearest suitable
 * one to the combatant's position or taken from cellObject. Set checks the cell, performs the
 * action and can move the combatant onto the cell. The step always goes on to next.
 */
using UnityEngine;
using System.Collections.Generic;
using MivoDor.Behaviours;

namespace MivoDor.Events.Steps
{
	[ORKEditorHelp("Set Grid Cell Combatant", "Set's a combatant to occupy a battle grid cell.\n" +
		"Only possible if the combatant is spawned and the cell is not blocked and currently " +
		"not occupied by another combatant.\nThis will only be performed during grid battles.", "")]
	[ORKEventStep(typeof(BaseEvent))]
	[ORKNodeInfo("Battle/Grid")]
	public class SetGridCellCombatantStep : BaseEventStep
	{
		[ORKEditorInfo(labelText = "Combatant Settings")]
		[ORKEditorHelp("Place At Cell", "Place the combatant at the position of the grid cell.", "")]
		public bool placeAtCell = false;
		public EventObjectSetting
			combatantObject = new EventObjectSetting();
		
		[ORKEditorInfo(separator = true, labelText = "Grid Cell Settings")]
		[ORKEditorHelp("Set As", "Select how the combatant will use the cell:\n- Combatant: " +
			"The combatant will be set as the cell's occupying combatant (only done on free cells).\n" +
			"- Guest: The combatant will be a guest on the cell, while occupying another cell.\n" +
			"- Move: The combatant is currently moving over the cell.\n" +
			"- Remove: The combatant is removed from the cell.", "")]
		public SetCellCombatantType setType = SetCellCombatantType.Combatant;
		[ORKEditorHelp("Use Nearest Cell", "Use the nearest grid cell that isn't blocked " +
			"and not occupied by another combatant.", "")]
		public bool useNearestCell = false;
		[ORKEditorLayout("useNearestCell", false, endCheckGroup = true, autoInit = true)]
		public EventObjectSetting
			cellObject = new EventObjectSetting();
		
		public override void Execute(BaseEvent baseEvent)
		{
			if (ORK.Battle.Grid != null)
			{
				Combatant
					combatant = combatantObject.GetFirstCombatant(baseEvent);
				// A combatant without a game object is skipped, since both the nearest-cell search
				// and the placement use its transform.
				if (combatant != null && combatant.GameObject != null)
				{
					if (useNearestCell)
					{
						// The search radius is unlimited, so any unblocked cell on the grid can be
						// found; Combatant passes over cells another combatant occupies.
						Set(ORK.Battle.Grid.GetNearestCell(
							combatant.GameObject.transform.position,
							Mathf.Infinity, c => BattleGridHelper.IsUnblockedCell(c)
								&& (setType != SetCellCombatantType.Combatant
								|| c.IsEmpty || c.Combatant == combatant)), combatant);
					}
					else
					{
						List<GameObject>
							list = cellObject.GetObject(baseEvent);
						// Cells are tried in order. For every type but Guest, the loop stops after
						// the first cell where Set succeeds; Guest is added to every valid cell.
						for (int i = 0; i < list.Count; i++)
						{
							if (list[i] != null)
							{
								if (Set(BattleGridHelper.GetCell(list[i]), combatant)
									&& SetCellCombatantType.Guest != setType)
								{
									break;
								}
							}
						}
					}
				}
			}
			baseEvent.StepFinished(next);
		}
		
		/// <summary>
		/// Set returns false, with no change, for a null or blocked cell. For Combatant it also
		/// returns false when BattleGridHelper.IsEmptyCell rejects the cell; the other types accept
		/// occupied cells.
		/// </summary>
		private bool Set(BattleGridCellComponent cell, Combatant combatant)
		{
			if (cell != null && !cell.IsBlocked
				&& (setType != SetCellCombatantType.Combatant
				|| BattleGridHelper.IsEmptyCell(cell)))
			{
				if (setType == SetCellCombatantType.Combatant)
				{
					cell.SetCombatant(combatant, false);
				}
				else if (SetCellCombatantType.Guest == setType)
				{
					cell.AddGuest(combatant);
				}
				else if (SetCellCombatantType.Move == setType)
				{
					combatant.Grid.SetMoveCell(cell);
				}
				else if (SetCellCombatantType.Remove == setType)
				{
					cell.RemoveCombatant(combatant);
				}
				// Placement follows any successful action, Remove included.
				if (placeAtCell)
				{
					combatant.GameObject.transform.position = cell.transform.position;
				}
				return true;
			}
			return false;
		}
		
		public override string GetNodeDetails()
		{
			return combatantObject.GetInfoText() + (useNearestCell
				? ": nearest cell" : ": " + cellObject.GetInfoText());
		}
	}
}
