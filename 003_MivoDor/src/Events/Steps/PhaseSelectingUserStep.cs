/*
 * Event step that, only while a phase battle is running, passes the first combatant resolved from
 * its object setting to the phase system's click handler, as if that combatant had been clicked.
 * The event then continues whether or not anything was changed.
 */
using MivoDor;
using MivoDor.Events;

namespace MivoDor.Events.Steps
{
	/// <summary>
	/// Sets the select user of a running phase battle to a new combatant.
	/// </summary>
	[ORKEditorHelp("Phase Selecting User", "Changes a running 'Phase' battle's currently selecting user " +
		"to a defined combatant.\nOnly used during 'Phase' battles and if the defined combatant is a " +
		"member of the player group.", "")]
	[ORKEventStep(typeof(BaseEvent))]
	[ORKNodeInfo("Battle/Battle")]
	public class PhaseSelectingUserStep : BaseEventStep
	{
		[ORKEditorInfo(labelText = "Combatant")]
		public EventObjectSetting usedObject = new EventObjectSetting();
		
		
		/// <summary>
		/// Creates a new instance.
		/// </summary>
		public PhaseSelectingUserStep() : base()
		{
		}
		
		
		public override void Execute (BaseEvent baseEvent)
		{
			// Outside a phase battle the step does nothing but still finishes, so the event does
			// not stall here.
			if(ORK.Battle.IsPhase())
			{
				// Only the first combatant found is used, even if the setting resolves to several.
				Combatant combatant = this.usedObject.GetFirstCombatant(baseEvent);
				if(combatant != null)
				{
					ORK.Battle.SystemSettings.phase.CombatantClicked(combatant);
				}
			}
						
			// Reached on every path, including a null combatant, so the event always moves on.
			baseEvent.StepFinished(next);
		}
		
		
		public override string GetNodeDetails ()
		{
			return this.usedObject.GetInfoText();
		}
	}
}
