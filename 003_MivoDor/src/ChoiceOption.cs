using UnityEngine;
using MivoDor.Events;

namespace MivoDor
{
	/// <summary>
	/// An option of a dialogue choice.
	/// </summary>
	public class ChoiceOption : BaseData
	{
		[ORKEditorInfo(labelText = "Choice Content")]
		public ContentButton button = new ContentButton();

		[ORKEditorHelp("Show Inactive", "The choice is displayed inactive when the variable conditions aren't met.\n" +
			"If disabled, the choice isn't displayed.", "")]
		[ORKEditorInfo(separator = true, labelText = "Variable Conditions")]
		public bool showInactive = false;

		[ORKEditorHelp("Use Event Variables", "The variable conditions check the event's local variables.\n" +
			"If disabled, the global variables are checked.", "")]
		public bool useEventVariables = false;

		public VariableCondition condition = new VariableCondition();

		[ORKEditorHelp("Add Item", "An item is added to the active player group's inventory when this choice is accepted.", "")]
		[ORKEditorInfo(separator = true)]
		public bool addItem = false;

		[ORKEditorLayout("addItem", true, endCheckGroup = true, autoInit = true)]
		public EventItemGain item;

		[ORKEditorInfo(hide = true)]
		public int next = -1;

		/// <summary>
		/// Initializes a new instance of the <see cref="ChoiceOption"/> class.
		/// </summary>
		public ChoiceOption() : base()
		{
		}

		/// <summary>
		/// Checks if the option's variable conditions are met.
		/// </summary>
		/// <returns><c>true</c> if the option can be chosen.</returns>
		/// <param name="baseEvent">The event showing the choice, can be <c>null</c>.</param>
		public bool Available(BaseEvent baseEvent)
		{
			return this.condition.CheckVariables(this.useEventVariables && baseEvent != null ?
				baseEvent.Variables : ORK.Game.Variables);
		}

		/// <summary>
		/// Gets the choice content of the option, actor text codes are replaced.
		/// </summary>
		/// <returns>The choice content.</returns>
		/// <param name="baseEvent">The event showing the choice.</param>
		/// <param name="actorID">The speaker's actor ID, -1 for no speaker.</param>
		public ChoiceContent GetContent(BaseEvent baseEvent, int actorID)
		{
			ChoiceContent content = this.button.GetChoiceContent();
			if(baseEvent != null)
			{
				content.Content.text = TextHelper.ReplaceActorSpecials(content.Content.text, baseEvent, actorID);
			}
			return content;
		}
	}
}
