namespace MivoDor.UI
{
	/// <summary>
	/// The back entry of a battle menu list.
	/// </summary>
	public class BackBMItem : BMItem
	{
		/// <summary>
		/// Creates a back entry.
		/// </summary>
		/// <param name="content">The button content.</param>
		public BackBMItem(ChoiceContent content)
		{
			this.content = content;
		}

		/// <summary>
		/// Goes back to the previous list of the battle menu.
		/// </summary>
		/// <returns><c>true</c> if the battle menu went back.</returns>
		/// <param name="owner">The combatant using the battle menu.</param>
		public override bool Accepted(Combatant owner)
		{
			if(owner.Battle.BattleMenu != null)
			{
				owner.Battle.BattleMenu.Back();
				return true;
			}
			return false;
		}
	}
}
