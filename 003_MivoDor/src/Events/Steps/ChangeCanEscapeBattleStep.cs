/*
 * Event step that copies its configured boolean into the battle system's escape flag, then
 * continues with the next step right away.
 */
using MivoDor;
using MivoDor.Events;

namespace MivoDor.Events.Steps
{
	/// <summary>
	/// Changes whether the player can escape the battle.
	/// </summary>
	[ORKEditorHelp("Change Can Escape Battle", "Changes if the player can escape the battle.", "")]
	[ORKEventStep(typeof(BaseEvent))]
	[ORKNodeInfo("Battle/Battle")]
	public class ChangeCanEscapeBattleStep : BaseEventStep
	{
		[ORKEditorHelp("Can Escape", "If enabled, the player can use the escape command.\n" +
			"If disabled, escape is not available.", "")]
		public bool canEscape = false;
		
		
		/// <summary>
		/// Creates a new instance.
		/// </summary>
		public ChangeCanEscapeBattleStep() : base()
		{
		}
		
		
		public override void Execute (BaseEvent baseEvent)
		{
			// This is a plain assignment, so the step that runs last decides whether escape is
			// allowed.
			ORK.Battle.CanEscape = this.canEscape;
			
			baseEvent.StepFinished(next);
		}
		
		
		public override string GetNodeDetails ()
		{
			// Summary text for the node: true gives "Can Escape", false gives "Can't Escape".
			return (this.canEscape ? "Can Escape" : "Can't Escape");
		}
	}
}
