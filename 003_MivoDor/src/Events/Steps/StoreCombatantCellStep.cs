/*
 * Saves, loads or clears the stored grid cell data of each combatant taken from the used object,
 * depending on the store type. Save and Load hand the combatant to its own stored cell data, and
 * Load's placement is left to Restore. The step always continues with its next step afterwards.
 */
using System;
using System.Collections.Generic;

using UnityEngine;

using MivoDor.Events;

namespace MivoDor.Events.Steps
{
	/// <summary>
	/// Store Combatant Cell step.
	/// </summary>
	[ORKEditorHelp("Store Combatant Cell", "The combatant's current cell coordinate and direction will be stored, loaded "
	               + "or removes the stored cell data.\nThe cell's data is stored per combatant (also saved with save "
	               + "games), use it to remember the combatant's cell between battles.\nLoading the stored cell data "
	               + "will place or spawn the combatant on that cell, if possible (i.e. cell is empty and not a blocked).", "")]
	[ORKEventStep(typeof(BaseEvent))]
	[ORKNodeInfo("Battle/Grid")]
	public class StoreCombatantCellStep : BaseEventStep
	{
		[ORKEditorHelp("Store Type", "Select if the data is stored, loaded or cleared:\n"
	               	   + "- Save: Stores the combatant's current cell.\n"
	               	   + "- Load: Loads the combatant's stored cell (places/spawns the combatant on the cell).\n"
	                   + "- Clear: Removes the stored cell data.", "")]
		public DataStoreType type = DataStoreType.Save;
		
		[ORKEditorInfo(separator = true, labelText = "Combatant")]
		public EventObjectSetting usedObject = new EventObjectSetting();

		/// <summary>
		/// Creates the default instance of the <see cref="StoreCombatantCellStep"/> class.
		/// </summary>
		public StoreCombatantCellStep()
		{
			
		}

		/// <summary>
		/// Called when the step will be executed.
		/// </summary>
		/// <param name="baseEvent">The event the step belongs to.</param>
		public override void Execute(BaseEvent baseEvent)
		{
			if (DataStoreType.Clear == this.type)
			{
				List<Combatant> list = this.usedObject.GetCombatant(baseEvent);
				for (int i = 0; i < list.Count; i++)
				{
					// Clear skips null entries and combatants that report no stored cell data.
					if (list[i] != null && list[i].Grid.HasStoredCell)
					{
						list[i].Grid.Stored.Clear();
					}
				}
			}
			else
			{
				List<Combatant> list = this.usedObject.GetCombatant(baseEvent);
				for (int i = 0; i < list.Count; i++)
				{
					if (list[i] != null)
					{
						// Save overwrites any cell data already stored for this combatant.
						if (this.type == DataStoreType.Save)
						{
							list[i].Grid.Stored.Store(list[i]);
						}
						else if (DataStoreType.Load == this.type)
						{
							list[i].Grid.Stored.Restore(list[i]);
						}
					}
				}
			}
			// Reached for every store type, even when no combatant was found.
			baseEvent.StepFinished(this.next);
		}
		
		/// <summary>
		/// Gets the node details.
		/// </summary>
		public override string GetNodeDetails()
		{
			// Shows the used object and the store type, such as Save, Load or Clear.
			return this.usedObject.GetInfoText() + ": " + this.type;
		}
	}
}
