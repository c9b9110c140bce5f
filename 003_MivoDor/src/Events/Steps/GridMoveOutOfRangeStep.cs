/*
 * Event step that checks whether the mover of the current action's grid path is crossing the use
 * range of chosen combatants, in either direction. Execute first keeps the combatants whose range
 * test at the mover's current object matches the start condition. It then reruns the test on the
 * selected path cell or cells with the opposite flag, so a combatant survives only when its range
 * status changes. Any survivor makes the check valid, and survivors can be stored as objects
 * through foundObject.
 */
using UnityEngine;
using System.Collections.Generic;
using MivoDor.Behaviours;
using MivoDor.Events;

namespace MivoDor.Events.Steps
{
	[ORKEditorHelp("Grid Move Out Of Range", "Checks if the grid path mover is moving out of use range of a combatant's "+
		"base/counter attack, ability, class ability, item shortcut slot (assigned with an ability or item), "+
		"battle range template or a custom battle range.\n"+
		"Moving out of range means that the current position is within use range, but the next or last cell of the grid path is outside of use range.\n" +
		"Optionally store the combatants the mover is moving out of range from in found/global objects.\n" +
		"This node is only performed by actions that have a grid path.\n" +
		"If the check is valid, 'In Range' will be executed, otherwise 'Out Of Range'.", "")]
	[ORKEventStep(typeof(MivoDor.Events.BattleEvent))]
	[ORKNodeInfo("Battle/Grid Path", "Check/Battle")]
	public class GridMoveOutOfRangeStep : BaseEventCheckStep
	{
		/// <summary>
		/// Not assigned here; Execute reads it only when storeUsers is set.
		/// </summary>
		[ORKEditorLayout("storeUsers", true, endCheckGroup = true, autoInit = true)]
        public FoundObjectSetting foundObject;

		[ORKEditorHelp("Move In Range", "Check if the grid path mover is moving into use range into range.\n" +
			"Moving into range means that the current position is out of range, but the next/last cell of the grid path is in range.\n"+
			"If disabled, moving out of range is checked (i.e. currently in range, moving out of range).", "")]
		public bool checkMoveInRange = false;
		
		[ORKEditorHelp("Cell Selection", "Select which cell will be checked:\n" +
			"- Next: The next cell of the path.\n" +
			"- Last: The last cell of the path.\n\n" +
			"- All: All cells of the path.", "")]
		public GridPathCellSelection cellSelection = GridPathCellSelection.Last;
			
		[ORKEditorInfo(separator = true)]
        public UseRangeCheck useRangeCheck = new UseRangeCheck();

        [ORKEditorInfo(separator = true, labelText = "User (Combatant)")]
        public EventObjectSetting userObject = new EventObjectSetting();

		[ORKEditorHelp("Store Users", "Store all users with a valid condition (i.e. mover moving out of range from) in a found/global object list.", "")]
		[ORKEditorInfo(separator = true)]
		public bool storeUsers = false;

		public GridMoveOutOfRangeStep()
		{
			
		}

		public override void Execute(BaseEvent baseEvent)
		{
			bool valid = false;
			if (baseEvent is BattleEvent)
			{
				BattleEvent battleEvent = (BattleEvent)baseEvent;
				// Without a path user that has a game object there is no position to test from, so
				// the step fails and stores nothing.
				if (battleEvent.Action != null && battleEvent.Action.GridPath != null &&
					battleEvent.Action.GridPath.User != null &&
					battleEvent.Action.GridPath.User.GameObject != null)
				{
					List<Combatant> list = this.userObject.GetCombatant(baseEvent);
					List<Combatant> resultList = new List<Combatant>();
					
					// The flag here is the inverse of the one used for the path cells, so the two
					// passes test opposite range conditions.
					this.useRangeCheck.CheckGetUsers(
						list,
						battleEvent.Action.GridPath.User.GameObject,
						ref resultList,
						!this.checkMoveInRange);
					
					if (resultList.Count > 0)
					{
						// Survivors of the first pass become the input of the second pass.
						// resultList is replaced so that it holds only second-pass results.
						list = resultList;
						resultList = new List<Combatant>();
						
					    if (GridPathCellSelection.All == this.cellSelection)
					    {
							// Every remaining cell adds into the same resultList, so one matching
							// cell anywhere on the path is enough for the check to be valid.
							List<BattleGridCellComponent> elemList = battleEvent.Action.GridPath.GetRemainingPath(false);
							if (elemList != null)
							{
								for (int n = 0; n < elemList.Count; n++)
								{
									if (elemList[n] != null)
									{
										this.useRangeCheck.CheckGetUsers(
											list,
											elemList[n].gameObject,
											ref resultList,
											this.checkMoveInRange);
									}
								}
								
								if (resultList.Count > 0)
								{
									valid = true;
								}
							}
					    }
					    else
					    {
							BattleGridCellComponent elem = null;
							if (this.cellSelection == GridPathCellSelection.Next)
							{
								// Passing false reads the cell without removing it from the path;
								// StoreGridPathStep passes its remove option through the same
								// parameter.
								elem = battleEvent.Action.GridPath.GetNextPathCell(false);
							}
							else if (GridPathCellSelection.Last == this.cellSelection)
							{
								elem = battleEvent.Action.GridPath.GetLastPathCell(false);
							}
							// With no cell to check, resultList stays empty and the step fails.
							if (elem != null)
							{
								this.useRangeCheck.CheckGetUsers(
									list,
									elem.gameObject,
									ref resultList,
									this.checkMoveInRange);
								
								if (resultList.Count > 0)
								{
									valid = true;
								}
							}
					    }
					}
					
					#region StoreUsers
					// Stores the final second-pass survivors. When the first pass found none,
					// resultList is still the empty first-pass list, so an empty object list is
					// handed over.
					if (this.storeUsers)
					{
						List<GameObject> objList = new List<GameObject>();
						for (int n = 0; n < resultList.Count; n++)
						{
							if (resultList[n] != null && resultList[n].GameObject != null)
							{
								objList.Add(resultList[n].GameObject);
							}
						}
						if (!this.foundObject.IsClearAdd(objList, baseEvent))
						{
							this.foundObject.Store(objList, baseEvent);
						}
					}
					#endregion
				}
			}
			if (valid)
			{
				baseEvent.StepFinished(this.next);
			}
			else
			{
				baseEvent.StepFinished(this.nextFail);
			}
		}

		public override string GetNextName(int index)
		{
			// Index 0 names the success branch and index 1 the failure branch; any other index
			// gets an empty name.
			if (index == 0)
			{
				return "In Range";
			}
			else if (index == 1)
			{
				return "Out Of Range";
			}
			return "";
		}

		public override string GetNodeDetails()
		{
			return this.userObject.GetInfoText() + ": " + this.useRangeCheck.GetInfoText();
		}
	}
}
