namespace MivoDor.UI
{
	/// <summary>
	/// An entry of a combatant's battle menu: its button content and what accepting it does.
	/// </summary>
	public abstract class BMItem
	{
		/// <summary>
		/// The button content of the entry.
		/// </summary>
		public ChoiceContent content;

		/// <summary>
		/// Creates an entry.
		/// </summary>
		public BMItem()
		{
		}

		/// <summary>
		/// Fills content that is only needed when the entry is shown (e.g. portraits).
		/// </summary>
		/// <param name="owner">The combatant using the battle menu.</param>
		public virtual void CreateDrag(Combatant owner)
		{
		}

		/// <summary>
		/// Updates the active state of the entry.
		/// </summary>
		/// <returns><c>true</c> if the active state changed.</returns>
		/// <param name="owner">The combatant using the battle menu.</param>
		public virtual bool ActiveCheck(Combatant owner)
		{
			return false;
		}

		/// <summary>
		/// Called when the entry is selected (not yet accepted).
		/// </summary>
		/// <param name="owner">The combatant using the battle menu.</param>
		public virtual void Selected(Combatant owner)
		{
		}

		/// <summary>
		/// Called when the entry is accepted.
		/// </summary>
		/// <returns><c>true</c> if the entry handled the accept.</returns>
		/// <param name="owner">The combatant using the battle menu.</param>
		public abstract bool Accepted(Combatant owner);
	}
}
