namespace MivoDor.UI
{
	/// <summary>
	/// Battle menu battle menu item.
	/// </summary>
	public class BattleMenuBMItem : BMItem
	{
		#region Fields
		
		/// <summary>
		/// The battle menu that will be called.
		/// </summary>
		private int battleMenu = 0;
		
		#endregion
		
		/// <summary>
		/// Initializes a new instance of the <see cref="MivoDor.UI.BattleMenuBMItem"/> class.
		/// </summary>
		/// <param name="content">Content.</param>
		/// <param name="battleMenu">Battle menu.</param>
		public BattleMenuBMItem(ChoiceContent content, int battleMenu)
		{
			this.content = content;
			this.battleMenu = battleMenu;
		}

		/// <summary>
		/// Ises the accepted.
		/// </summary>
		/// <returns><c>true</c>, if accepted was given, <c>false</c> otherwise.</returns>
		/// <param name="owner">Owner.</param>
		public override bool Accepted(Combatant owner)
		{
			// Opens the other menu through the owner's battle menu.
			owner.Battle.BattleMenu.ShowOther(this.battleMenu);
			return true;
		}
	}
}
