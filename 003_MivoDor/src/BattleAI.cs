using MivoDor.AI;

namespace MivoDor
{
	/// <summary>
	/// A battle AI of the project: AI steps that find the action of a combatant.
	/// </summary>
	public class BattleAI : BaseLanguageData
	{
		/// <summary>
		/// The AI steps, the first is the start.
		/// </summary>
		[ORKEditorInfo(hide = true)]
		public BaseAIStep[] step = new BaseAIStep[0];

		/// <summary>
		/// Creates a battle AI.
		/// </summary>
		public BattleAI()
		{
		}

		/// <summary>
		/// Creates a battle AI with a name.
		/// </summary>
		/// <param name="name">The name.</param>
		public BattleAI(string name) : base(name)
		{
		}

		/// <summary>
		/// Runs the AI steps until one returns an action or the steps end.
		/// </summary>
		/// <returns>The action, or <c>null</c>.</returns>
		/// <param name="call">The battle AI call of the combatant.</param>
		public BaseAction GetAction(BattleAICall call)
		{
			int currentStep = 0;
			int count = 0;
			while(currentStep >= 0 && currentStep < this.step.Length && count < this.step.Length * 10)
			{
				count++;
				BaseAIStep aiStep = this.step[currentStep];
				if(aiStep == null || !aiStep.active)
				{
					break;
				}
				BaseAction action = aiStep.Execute(ref currentStep, call);
				if(action != null)
				{
					return action;
				}
			}
			return null;
		}
	}
}
