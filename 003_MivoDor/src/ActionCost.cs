using UnityEngine;

namespace MivoDor
{
	public class ActionCost : BaseData
	{
		[ORKEditorHelp("Use Remaining", "Uses the remaining actions per turn (APT) - the defined value will be the minimum required APT a " +
			"combatant must have.\nE.g.: A combatant has 1.5 APT left and 1 is the minimum requirement, the action can be performed and costs 1.5 APT.\n" +
			"A combatant has 0.5 APT left and 1 is the minimum requirement, the action can't be performed.",
			"")]
		public bool useRemaining = false;


		public FloatValue cost = new FloatValue(1.0f);


		public ActionCost()
		{
			
		}


		/// <summary>
		/// Returns the action-cost.
		/// </summary>
		/// <returns>The cost.</returns>
		/// <param name="user">User.</param>
		public float GetCost(Combatant user)
		{
			float value = this.cost.GetValue(user, user, null, null);

			// With useRemaining the configured cost is a floor: all remaining APT is charged when
			// more is left. E.g. cost 1, ActionBar 3, UsedActionBar 1.5 gives 1.5; with 0.5
			// remaining the cost stays 1.
			if(this.useRemaining)
			{
				float remaining = user.Battle.ActionBar - user.Battle.UsedActionBar;
				if(value < remaining)
				{
					// use remaining as the fixed value
					value = remaining;
				}
			}

			return value;
		}

		/// <summary>
		/// Returns the action-cost.
		/// </summary>
		/// <returns>The cost.</returns>
		/// <param name="user">User.</param>
		public float GetCost(Combatant user, VariableHandler localVariables, SelectedDataHandler selectedData)
		{
			// Same rule as the overload above, with local variables and selected data passed to
			// the cost value.
			float value = this.cost.GetValue(user, user, localVariables, selectedData);
			
			if(this.useRemaining)
			{
				float remaining = user.Battle.ActionBar - user.Battle.UsedActionBar;
				if(value < remaining)
				{
					// use remaining as the fixed value
					value = remaining;
				}
			}
			
			return value;
		}
	}
}
