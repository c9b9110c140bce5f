using MivoDor;
using MivoDor.UI;

namespace MivoDor.Events.Steps
{
	/// <summary>
	/// Shows a dialogue: a message, an auto closing message, a notification or a choice.
	/// </summary>
	[ORKEditorHelp("Show Dialogue", "Shows a dialogue.\n" +
		"A message, an auto closing message or a notification continues with 'Next' (waiting for " +
		"the dialogue to be closed if set), a choice continues with the slot of the accepted choice " +
		"or of the cancel.", "")]
	[ORKEventStep(typeof(BaseEvent))]
	[ORKNodeInfo("UI/Dialogue")]
	public class ShowDialogueStep : BaseEventStep
	{
		/// <summary>
		/// The dialogue.
		/// </summary>
		public DialogueChoice dialogue = new DialogueChoice();

		/// <summary>
		/// Initializes a new instance of the <see cref="MivoDor.Events.Steps.ShowDialogueStep"/> class.
		/// </summary>
		public ShowDialogueStep()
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
			return this.dialogue.type + ": " + this.dialogue.GetInfoText();
		}

		/// <summary>
		/// Gets the name of a next slot: a choice's slots are its choices and the cancel.
		/// </summary>
		/// <param name="index">The index of the slot.</param>
		public override string GetNextName(int index)
		{
			if(DialogueType.Choice == this.dialogue.type)
			{
				return this.dialogue.choiceOption != null && index < this.dialogue.choiceOption.Length ?
					"Choice " + index : "Cancel";
			}
			return base.GetNextName(index);
		}

		/// <summary>
		/// Gets the number of next slots.
		/// </summary>
		public override int GetNextCount()
		{
			if(DialogueType.Choice == this.dialogue.type)
			{
				return (this.dialogue.choiceOption != null ? this.dialogue.choiceOption.Length : 0) +
					(this.dialogue.allowCancel ? 1 : 0);
			}
			return base.GetNextCount();
		}

		/// <summary>
		/// Gets the node index a next slot links to.
		/// </summary>
		/// <param name="index">The index of the slot.</param>
		public override int GetNext(int index)
		{
			if(DialogueType.Choice == this.dialogue.type)
			{
				return this.dialogue.choiceOption != null && index < this.dialogue.choiceOption.Length ?
					this.dialogue.choiceOption[index].next : this.dialogue.cancelNext;
			}
			return base.GetNext(index);
		}

		/// <summary>
		/// Sets the node index a next slot links to.
		/// </summary>
		/// <param name="index">The index of the slot.</param>
		/// <param name="next">The node index.</param>
		public override void SetNext(int index, int next)
		{
			if(DialogueType.Choice != this.dialogue.type)
			{
				base.SetNext(index, next);
			}
			else if(this.dialogue.choiceOption != null && index < this.dialogue.choiceOption.Length)
			{
				this.dialogue.choiceOption[index].next = next;
			}
			else
			{
				this.dialogue.cancelNext = next;
			}
		}

		#endregion
	}
}
