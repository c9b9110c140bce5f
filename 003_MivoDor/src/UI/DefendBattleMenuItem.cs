namespace MivoDor.UI
{
	using MivoDor;
	
	/// <summary>
	/// BMItem for defending.
	/// </summary>
	public class DefendBattleMenuItem : BaseBattleMenuItem
	{	
		/// <summary>Displayed name, icon and description of the option.</summary>
		[ORKEditorLayout("useActionInfo", false, endCheckGroup = true, autoInit = true, autoLangSize = true)]
		public TextImageDescriptionContent[] button;
		
		/// <summary>Use content information from 'Battle Texts'?</summary>
		[ORKEditorHelp("Use Action Info", "Use the 'Defend Command' content information defined in the 'Battle Texts' settings.", "")]
		[ORKEditorInfo(separator = true, labelText = "Button Content")]
		public bool useActionInfo = false;

		/// <summary>
		/// Creates a DefendBattleMenuItem.
		/// </summary>
		public DefendBattleMenuItem()
		{
		}
		
		/// <summary>
		/// Creates a DefendBattleMenuItem by item data.
		/// </summary>
		/// <param name="data">Data.</param>
		public DefendBattleMenuItem(DataObject data)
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
			return BMItemType.Defend == type;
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
			// defend dummy action, resolved for the owner. The own button array, hidden in the
			// editor in that case, is then ignored.
			ChoiceContent ccontent = this.useActionInfo ? bm.contentLayout.GetChoiceContent(ORK.BattleTexts.DummyDefendAction, owner) : bm.contentLayout.GetChoiceContent(this.button);
			this.customSkin.SetSkin(ccontent);
			// The entry stores only its content and the Defend type.
			list.Add(new BaseBMItem(ccontent, BMItemType.Defend));
		}
	}
}
