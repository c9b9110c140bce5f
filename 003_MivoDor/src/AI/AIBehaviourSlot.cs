namespace MivoDor.AI
{
	/// <summary>
	/// An AI behaviour slot of a combatant: holds an equipped AI behaviour, a blocked slot can't be changed.
	/// </summary>
	public class AIBehaviourSlot
	{
		private AIBehaviourShortcut aiBehaviour = null;

		private bool blocked = false;

		/// <summary>
		/// Creates an empty AI behaviour slot.
		/// </summary>
		public AIBehaviourSlot()
		{
		}

		/// <summary>
		/// Gets a value indicating whether an AI behaviour is equipped.
		/// </summary>
		public bool Equipped
		{
			get { return this.aiBehaviour != null; }
		}

		/// <summary>
		/// Gets or sets the equipped AI behaviour, null if none is equipped.
		/// </summary>
		public AIBehaviourShortcut AIBehaviour
		{
			get { return this.aiBehaviour; }
			set { this.aiBehaviour = value; }
		}

		/// <summary>
		/// Gets or sets a value indicating whether the slot is blocked (its AI behaviour can't be changed).
		/// </summary>
		public bool Blocked
		{
			get { return this.blocked; }
			set { this.blocked = value; }
		}
	}
}
