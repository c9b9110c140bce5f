namespace MivoDor.UI
{
	/// <summary>
	/// Switch menu user battle menu item.
	/// </summary>
	public class SwitchMenuUserBMItem : BMItem
	{
		#region Fields
		
		/// <summary>
		/// If set to <c>true</c> use next otherwise use previous.
		/// </summary>
		private bool next = false;
		
		#endregion
		
		/// <summary>
		/// Initializes a new instance of the <see cref="MivoDor.UI.SwitchMenuUserBMItem"/> class.
		/// </summary>
		/// <param name="content">Content.</param>
		/// <param name="next">If set to <c>true</c> use next otherwise use previous.</param>
		public SwitchMenuUserBMItem(ChoiceContent content, bool next)
		{
			this.content = content;
			this.next = next;
		}
		
		/// <summary>
		/// Checks the active flag.
		/// </summary>
		/// <returns><c>true</c>, if the active flag should be updated, <c>false</c> otherwise.</returns>
		/// <param name="owner">Owner.</param>
		public override bool ActiveCheck(Combatant owner)
		{
			//update activeness
			bool old = this.content.Active;
			
			//check if
			this.content.Active = (ORK.Battle.MenuCount > 1);

			//update active
			return (old != this.content.Active);
		}

		/// <summary>
		/// Ises the accepted.
		/// </summary>
		/// <returns><c>true</c>, if accepted was given, <c>false</c> otherwise.</returns>
		/// <param name="owner">Owner.</param>
		public override bool Accepted(Combatant owner)
		{
			// Steps +1 for next or -1 for previous.
			ORK.Control.SwitchBattleMenu(this.next ? 1 : -1, owner, true, true, false);
			return true;
		}
	}
}
