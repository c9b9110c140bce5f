using MivoDor;

namespace MivoDor.Events.Steps
{
	/// <summary>
	/// Shows the content of selected data as choices and stores the accepted one as selected data.
	/// </summary>
	[ORKEditorHelp("Selected Data Choice", "Shows a dialogue with the content of selected data " +
		"(e.g. items, abilities or combatants) as choices.\n" +
		"The accepted choice is stored as selected data and the event continues with 'Next', " +
		"a cancel continues with 'Cancel'.", "")]
	[ORKEventStep(typeof(BaseEvent))]
	[ORKNodeInfo("UI/Dialogue", "Event/Selected Data")]
	public class SelectedDataChoiceStep : BaseEventStep
	{
		/// <summary>
		/// The dialogue.
		/// </summary>
		public SelectedDataChoice dialogue = new SelectedDataChoice();

		/// <summary>
		/// Initializes a new instance of the <see cref="MivoDor.Events.Steps.SelectedDataChoiceStep"/> class.
		/// </summary>
		public SelectedDataChoiceStep()
		{
		}

		/// <summary>
		/// Shows the dialogue, which continues the event.
		/// </summary>
		/// <param name="baseEvent">The event.</param>
		public override void Execute(BaseEvent baseEvent)
		{
			this.dialogue.Show(baseEvent, this.next);
		}

		/// <summary>
		/// Closes the dialogue when the event is stopped.
		/// </summary>
		public override void EventStopped()
		{
			this.dialogue.EventStopped();
		}

		#region Node

		/// <summary>
		/// Gets the details of the node shown in the node editor.
		/// </summary>
		public override string GetNodeDetails()
		{
			return this.dialogue.GetInfoText();
		}

		/// <summary>
		/// Gets the name of a next slot.
		/// </summary>
		/// <param name="index">The index of the slot.</param>
		public override string GetNextName(int index)
		{
			return index == 1 ? "Cancel" : base.GetNextName(index);
		}

		/// <summary>
		/// Gets the number of next slots: the cancel has its own.
		/// </summary>
		public override int GetNextCount()
		{
			return this.dialogue.allowCancel ? 2 : 1;
		}

		/// <summary>
		/// Gets the node index a next slot links to.
		/// </summary>
		/// <param name="index">The index of the slot.</param>
		public override int GetNext(int index)
		{
			return index == 1 ? this.dialogue.cancelNext : base.GetNext(index);
		}

		/// <summary>
		/// Sets the node index a next slot links to.
		/// </summary>
		/// <param name="index">The index of the slot.</param>
		/// <param name="next">The node index.</param>
		public override void SetNext(int index, int next)
		{
			if(index == 1)
			{
				this.dialogue.cancelNext = next;
			}
			else
			{
				base.SetNext(index, next);
			}
		}

		#endregion
	}
}
