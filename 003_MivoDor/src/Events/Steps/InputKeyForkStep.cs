namespace MivoDor.Events.Steps
{
	/// <summary>
	/// Goes on with the input key that is pressed.
	/// </summary>
	[ORKEditorHelp("Input Key Fork", "Checks the input keys.\n" +
		"The first input key that is pressed (as its input handling is set) executes its next step.\n" +
		"If no key is pressed, 'Failed' will be executed.", "")]
	[ORKEventStep(typeof(BaseEvent))]
	[ORKNodeInfo("Base")]
	public class InputKeyForkStep : BaseEventForkStep
	{
		/// <summary>
		/// The input keys and their next steps.
		/// </summary>
		[ORKEditorArray(false, "Add Input Key", "Adds an input key.", "",
			"Remove", "Removes this input key.", "",
			noRemoveCount = 1, isCopy = true, isMove = true,
			foldout = true, foldoutText = new string[] { "Input Key", "Define the input key.", "" })]
		public InputKeyNextNode[] key = new InputKeyNextNode[] { new InputKeyNextNode() };

		/// <summary>
		/// Creates an input key fork step.
		/// </summary>
		public InputKeyForkStep()
		{
		}

		/// <summary>
		/// Gets the number of input keys.
		/// </summary>
		protected override int NodeCount
		{
			get { return this.key.Length; }
		}

		/// <summary>
		/// Checks if an input key is pressed.
		/// </summary>
		protected override bool IsChosen(int index, BaseEvent baseEvent)
		{
			return ORK.InputKeys.Get(this.key[index].inputKeyID).GetButton();
		}

		/// <summary>
		/// Gets the next step of an input key.
		/// </summary>
		protected override int GetNodeNext(int index)
		{
			return this.key[index].next;
		}

		/// <summary>
		/// Sets the next step of an input key.
		/// </summary>
		protected override void SetNodeNext(int index, int next)
		{
			this.key[index].next = next;
		}

		/// <summary>
		/// Gets the name of an input key.
		/// </summary>
		protected override string GetNodeInfo(int index)
		{
			return ORK.InputKeys.GetName(this.key[index].inputKeyID);
		}
	}
}
