namespace MivoDor.UI
{
	using MivoDor;
	
	/// <summary>
	/// BMItem for manual ending of a turn.
	/// </summary>
	public class EndBattleMenuItem : BaseBattleMenuItem
	{	
		/// <summary>Displayed name, icon and description of the option.</summary>
		[ORKEditorLayout("useActionInfo", false, endCheckGroup = true, autoInit = true, autoLangSize = true)]
		public TextImageDescriptionContent[] button;
		
		/// <summary>Use content information from 'Battle Texts'?</summary>
		[ORKEditorHelp("Use Action Info", "Use the 'None Command' content information defined in the 'Battle Texts' settings.", "")]
		[ORKEditorInfo(separator = true, labelText = "Button Content")]
		public bool useActionInfo = false;

		/// <summary>
		/// Creates an EndBattleMenuItem.
		/// </summary>
		public EndBattleMenuItem()
		{
		}
		
		/// <summary>
		/// Creates an EndBattleMenuItem by item data.
		/// </summary>
		/// <param name="data">Data.</param>
		public EndBattleMenuItem(DataObject data)
		{
			this.SetData(data);
		}
		
		/// <summary>
		/// Determines if the menu item is of the type.
		/// </summary>
		/// <param name="type">Type.</param>
		/// <returns><c>true</c> if the menu item is of the type; otherwise, <c>false</c>.</returns>
		public override bool IsType(BMItemType type)
		{
			return BMItemType.End == type;
		}

		/// <summary>
		/// Adds the menu item to the battle menu, if it needs to be added.
		/// </summary>
		/// <param name="list">List of menu items.</param>
		/// <param name="owner">Battle Menu owner.</param>
		/// <param name="bm">Battle Menu.</param>
		/// <param name="parent">Parent Battle Menu Item.</param>
		public override void AddToMenu(ref System.Collections.Generic.List<BMItem> list, Combatant owner, BattleMenu bm, UI.BattleMenuItem parent)
		{
			// With useActionInfo set, the name, icon and description come from the battle texts'
			// none dummy action, resolved for the owner. The own button array, hidden in the
			// editor in that case, is then ignored.
			ChoiceContent ccontent = this.useActionInfo ? bm.contentLayout.GetChoiceContent(ORK.BattleTexts.DummyNoneAction, owner) : bm.contentLayout.GetChoiceContent(this.button);
			this.customSkin.SetSkin(ccontent);
			// The entry stores only its content and the End type.
			list.Add(new BaseBMItem(ccontent, BMItemType.End));
		}
	}
}
