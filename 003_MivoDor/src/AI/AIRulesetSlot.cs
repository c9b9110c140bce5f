namespace MivoDor.AI
{
	/// <summary>
	/// An AI ruleset slot of a combatant: holds an equipped AI ruleset, a blocked slot can't be changed.
	/// </summary>
	public class AIRulesetSlot
	{
		private AIRulesetShortcut aiRuleset = null;

		private bool blocked = false;

		/// <summary>
		/// Creates an empty AI ruleset slot.
		/// </summary>
		public AIRulesetSlot()
		{
		}

		/// <summary>
		/// Gets a value indicating whether an AI ruleset is equipped.
		/// </summary>
		public bool Equipped
		{
			get { return this.aiRuleset != null; }
		}

		/// <summary>
		/// Gets or sets the equipped AI ruleset, null if none is equipped.
		/// </summary>
		public AIRulesetShortcut AIRuleset
		{
			get { return this.aiRuleset; }
			set { this.aiRuleset = value; }
		}

		/// <summary>
		/// Gets or sets a value indicating whether the slot is blocked (its AI ruleset can't be changed).
		/// </summary>
		public bool Blocked
		{
			get { return this.blocked; }
			set { this.blocked = value; }
		}
	}
}
