/*
 * Event step that writes game objects taken from the current action's grid path into a
 * found/global object list. Depending on storeCombatant, it collects either the selected path
 * cells themselves or the combatants standing on them. cellSelection picks the next, last or all
 * remaining cells, and removeFromPath can take the picked cells off the path as they are read.
 * When foundObject reports a clear, no cells are read and the path is not changed.
 */
using UnityEngine;
using System.Collections.Generic;
using MivoDor.Behaviours;
using MivoDor.Events;

namespace MivoDor.Events.Steps
{
	[ORKEditorHelp("Store Grid Path", "Stores the game objects of the action's grid path cells or combatants placed on those cells into a found/global object.", "")]
	[ORKEventStep(typeof(MivoDor.Events.BattleEvent))]
	[ORKNodeInfo("Battle/Grid Path")]
	public class StoreGridPathStep : BaseEventStep
	{
		/// <summary>
		/// Holds the target list and its change type. The grid path settings below are laid out in
		/// the editor only when the change type is not Clear.
		/// </summary>
		public FoundObjectSetting foundObject = new FoundObjectSetting();

		[ORKEditorHelp("Cell Selection", "Select which cell will be stored:\n" +
		 "- Next: The next cell of the path.\n" +
		 "- Last: The last cell of the path.\n\n" +
		 "- All: All cells of the path.", "")]
		[ORKEditorInfo(separator = true, labelText = "Grid Path Settings")]
		[ORKEditorLayout("foundObject.changeType", ListChangeType.Clear, elseCheckGroup = true)]
		public GridPathCellSelection cellSelection = GridPathCellSelection.Next;
    
		[ORKEditorHelp("Store Combatant", "Store the combatants placed on the cell(s) instead of the cell itself.", "")]
		public bool storeCombatant = false;
		
		/// <summary>
		/// Only shown when storeCombatant is on; passed to the combatant getters so that the path's
		/// user can be left out.
		/// </summary>
		[ORKEditorHelp("Ignore User", "The user of the path will not be stored.", "")]
		[ORKEditorInfo(indent = true)]
		[ORKEditorLayout("storeCombatant", true, endCheckGroup = true)]
		public bool ignoreUser = true;
		
		[ORKEditorHelp("Remove Cell", "Removes the stored cell(s) from the remaining path.", "")]
		[ORKEditorLayout(endCheckGroup = true)]
		public bool removeFromPath = false;

		public StoreGridPathStep()
		{

		}

		public override void SetData(DataObject data)
		{
			base.SetData(data);

			// foundObject reads its own settings from this step's data only when an int
			// "changeType" entry exists there.
			if (data.Contains<int>("changeType"))
			{
				this.foundObject.SetData(data);
			}
		}

		/// <summary>
		/// Executes the step.
		/// </summary>
		/// <param name="baseEvent">Used event.</param>
		public override void Execute(BaseEvent baseEvent)
		{
			if (!this.foundObject.IsClear(baseEvent) && baseEvent is BattleEvent)
			{
				BattleEvent battleEvent = baseEvent as BattleEvent;
				if (battleEvent.Action != null && battleEvent.Action.GridPath != null)
				{
					List<GameObject> objList = new List<GameObject>();
					
					if (this.storeCombatant)
					{
						#region StoreCombatants
						// Stays null if the selection matches none of the three values, which
						// leaves objList empty.
						List<Combatant> elem = null;
						if (this.cellSelection == GridPathCellSelection.Next)
						{
							elem = battleEvent.Action.GridPath.GetNextPathCellCombatants(this.ignoreUser, this.removeFromPath);
						}
						else if (GridPathCellSelection.Last == this.cellSelection)
						{
							elem = battleEvent.Action.GridPath.GetLastPathCellCombatants(this.ignoreUser, this.removeFromPath);
						}
						else if (GridPathCellSelection.All == this.cellSelection)
						{
							elem = battleEvent.Action.GridPath.GetRemainingPathCombatants(this.ignoreUser, this.removeFromPath);
						}
                        
						if (elem != null)
						{
							for (int n = 0; n < elem.Count; n++)
							{
								// Null combatants and combatants without a game object are
								// skipped, so fewer objects than combatants may be stored.
								if (elem[n] != null && elem[n].GameObject != null)
								{
									objList.Add(elem[n].GameObject);
								}
							}
						}
						#endregion
					}
					else
					{
						#region StoreCells
						if (this.cellSelection == GridPathCellSelection.Next)
						{
							// removeFromPath is passed through, so reading the cell also removes
							// it when that option is on.
							BattleGridCellComponent elem = battleEvent.Action.GridPath.GetNextPathCell(this.removeFromPath);
							if (elem != null)
							{
								objList.Add(elem.gameObject);
							}
						}
						else if (GridPathCellSelection.Last == this.cellSelection)
						{
							BattleGridCellComponent elem = battleEvent.Action.GridPath.GetLastPathCell(this.removeFromPath);
							if (elem != null)
							{
								objList.Add(elem.gameObject);
							}
						}
						else if (GridPathCellSelection.All == this.cellSelection)
						{
							// A null result from GetRemainingPath leaves objList empty rather than
							// failing the step.
							List<BattleGridCellComponent> list = battleEvent.Action.GridPath.GetRemainingPath(this.removeFromPath);
							if (list != null)
							{
								for (int n = 0; n < list.Count; n++)
								{
									if (list[n] != null)
									{
										objList.Add(list[n].gameObject);
									}
								}
							}
						}
						#endregion
					}
					
					#region StoreObjects
					// Store is called even with an empty list, e.g. when the path has no next
					// cell.
					this.foundObject.Store(objList, baseEvent);
					#endregion
				}
			}
			baseEvent.StepFinished(this.next);
		}

		public override string GetNodeDetails()
		{
			return this.foundObject.GetInfoText() + " " + this.cellSelection.ToString() + (this.removeFromPath ? " (remove)" : "");
		}
	}
}
