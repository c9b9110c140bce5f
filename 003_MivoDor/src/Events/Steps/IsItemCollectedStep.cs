/*
 * Branching event step that asks the scene data whether the item stored under a scene name and a
 * numeric scene ID has been collected. It continues on the first output if it has, and on the
 * second if not. Both lookup values are resolved from the running event on every execution.
 */
using MivoDor;
using MivoDor.Events;

namespace MivoDor.Events.Steps
{
	/// <summary>
	/// Checks if an item has been collected (scene events).
	/// </summary>
	[ORKEditorHelp("Is Item Collected", "Checks if an item in a scene (identified via scene ID) has been collected.\n" +
	 "If the item has been collected, 'Collected' will be executed, otherwise 'Not Collected'.", "")]
	[ORKEventStep(typeof(BaseEvent))]
	[ORKNodeInfo("Game/Scene", "Check/Game")]
	public class IsItemCollectedStep : BaseEventCheckStep
	{
		[ORKEditorInfo(labelText = "Scene Name")]
		public EventString name = new EventString();
		
		[ORKEditorInfo(separator = true, labelText = "Scene ID")]
		public EventInteger sceneID = new EventInteger();
		
		
		/// <summary>
		/// Creates a new instance.
		/// </summary>
		public IsItemCollectedStep() : base()
		{
		}
		
		
		public override void Execute(BaseEvent baseEvent)
		{
			// Name and ID are read right before the lookup, so event values set earlier in the
			// same event are used.
			if(ORK.Game.Scene.IsItemCollected(name.GetValue(baseEvent),
				sceneID.GetValue(baseEvent)))
			{
				baseEvent.StepFinished(next);
			}
			else
			{
				baseEvent.StepFinished(nextFail);
			}
		}
		
		
		public override string GetNodeDetails()
		{
			return name.GetInfoText() + ": " + sceneID.GetInfoText();
		}
		
		
		public override string GetNextName(int index)
		{
			if(index == 0)
			{
				return "Collected";
			}
			else if(index == 1)
			{
				return "Not Collected";
			}
			// Index 0 matches next and index 1 matches nextFail; any other index gets an empty
			// label.
			return "";
		}
	}
}
