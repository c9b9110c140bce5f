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
	/// Event step to block conditional prefabs on a combatant.
	/// </summary>
	[ORKEditorHelp("Block Conditional Prefabs", "Blocks or unblocks using conditional prefabs on a combatant.", "")]
	[ORKEventStep(typeof(BaseEvent))]
	[ORKNodeInfo("Combatant/Combatant")]
	public class BlockConditionalPrefabsStep : BaseEventStep
	{
		/// <summary>
		/// If enabled, blocks using conditional prefabs.
		/// </summary>
		[ORKEditorHelp("Block/Unblock", "If enabled, blocks the combatant's conditional prefabs (and returns to the default prefab).\n" +
			"If disabled, allows using conditional prefabs.", "")]
		public bool block = false;

		/// <summary>
		/// The used combatant.
		/// </summary>
		[ORKEditorInfo(separator = true, labelText = "Combatant")]
		public EventObjectSetting usedObject = new EventObjectSetting();

		/// <summary>
		/// Called, to execute the step.
		/// </summary>
		/// <param name="baseEvent">Base event.</param>
		public override void Execute(BaseEvent baseEvent)
		{
			// Each non-null combatant gets the same flag, so one step blocks or unblocks every
			// selected combatant together.
			List<Combatant> combatants = this.usedObject.GetCombatant(baseEvent);
			for (int i = 0; i < combatants.Count; i++)
			{
				if (combatants[i] != null)
				{
					// Setting true goes back to the default prefab; setting false only allows
					// conditional prefabs again.
					combatants[i].Object.BlockConditionalPrefabs = block;
				}
			}
			// Moves on at once, whether or not the flag changed anything.
			baseEvent.StepFinished(this.next);
		}
		
		/// <summary>
		/// Gets a custom node detail string for the editor.
		/// </summary>
		/// <returns>The node detail.</returns>
		public override string GetNodeDetails()
		{
			return this.usedObject.GetInfoText() + ": " + (this.block ? "Block" : "Unblock");
		}
	}
}
