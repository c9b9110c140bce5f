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
	/// Event step that respawns a combatant.
	/// </summary>
	[ORKEditorHelp("Respawn Combatant", "Respawns a combatant's group that was spawned by a 'Combatant Spawner' component.\n" +
		"The respawn only happens if the spawn conditions are still valid " +
		"and after the defined respawn time of the component.", "")]
	[ORKEventStep(typeof(BaseEvent))]
	[ORKNodeInfo("Combatant/Combatant")]
	public class RespawnCombatantStep : BaseEventStep
	{
		/// <summary>
		/// If enabled, force the spawner's respawn even if a battle member of the combatant's group is still alive.
		/// </summary>
		[ORKEditorHelp("Force Respawn", "Force the combatant spawner's respawn even if a battle member of the combatant's group is still alive." +
			"\nIf disabled, respawn only happens if all battle members of the combatant's group are dead.", "")]
		public bool force = false;
		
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
			// Every combatant selected by the event object setting is handled, and null entries in
			// the list are skipped.
			List<Combatant> combatants = this.usedObject.GetCombatant(baseEvent);
			// Tracks the groups already visited, so a spawner is asked to respawn only once per
			// group even when several members of that group are selected.
			HashSet<Group> groups = new HashSet<Group>();
			for (int i = 0; i < combatants.Count; i++)
			{
				if (combatants[i] != null && !groups.Contains(combatants[i].Group))
				{
					// Groups that were not created by a spawner have no spawn origin and are only
					// marked as visited.
					if (combatants[i].Group.SpawnOrigin != null)
					{
						// The spawner still applies its own spawn conditions and respawn time;
						// force only drops the requirement that every battle member of the group
						// is dead.
						combatants[i].Group.SpawnOrigin.CheckRespawn(this.force);
					}
					groups.Add(combatants[i].Group);
				}
			}
			// Always continues with the next step right away, without waiting for the respawn to
			// take place.
			baseEvent.StepFinished(this.next);
		}
		
		/// <summary>
		/// Gets a custom node detail string for the editor.
		/// </summary>
		/// <returns>The node detail.</returns>
		public override string GetNodeDetails()
		{
			return this.usedObject.GetInfoText();
		}
	}
}
