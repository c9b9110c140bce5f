/*
 * Branching event step that asks the scene data whether the battle stored under a scene name and a
 * numeric scene ID is finished. It continues on the first output if it is, and on the second if
 * not. Both lookup values are resolved from the running event each time the step executes.
 */
using MivoDor;
using MivoDor.Events;

namespace MivoDor.Events.Steps
{
	/// <summary>
	/// Checks if a battle in a scene has been finished.
	/// </summary>
	[ORKEditorHelp("Is Battle Finished", "Checks if a battle in a scene (identified via scene ID) has been finished.\n" +
	 "If the item has been collected, 'Finished' will be executed, otherwise 'Not Finished'.", "")]
	[ORKEventStep(typeof(BaseEvent))]
	[ORKNodeInfo("Game/Scene", "Check/Game")]
	public class IsBattleFinishedStep : BaseEventCheckStep
	{
		[ORKEditorInfo(labelText = "Scene Name")]
		public EventString name = new EventString();
		
		[ORKEditorInfo(separator = true, labelText = "Scene ID")]
		public EventInteger sceneID = new EventInteger();
		
		
		/// <summary>
		/// Creates a new instance.
		/// </summary>
		public IsBattleFinishedStep() : base()
		{
		}
		
		
		public override void Execute(BaseEvent baseEvent)
		{
			// Name and ID are resolved right before the lookup, so values that change during the
			// event are picked up.
			if(ORK.Game.Scene.IsBattleFinished(name.GetValue(baseEvent),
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
				return "Finished";
			}
			else if(index == 1)
			{
				return "Not Finished";
			}
			// Labels match the order of next and nextFail; any index other than 0 or 1 gets an
			// empty label.
			return "";
		}
	}
}
