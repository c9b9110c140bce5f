/*
 * Event step that sets the battle camera's toggle state from its configured boolean, then
 * continues with the next step in the same call.
 */
using MivoDor;
using MivoDor.Events;

namespace MivoDor.Events.Steps
{
	/// <summary>
	/// Toggles the battle camera.
	/// </summary>
	[ORKEditorHelp("Toggle Battle Camera", "Toggle the battle camera on or off.\n" +
		"This is the same as using the (optional) toggle key in the battle camera's settings " +
		"('Battle System > Battle Camera').", "")]
	[ORKEventStep(typeof(BaseEvent))]
	[ORKNodeInfo("Battle/Battle")]
	public class ToggleBattleCameraStep : BaseEventStep
	{
		[ORKEditorHelp("Enable/Disable", "If enabled, the battle camera will be enabled.\n" +
			"If disabled, the battle camera will be disabled.", "")]
		public bool toggleState = false;
		
		
		/// <summary>
		/// Creates a new instance.
		/// </summary>
		public ToggleBattleCameraStep() : base()
		{
		}
		
		
		public override void Execute (BaseEvent baseEvent)
		{
			// The state is assigned directly, not flipped, so this step sets an explicit on or off
			// rather than switching the current state.
			ORK.Battle.CameraSettings.ToggleState = toggleState;
			
			baseEvent.StepFinished(next);
		}
		
		
		public override string GetNodeDetails ()
		{
			// Summary text for the node: true gives "Enable", false gives "Disable".
			return (toggleState ? "Enable" : "Disable");
		}
	}
}
