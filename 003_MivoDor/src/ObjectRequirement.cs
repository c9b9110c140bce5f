using UnityEngine;

namespace MivoDor
{
	/// <summary>
	/// Requirements checked for a game object: variable conditions and, if the object is a
	/// combatant, combatant requirements.
	/// </summary>
	public class ObjectRequirement : BaseData
	{
		/// <summary>
		/// Check the combatant of the game object.
		/// </summary>
		[ORKEditorHelp("Check Combatant", "The combatant of the game object must meet requirements.", "")]
		public bool checkCombatant = false;

		/// <summary>
		/// The combatant requirements.
		/// </summary>
		[ORKEditorLayout("checkCombatant", true, endCheckGroup = true, autoInit = true)]
		public SimpleCombatantRequirement combatant;

		/// <summary>
		/// The variable conditions (game variables).
		/// </summary>
		[ORKEditorInfo(separator = true, labelText = "Variable Conditions")]
		public VariableCondition variableCondition = new VariableCondition();

		/// <summary>
		/// Creates the requirements.
		/// </summary>
		public ObjectRequirement()
		{
		}

		/// <summary>
		/// Checks the requirements for a game object (<c>null</c> checks only the variables).
		/// </summary>
		/// <param name="gameObject">The game object.</param>
		public bool Check(GameObject gameObject)
		{
			if(this.checkCombatant)
			{
				Combatant c = gameObject != null ? ComponentHelper.GetCombatant(gameObject) : null;
				if(c == null || !this.combatant.Check(c))
				{
					return false;
				}
			}
			return this.variableCondition.CheckVariables();
		}

		/// <summary>
		/// Registers a listener to changes of the game variables.
		/// </summary>
		/// <param name="gameObject">The game object.</param>
		/// <param name="notify">The listener.</param>
		public void Register(GameObject gameObject, Notify notify)
		{
			ORK.Game.Variables.Changed += notify;
		}

		/// <summary>
		/// Unregisters a listener registered by <see cref="Register"/>.
		/// </summary>
		/// <param name="gameObject">The game object.</param>
		/// <param name="notify">The listener.</param>
		public void Unregister(GameObject gameObject, Notify notify)
		{
			ORK.Game.Variables.Changed -= notify;
		}
	}
}
