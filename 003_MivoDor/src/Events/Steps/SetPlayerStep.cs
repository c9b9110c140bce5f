/*
 * An event step that makes a combatant the player. The combatant comes either from a configured
 * event object or from the active group by combatant ID. Execute resolves the combatant, passes it
 * to the player handler only if one was found, and then continues with the next step in every
 * case. SetData can also fill the object and ID fields from stored "id" and "id2" entries.
 */
using MivoDor.AI;
using UnityEngine;
using UnityEngine.UI;

namespace MivoDor.Events.Steps
{
	[ORKEditorHelp("Set Player", "Sets a combatant as the new player," +
	                             " the combatant must be a member (active or inactive) of the active player group, " +
	                             "or an actor with a combatant.\n" +
	                             "If the new player's prefab isn't spawned in the scene, " +
	                             "the old player will be destroyed and the new spawned at the position of the old player.\n" +
	                             "If it is already in the scene, " +
	                             "the player/camera controls will be removed from the old player and added to the new player.")]
	[ORKEventStep(typeof(BaseEvent))]
	[ORKNodeInfo("Game/Player")]
	public class SetPlayerStep : BaseEventStep
	{
		[ORKEditorHelp("Use Game Object", "The combatant of a game object is used and joins the active player group.\n" +
		                                  "If the game object doesn't have a combatant, no one is set as the new player.")]
		public bool actor = false;
		
		[ORKEditorInfo(labelText = "Combatant")]
		[ORKEditorLayout("actor", true)]
		public EventObjectSetting usedObject = new EventObjectSetting();
		
		[ORKEditorHelp("Combatant", "Select the combatant that will be checked.")]
		[ORKEditorInfo(ORKDataType.Combatant)]
		[ORKEditorLayout(elseCheckGroup = true, endCheckGroup = true)]
		public int combatantID = 0;

		public SetPlayerStep()
		{
			
		}
		
		/// <summary>
		/// Sets the data for this class instance.
		/// </summary>
		/// <param name="data">Stored data of this class.</param>
		public override void SetData(DataObject data)
		{
			base.SetData(data);
			
			// When the stored data holds an "id" entry, the object source is switched to an actor
			// whose ID comes from "id2", and "id" fills the combatant ID. Without "id", only the
			// base data is applied.
			if (data.Contains<int>("id"))
			{
				this.usedObject.type = EventObjectType.Actor;
				data.Get("id2", ref this.usedObject.aID);

				data.Get("id", ref this.combatantID);
			}
		}
		
		/// <summary>
		/// Executes this step.
		/// </summary>
		/// <param name="baseEvent">Reference to the event that executed this step.</param>
		public override void Execute(BaseEvent baseEvent)
		{
			Combatant combatant = null;
			if (this.actor)
			{
				var newCombatants = this.usedObject.GetCombatant(baseEvent);
				// The loop never breaks, so the last non-null combatant wins. For example, the
				// list [A, null, B] makes B the player.
				for (int i = 0; i < newCombatants.Count; i++)
				{
					if (newCombatants[i] != null)
					{
						combatant = newCombatants[i];
					}
				}
			}
			else
			{
				// The lookup is limited to the active group; if it yields null, the player stays
				// unchanged.
				combatant = ORK.Game.ActiveGroup.GetMember(this.combatantID);
			}
			
			// When no combatant was resolved, the step skips the player change but still moves on
			// below, so the event never stalls here.
			if (combatant != null)
			{
				ORK.Game.PlayerHandler.SetPlayer(combatant, false);
			}
			
			baseEvent.StepFinished(this.next);
		}
		
		/// <summary>
		/// Returns the node details.
		/// </summary>
		/// <returns>The node details.</returns>
		public override string GetNodeDetails()
		{
			return this.actor ? this.usedObject.GetInfoText()
				: ORK.Combatants.GetName(this.combatantID);
		}
	}
}
