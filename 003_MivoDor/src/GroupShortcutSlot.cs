namespace MivoDor
{
	/// <summary>
	/// A shortcut in a group shortcut list, with the combatant that uses it.
	/// </summary>
	public class GroupShortcutSlot
	{
		private Combatant owner;

		private IShortcut shortcut;

		/// <summary>
		/// Creates a group shortcut slot.
		/// </summary>
		/// <param name="owner">The combatant using the shortcut.</param>
		/// <param name="shortcut">The shortcut.</param>
		public GroupShortcutSlot(Combatant owner, IShortcut shortcut)
		{
			this.owner = owner;
			this.shortcut = shortcut;
		}

		/// <summary>
		/// The combatant using the shortcut.
		/// </summary>
		public Combatant Owner
		{
			get { return this.owner; }
		}

		/// <summary>
		/// The shortcut.
		/// </summary>
		public IShortcut Shortcut
		{
			get { return this.shortcut; }
		}
	}
}
