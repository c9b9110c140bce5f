using System;
using System.Collections.Generic;

namespace MivoDor.UI
{
	/// <summary>
	/// Battle menu battle menu item.
	/// </summary>
	public class BattleMenuBattleMenuItem : BaseBattleMenuItem
	{
        //settings (mcd = generated settings mark)
        /***mcd***/ //container
		
		// battle menu
		[ORKEditorHelpAttribute("Battle Menu", "Select the battle menu that will be used.\n" +
			"If this battle menu uses multi mode, make sure the called battle menu also uses multi mode.", "")]
		[ORKEditorInfoAttribute(ORKDataType.BattleMenus)]
		public int battleMenu;
		
		// button
		[ORKEditorInfoAttribute(separator = true, labelText = "Button Content")]
		public TextImageDescriptionContent[] button;
		
		/***mcd***/ //endcontainer
        //end/settings

		
		/// <summary>
		/// Initializes a new instance of the <see cref="MivoDor.UI.BattleMenuBattleMenuItem"/> class.
		/// </summary>
		public BattleMenuBattleMenuItem()
		{
			this.battleMenu = 0;
			this.button = ORK.Languages.CreateArray<TextImageDescriptionContent>();
		}
		
		/// <summary>
		/// Initializes a new instance of the <see cref="MivoDor.UI.BattleMenuBattleMenuItem"/> class.
		/// </summary>
		/// <param name="data">Data.</param>
		public BattleMenuBattleMenuItem(DataObject data)
		{
			this.battleMenu = 0;
			this.button = ORK.Languages.CreateArray<TextImageDescriptionContent>();
			
			this.SetData(data);
		}

		/// <summary>
		/// Determines whether the battle menu item is the specified type.
		/// </summary>
		/// <returns>
		/// <c>true</c> if the battle menu item is the specified type; otherwise, <c>false</c>.
		/// </returns>
		/// <param name="type">Type.</param>
		public override bool IsType(BMItemType type)
		{
			return (BMItemType.BattleMenu == type);
		}
		
		/// <summary>
		/// Adds to the battle menu.
		/// </summary>
		/// <param name="list">List.</param>
		/// <param name="owner">Owner.</param>
		/// <param name="bm">Battle menu.</param>
		/// <param name="parent">Parent.</param>
		public override void AddToMenu(ref List<BMItem> list, Combatant owner, BattleMenu bm, BattleMenuItem parent)
		{
			// The button content is built with the owning battle menu's layout, not a layout of
			// its own.
			ChoiceContent content = bm.contentLayout.GetChoiceContent(this.button);
			this.customSkin.SetSkin(content);
			
			// Accepting this entry opens the battle menu with this ID.
			list.Add(new BattleMenuBMItem(content, this.battleMenu));
		}
	}
}
