namespace MivoDor.UI
{
	using MivoDor;
	using MivoDor.Menu;
	
	/// <summary>
	/// BMItem for manual changing of the selected member.
	/// </summary>
	public class ChangeMemberBattleMenuItem : BaseBattleMenuItem
	{
		public ChangeMemberBattleMenuItem()
		{
			// One button entry per language. combatantChoice is shown in the editor only when
			// ownCombatantChoice is set.
			this.button = ArrayHelper.CreateArray<TextImageDescriptionContent>(ORK.Languages.Count);
			this.ownCombatantChoice = false;
		}
		
		/// <summary>Displayed name, icon and description of the option.</summary>
		[ORKEditorInfo(separator = true, labelText = "Button Content")]
		public TextImageDescriptionContent[] button;
		
		/// <summary>Layout of the combatant choices for changing.</summary>
		[ORKEditorInfo(endFoldout = true, separator = true)]
		[ORKEditorLayout("ownCombatantChoice", true, endCheckGroup = true, autoInit = true)]
		public CombatantChoiceLayout combatantChoice;
		
		/// <summary>Use the combatant choice layout of the change member command.</summary>
		[ORKEditorHelp("Own Layout", "Override the default combatant choice layout (Menus > Text Display Settings) and this battle menu's override.", "")]
		[ORKEditorInfo("Combatant Choice Layout", "The change member command can override the default layout for combatant choices.", "")]
		public bool ownCombatantChoice;
		
		/// <summary>
		/// Creates a ChangeMemberBattleMenuItem by creation data.
		/// </summary>
		/// <param name="data">Data.</param>
		public ChangeMemberBattleMenuItem(DataObject data)
		{
			this.button = ArrayHelper.CreateArray<TextImageDescriptionContent>(ORK.Languages.Count);
			this.ownCombatantChoice = false;
			// Defaults are assigned first and SetData runs last, so loaded values take precedence.
			this.SetData(data);
		}
		
		/// <summary>
		/// Determines if the menu item is of the type.
		/// </summary>
		/// <param name="type">Type.</param>
		/// <returns><c>true</c> if the menu item is of the type; otherwise, <c>false</c>.</returns>
		public override bool IsType(BMItemType type)
		{
			return BMItemType.ChangeMember == type;
		}
		
		/// <summary>
		/// Adds the menu item to the battle menu, if it needs to be added.
		/// </summary>
		/// <param name="list">List of menu items.</param>
		/// <param name="owner">Battle Menu owner.</param>
		/// <param name="bm">Battle Menu.</param>
		/// <param name="parent">Parent Battle Menu Item.</param>
		public override void AddToMenu(ref System.Collections.Generic.List<BMItem> list, Combatant owner, BattleMenu bm, BattleMenuItem parent)
		{
			ChoiceContent ccontent = bm.contentLayout.GetChoiceContent(this.button);
			this.customSkin.SetSkin(ccontent);
			// The entry is handed this command object, which gives it access to the combatant
			// choice settings above.
			list.Add(new ChangeMemberBMItem(ccontent, null, this));
		}
	}
}
