using System;
using System.Collections.Generic;

using UnityEngine;

using MivoDor.Events;

namespace MivoDor.Events.Steps
{
	/// <summary>
	/// Check Grid Cell Type step.
	/// </summary>
	[ORKEditorHelp("Check Grid Cell Type", "Checks if a cell (or combatant's cell) matches a defined grid cell type.\n"
	               + "If the check is valid, 'In Range' will be executed, otherwise 'Out Of Range'.", "")]
	[ORKEventStep(typeof(BaseEvent))]
	[ORKNodeInfo("Battle/Grid", "Check/Battle")]
	public class CheckGridCellTypeStep : BaseEventCheckStep
	{
		[ORKEditorInfo(labelText = "Cell Object")]
		public EventObjectSetting cellObject = new EventObjectSetting();		
		
		[ORKEditorHelp("Needed", "Either all or only one of the used cells must be empty.", "")]
		[ORKEditorInfo(isEnumToolbar = true, toolbarWidth = 75)]
		public Needed needed = Needed.All;	
		
		[ORKEditorHelp("Grid Cell Type", "Select the grid cell type that will be used.", "")]
		[ORKEditorInfo(ORKDataType.BattleGridCellTypes, noAutoAdd = true)]
		[ORKEditorArray(false, "Add Grid Cell Type", "Adds a grid cell type that will be used.", "",
		                "Remove", "Removes the grid cell type.", "", noRemoveCount = 1, isHorizontal = true)]
		public int[] gridCellTypeID = new int[1];

		/// <summary>
		/// Creates the default instance of the <see cref="CheckGridCellTypeStep"/> class.
		/// </summary>
		public CheckGridCellTypeStep()
		{
			
		}

		/// <summary>
		/// Called when the step will be executed.
		/// </summary>
		/// <param name="baseEvent">The event the step belongs to.</param>
		public override void Execute(BaseEvent baseEvent)
		{
			// A valid check continues on 'next', a failed one on 'nextFail'.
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
		/// Performs the check on all objects in the list.
		/// </summary>
		/// <param name="list">the list with objects.</param>
		private bool DoCheck(List<GameObject> list)
		{
			// Stays false until a matching cell is seen, so an empty list, or one holding only
			// nulls, fails in both modes.
			bool valid = false;
			for (int i = 0; i < list.Count; ++i)
			{
				// Null entries are skipped and count neither for nor against the check.
				if (list[i] != null)
				{
					Behaviours.BattleGridCellComponent cell = BattleGridHelper.GetCell(list[i]);
					// An object without a cell counts as not matching, the same as a cell of
					// another type.
					if (cell != null && BattleGridHelper.IsCellType(cell, this.gridCellTypeID))
					{
						if (Needed.One == this.needed)
						{
							// With Needed One the first match ends the check early.
							return true;
						}
						valid = true;
					}
					else if (this.needed == Needed.All)
					{
						// With Needed All the first object that does not match ends the check as
						// failed.
						return false;
					}
				}
			}
			return valid;
		}
		
		/// <summary>
		/// Gets the node details.
		/// </summary>
		public override string GetNodeDetails()
		{
			return this.cellObject.GetInfoText();
		}
	}
}
