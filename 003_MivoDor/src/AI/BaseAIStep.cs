namespace MivoDor.AI
{
	/// <summary>
	/// A step of a battle AI: checks something or finds an action for the AI call's user.
	/// </summary>
	public abstract class BaseAIStep : BaseNode
	{
		/// <summary>
		/// Executes the step.
		/// </summary>
		/// <param name="currentStep">The index of the next step, set by the step. -1 (or any index outside the steps) ends the AI.</param>
		/// <param name="call">The AI call.</param>
		/// <returns>The action found by the step, or null.</returns>
		public abstract BaseAction Execute(ref int currentStep, BattleAICall call);
	}
}
