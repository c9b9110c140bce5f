namespace MivoDor.Events.Steps
{
	/// <summary>
	/// Marks or unmarks scene IDs of item collectors and battles as collected or finished.
	/// </summary>
	[ORKEditorHelp("Change Scene IDs", "Changes scene IDs of a scene: an item scene ID is set collected, " +
		"a battle scene ID finished, or the ID is removed to make the scene content available again.", "")]
	[ORKEventStep(typeof(BaseEvent))]
	[ORKNodeInfo("Game/Scene")]
	public class ChangeSceneIDsStep : BaseEventStep
	{
		/// <summary>
		/// The name of the scene.
		/// </summary>
		[ORKEditorInfo(labelText = "Scene Name")]
		public EventString name = new EventString();

		/// <summary>
		/// The scene ID changes.
		/// </summary>
		[ORKEditorArray(false, "Add Scene ID", "Adds a scene ID that will be changed.", "",
			"Remove", "Removes this scene ID.", "",
			noRemoveCount = 1, isCopy = true, isMove = true,
			foldout = true, foldoutText = new string[] { "Scene ID", "Define the scene ID and how it's changed.", "" })]
		public EventSceneIDChange[] change = new EventSceneIDChange[] { new EventSceneIDChange() };

		/// <summary>
		/// Creates a change scene IDs step.
		/// </summary>
		public ChangeSceneIDsStep()
		{
		}

		/// <summary>
		/// Changes the scene IDs.
		/// </summary>
		/// <param name="baseEvent">The event.</param>
		public override void Execute(BaseEvent baseEvent)
		{
			string sceneName = this.name.GetValue(baseEvent);
			for(int i = 0; i < this.change.Length; i++)
			{
				this.change[i].Change(sceneName, baseEvent);
			}
			baseEvent.StepFinished(this.next);
		}

		/// <summary>
		/// Gets the details of the node shown in the node editor.
		/// </summary>
		public override string GetNodeDetails()
		{
			return this.name.GetInfoText();
		}
	}
}
