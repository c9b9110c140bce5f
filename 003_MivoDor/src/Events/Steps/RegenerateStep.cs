/*
 * Event step that regenerates each combatant resolved from its object setting, either alone or
 * through its whole group. Optional revival of dead members and a battle-group limit are passed to
 * the regenerate calls. SetData can also fill the object setting from a plain integer "id" entry
 * in the stored data.
 */
using System;
using System.Collections.Generic;

using MivoDor;
using MivoDor.Events;

namespace MivoDor.Events.Steps
{
	/// <summary>
	/// Fills up the status values of a combatant or the combatant's group.
	/// </summary>
	[ORKEditorHelp("Regenerate", "Regenerates all 'Consumable' type status values of a combatant or the combatant's group.", "")]
	[ORKEventStep(typeof(BaseEvent))]
	[ORKNodeInfo("Combatant/Status")]
	public class RegenerateStep : BaseEventStep
	{
		[ORKEditorInfo(labelText = "Combatant")]
		public EventObjectSetting usedObject = new EventObjectSetting();
		
		[ORKEditorHelp("Revive Dead", "Dead members will be revived.", "")]
		[ORKEditorInfo(separator = true)]
		public bool reviveDead = false;
		
		[ORKEditorHelp("Whole Group", "The whole group of the combatant will be regenerated.\n" +
			"If disabled, only the selected combatant will be regenerated.", "")]
		public bool wholeGroup = false;
		
		/// <summary>
		/// This flag is read only on the wholeGroup path; the single-combatant path ignores it.
		/// </summary>
		[ORKEditorHelp("Only Battle Group", "Only members of the battle group will be regenerated.\n" +
			"If disabled, all active members of the combatant's group will be regenerated.", "")]
		[ORKEditorLayout("wholeGroup", true, endCheckGroup = true)]
		public bool onlyBattle = false;
		
		
		/// <summary>
		/// Creates a new instance.
		/// </summary>
		public RegenerateStep() : base()
		{
		}

		
		public override void SetData(DataObject data)
		{
			base.SetData (data);
			
			// When the stored data has an integer "id", the target is set to an event actor with
			// that ID. This overrides the type the base data loaded, and the override happens only
			// after base.SetData has run.
			if(data.Contains<int>("id"))
			{
				this.usedObject.type = EventObjectType.Actor;
				data.Get("id", ref this.usedObject.aID);
			}
		}
		
		
		public override void Execute(BaseEvent baseEvent)
		{
			List<Combatant> combatantList = this.usedObject.GetCombatant(baseEvent);
			// Each resolved combatant is handled in turn. With wholeGroup set, two combatants from
			// the same group cause that group to be regenerated twice.
			for(int i=0; i<combatantList.Count; i++)
			{
				// Null entries are skipped instead of stopping the loop.
				if(combatantList[i] != null)
				{
					if(this.wholeGroup)
					{
						ORK.Access.Group.Regenerate(combatantList[i].Group,
							this.onlyBattle, this.reviveDead);
					}
					else
					{
						ORK.Access.Combatant.Regenerate(combatantList[i], this.reviveDead);
					}
				}
			}
			
			// An empty list simply falls through to here, and the step finishes without
			// regenerating anything.
			baseEvent.StepFinished(next);
		}
	}
}
