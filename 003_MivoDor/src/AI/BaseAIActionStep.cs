namespace MivoDor.AI
{
	/// <summary>
	/// A battle AI step that creates an action: if the action can be used, the AI ends with it,
	/// otherwise 'Next' is executed.
	/// </summary>
	public abstract class BaseAIActionStep : BaseAIStep
	{
		/// <summary>
		/// Checks if the action can be used: ends the AI with the action, or continues with 'Next'.
		/// </summary>
		/// <param name="action">The created action, can be null.</param>
		/// <param name="currentStep">The index of the next step.</param>
		/// <returns>The action if it can be used, otherwise null.</returns>
		protected BaseAction IsCanUseCheck(BaseAction action, ref int currentStep)
		{
			if(action != null && action.CanUse())
			{
				currentStep = -1;
				return action;
			}
			currentStep = this.next;
			return null;
		}
	}
}
