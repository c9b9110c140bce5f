/*
 * Checks whether battle grid cells on the event's chosen game objects are empty, then branches to
 * 'Success' or 'Failed'. Execute resolves the objects and hands them to DoCheck, which applies the
 * All or One rule from the needed field.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using MivoDor;
using MivoDor.Behaviours;


namespace MivoDor.Events.Steps
{

	[ORKEditorHelp("Is Grid Cell Empty", "Checks if a battle grid cell on a game object is empty (i.e. no combatant is occupying it).\n" +
		"If the cell is empty, 'Success' will be executed, otherwise (or if no cell on the game object) 'Failed'.", "")]
	[ORKEventStep(typeof(BaseEvent))]
	[ORKNodeInfo("Battle/Grid", "Check/Battle")]
	public class IsGridCellEmptyStep : BaseEventCheckStep
	{

		[ORKEditorInfo(labelText = "Cell Object")]
		public EventObjectSetting cellObject = new EventObjectSetting();

		/// <summary>
		/// All requires every non-null object to carry an empty cell. One requires at least one
		/// such object.
		/// </summary>
		[ORKEditorHelp("Needed", "Either all or only one of the used cells must be empty.", "")]
		[ORKEditorInfo(isEnumToolbar = true, toolbarWidth = 75f)]
		public Needed needed = Needed.All;
		
		
		public IsGridCellEmptyStep()
		{

		}


		public override void Execute(BaseEvent baseEvent)
		{
			if (this.DoCheck(this.cellObject.GetObject(baseEvent)))
			{
				baseEvent.StepFinished(this.next);
			}
			else
			{
				baseEvent.StepFinished(this.nextFail);
			}
		}

		/// <summary>
		/// With All, the first object that is not an empty cell fails the check. With One, the
		/// first empty cell succeeds.
		/// </summary>
		private bool DoCheck(List<GameObject> list)
		{
			// Set as soon as an empty cell is seen, and returned when no early exit happened. So
			// an empty list, or one holding only null entries, returns false under either rule.
			bool needsOne = false;
			for (int i = 0; i < list.Count; ++i)
			{
				if (list[i] != null)
				{
					BattleGridCellComponent cell = list[i].GetComponent<BattleGridCellComponent>();
					if (cell != null && cell.IsEmpty)
					{
						if (Needed.One == this.needed)
						{
							return true;
						}
						needsOne = true;
					}
					else if (this.needed == Needed.All)
					{
						// Under All, an object without a cell component fails the check just as an
						// occupied cell does. Under One, such objects are skipped and the loop
						// goes on.
						return false;
					}
				}

			}
			return needsOne;
		}

        public override string GetNodeDetails()
        {
            return this.cellObject.GetInfoText();
        }
	}
}
