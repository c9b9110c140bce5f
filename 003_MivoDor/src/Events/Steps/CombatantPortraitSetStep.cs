using System.Collections.Generic;
using UnityEngine;
using MivoDor.AI;
using MivoDor.Behaviours;
using MivoDor.Events;
using MivoDor.Formulas;
using MivoDor.UI;

namespace MivoDor.Events.Steps
{
	/// <summary>
	/// Event step to apply a portrait set to a combatant.
	/// </summary>
	[ORKEditorHelp("Combatant Portrait Set", "Changes the portrait set of a combatant.", "")]
	[ORKEventStep(typeof(BaseEvent))]
	[ORKNodeInfo("Combatant/Combatant")]
	public class CombatantPortraitSetStep : BaseEventStep
	{
		/// <summary>
		/// The used combatant.
		/// </summary>
		[ORKEditorInfo(labelText = "Combatant")]
		public EventObjectSetting usedObject = new EventObjectSetting();
		
		/// <summary>
		/// If enabled, the set is selected randomly.
		/// </summary>
		[ORKEditorHelp("Random", "Use a random set (defined in the combatant's settings).\n" +
			"If disabled, uses the portrait set of a defined index.", "")]
		[ORKEditorInfo(separator = true, labelText = "Portrait Set")]
		public bool random = true;
		
		/// <summary>
		/// The index of the used portrait type.
		/// </summary>
		[ORKEditorInfo(labelText = "Portrait Set Index")]
		[ORKEditorLayout("random", false, endCheckGroup = true)]
		public EventInteger value = new EventInteger();

		/// <summary>
		/// Called, to execute the step.
		/// </summary>
		/// <param name="baseEvent">Base event.</param>
		public override void Execute(BaseEvent baseEvent)
		{
			List<Combatant> combatants = this.usedObject.GetCombatant(baseEvent);
			for (int i = 0; i < combatants.Count; i++)
			{
				if (combatants[i] != null)
				{
					// The random choice is made for each combatant separately, so combatants
					// handled by the same step can end up with different sets.
					if (this.random)
					{
						combatants[i].UI.RandomPortraitIndex();
					}
					else
					{
						// The index is evaluated again for each combatant, so a value that depends
						// on the event can differ between them. This step does no range check on
						// the index.
						combatants[i].UI.PortraitIndex = this.value.GetValue(baseEvent);
					}
				}
			}
			// Finishes in the same frame after all the combatants have been updated.
			baseEvent.StepFinished(this.next);
		}
		
		/// <summary>
		/// Gets a custom node detail string for the editor.
		/// </summary>
		/// <returns>The node detail.</returns>
		public override string GetNodeDetails()
		{
			// The editor node shows either "Random" or the description of the index value,
			// depending on which mode is selected.
			return this.usedObject.GetInfoText() + ": " + (this.random ? "Random" : this.value.GetInfoText());
		}
	}
}
