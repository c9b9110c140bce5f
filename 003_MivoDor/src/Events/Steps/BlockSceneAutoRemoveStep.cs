/*
 * Event step that writes its configured boolean into the scene manager's block flag for automatic
 * scene-data removal, then hands control to the next step straight away. It never waits and never
 * branches.
 */
using MivoDor;
using MivoDor.Events;

namespace MivoDor.Events.Steps
{
	/// <summary>
	/// Blocks or unblocks auto scene removal.
	/// </summary>
	[ORKEditorHelp("Block Scene Auto Remove", "Blocks or unblocks the auto removal of scene data " + 
		"(according to the 'Save Game Menu' settings).\n" + 
		"Blocking auto removal will prevent the individual counters from decreasing and clearing the scene data.\n" + 
		"E.g. use this node when you perform scene changes during battle transitions or cut-scenes" + 
		" that shouldn't impact respawning of items or battles.", "")]
	[ORKEventStep(typeof(BaseEvent))]
	[ORKNodeInfo("Game/Scene")]
	public class BlockSceneAutoRemoveStep : BaseEventStep
	{
		[ORKEditorHelp("Block/Unblock", "If enabled, blocks auto removal of scene data.\n" +
			"If disabled, unblocks auto removal of scene data.", "")]
		public bool block = false;
		
		
		/// <summary>
		/// Creates a new instance.
		/// </summary>
		public BlockSceneAutoRemoveStep() : base()
		{
		}
		
		
		public override void Execute(BaseEvent baseEvent)
		{
			// The flag is overwritten, not toggled, so running this step twice with the same
			// setting leaves the same state.
			ORK.Game.Scene.BlockSceneAutoRemove = block;
			
			baseEvent.StepFinished(next);
		}
		
		
		public override string GetNodeDetails()
		{
			// Summary text for the node: true gives "Block", false gives "Unblock".
			return (block ? "Block" : "Unblock");
		}
	}
}
