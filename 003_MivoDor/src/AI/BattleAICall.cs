using System.Collections.Generic;

namespace MivoDor.AI
{
	/// <summary>
	/// The data of a battle AI call: the combatant the AI finds an action for, its allies and enemies
	/// and the targets the AI steps found.
	/// </summary>
	public class BattleAICall
	{
		/// <summary>
		/// The combatant the AI finds an action for.
		/// </summary>
		public Combatant user;

		/// <summary>
		/// The user's allies (including the user).
		/// </summary>
		public List<Combatant> allies;

		/// <summary>
		/// The user's enemies.
		/// </summary>
		public List<Combatant> enemies;

		/// <summary>
		/// The local variables of the AI call.
		/// </summary>
		public VariableHandler variables = new VariableHandler(false);


		/// <summary>
		/// Creates a battle AI call.
		/// </summary>
		/// <param name="user">The combatant the AI finds an action for.</param>
		/// <param name="allies">The user's allies.</param>
		/// <param name="enemies">The user's enemies.</param>
		public BattleAICall(Combatant user, List<Combatant> allies, List<Combatant> enemies)
		{
			this.user = user;
			this.allies = allies != null ? allies : new List<Combatant>();
			this.enemies = enemies != null ? enemies : new List<Combatant>();
		}
	}
}
