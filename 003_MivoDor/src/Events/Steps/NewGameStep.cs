using MivoDor;
using MivoDor.Events;

namespace MivoDor.Events.Steps
{
	/// <summary>
	/// Starts a new game if the game isn't yet running.
	/// If a new game is started, 'Success' will be executed, otherwise 'Failed'.
	/// </summary>
	[ORKEditorHelp("New Game", "Starts a new game if the game isn't yet running.\nIf" +
		" a new game is started, 'Success' will be executed, otherwise 'Failed'.", "")]
	[ORKEventStep(typeof(BaseEvent))]
	[ORKNodeInfo("Game/Game")]
	public class NewGameStep : BaseEventCheckStep
	{
		[ORKEditorHelp("Load Scene", "Load the new game scene defined in " +
			"'Menus > Main Menu' settings.", "")]
		public bool loadScene = true;

		
		/// <summary>
		/// Executes this step and creates a new game.
		/// </summary>
		/// <param name="baseEvent">The base event.</param>
		public override void Execute(BaseEvent baseEvent)
		{
			// A running game is never replaced; the fail branch is taken instead.
			if (!ORK.Game.Running)
			{
				ORK.Game.NewGame(this.loadScene);
				// The success branch follows right after NewGame returns, whether or not a scene
				// load is still pending.
				baseEvent.StepFinished(this.next);
			}
			else
			{
				baseEvent.StepFinished(this.nextFail);
			}
		}
		
		/// <summary>
		/// Gets the node details shown in the editor behind the step type name.
		/// </summary>
		/// <returns>The node details.</returns>
		public override string GetNodeDetails()
		{
			return (this.loadScene)? "Load Scene":"";
		}
	}
}
