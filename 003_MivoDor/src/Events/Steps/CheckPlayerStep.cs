using MivoDor.AI;
using UnityEngine;
using UnityEngine.UI;

namespace MivoDor.Events.Steps
{
	[ORKEditorHelp("Check Player", "Checks if a selected combatant or object is the player (leader of the active group).\n" +
	                               "If the combatant or object is the player, 'Success' will be executed, otherwise 'Failed'.")]
	[ORKEventStep(typeof(BaseEvent))]
	[ORKNodeInfo("Game/Player", "Check/Player Group")]
	public class CheckPlayerStep : BaseEventCheckStep
	{
		[ORKEditorInfo(separator = true, labelText = "Check Object")]
		[ORKEditorLayout("checkObject", true, autoInit = true)]
		public EventObjectSetting useObject;
		
		
		[ORKEditorHelp("Check Object", "Check an object (e.g. actor) if it is the player.\n" +
		                               "If disabled, the player will be checked for a selected combatant.")]
		public bool checkObject = false;
		
		[ORKEditorHelp("Combatant", "Select the combatant that will be checked.")]
		[ORKEditorInfo(ORKDataType.Combatant)]
		[ORKEditorLayout(elseCheckGroup = true, endCheckGroup = true)]
		public int combatant = 0;

		public CheckPlayerStep()
		{
		}


		/// <summary>
		/// Sets the data for this class instance.
		/// </summary>
		/// <param name="data">Stored data of this class.</param>
		public override void SetData(DataObject data)
		{
			base.SetData(data);
			
			// The combatant ID is only overwritten when an int "id" entry exists.
			if (data.Contains<int>("id"))
			{
				data.Get("id", ref this.combatant);
			}
		}

		/// <summary>
		/// Executes this step.
		/// </summary>
		/// <param name="baseEvent">Reference to the event that executed this step.</param>
		public override void Execute(BaseEvent baseEvent)
		{
            // This stays false unless a check passes. A missing leader therefore always leads to
            // 'Failed', and RealID is never read from a null leader.
            bool succeeded = false;
            if (this.checkObject)
			{
				// check game object is player
				var newCombatants = this.useObject.GetCombatant(baseEvent);
				// Succeeds if any found combatant is the active group's leader. An empty list or
				// one with only nulls gives 'Failed'.
				for (int i = 0; i < newCombatants.Count; i++)
				{
					// The null check keeps a null entry from matching when the group has no
					// leader.
					if (newCombatants[i] != null
					    && ORK.Game.ActiveGroup.Leader == newCombatants[i])
					{
						succeeded = true;
						break;
					}
				}
			}
			else
			{
				// check selected combatant is player
				if (ORK.Game.ActiveGroup.Leader != null
				    && ORK.Game.ActiveGroup.Leader.RealID == this.combatant)
				{
					succeeded = true;
				}
			}
			
			// Exactly one of the two branches runs: next on success, nextFail otherwise.
			if (succeeded)
			{
				baseEvent.StepFinished(this.next);
			}
			else
			{
				baseEvent.StepFinished(this.nextFail);
			}
		}
		
		/// <summary>
		/// Returns the node details.
		/// </summary>
		/// <returns>The node details.</returns>
		public override string GetNodeDetails()
		{
			return this.checkObject ? this.useObject.GetInfoText()
				: ORK.Combatants.GetName(this.combatant);
		}
	}
}
