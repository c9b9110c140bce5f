using System;
using System.Collections.Generic;

namespace MivoDor.UI
{
	/// <summary>
	/// Shortcut slot battle menu item.
	/// </summary>
	public class ShortcutSlotBattleMenuItem : BaseBattleMenuItem
	{
        //settings (mcd = generated settings mark)
        /***mcd***/ //container
		
		// shortcut
		[ORKEditorInfoAttribute(label = new string[] {"Supports ability, item, equipment, defend, escape, none (end battle), " +
		"grid move, grid examine and grid orientation shortcuts.",
		"The battle menu item isn't displayed if the shortcut slot is empty or occupied by an unsupported shortcut."})]
		public ShortcutSlot slot = new ShortcutSlot();
		
		[ORKEditorHelpAttribute("Use Shortcut Information", "Use the name, icon and description of the shortcut in the defined shortcut slot for the button.\n" +
			"The button will also display the use costs of an ability or quantity of an item.", "")]
		[ORKEditorInfoAttribute(separator = true, labelText = "Button Settings")]
		public bool useShortcutInfo = true;

		[ORKEditorInfoAttribute(separator = true, labelText = "Button Content")]
		[ORKEditorLayoutAttribute("useShortcutInfo", false, endCheckGroup = true, autoInit = true, autoLangSize = true)]
		public TextImageDescriptionContent[] button;
		
		/***mcd***/ //endcontainer
        //end/settings

		
		/// <summary>
		/// Initializes a new instance of the <see cref="MivoDor.UI.ShortcutSlotBattleMenuItem"/> class.
		/// </summary>
		public ShortcutSlotBattleMenuItem()
		{ }
		
		/// <summary>
		/// Initializes a new instance of the <see cref="MivoDor.UI.ShortcutSlotBattleMenuItem"/> class.
		/// </summary>
		/// <param name="data">Data.</param>
		public ShortcutSlotBattleMenuItem(DataObject data)
		{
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
			return (BMItemType.ShortcutSlot == type);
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
			Combatant slotUser;
			// slotUser is the combatant the slot actually belongs to.
			IShortcut shortcut = this.slot.GetShortcut(owner, out slotUser);
			
			// valid slot
			if (shortcut != null && owner == slotUser)
			{
				// With shortcut info, name, icon, description and use costs or quantity come from
				// the shortcut itself.
				ChoiceContent content = (this.useShortcutInfo ? bm.contentLayout.GetChoiceContent(shortcut, owner) : bm.contentLayout.GetChoiceContent(this.button));

				this.customSkin.SetSkin(content);
				
				// Ability links are checked before plain abilities and resolved to the linked
				// ability.
				if (shortcut is AbilityLinkShortcut)
				{
					list.Add(new AbilityBMItem(((AbilityLinkShortcut)shortcut).Shortcut, content));
				}
				else if (shortcut is AbilityShortcut)
				{
					list.Add(new AbilityBMItem((AbilityShortcut)shortcut, content));
				}
				else if (shortcut is ItemShortcut)
				{
					list.Add(new ItemBMItem((ItemShortcut)shortcut, content));
				}
				else if (shortcut is DefendShortcut)
				{
					list.Add(new BaseBMItem(content, BMItemType.Defend));
				}
				else if (shortcut is EscapeShortcut)
				{
					list.Add(new BaseBMItem(content, BMItemType.Escape));
				}
				else if (shortcut is NoneShortcut)
				{
					list.Add(new BaseBMItem(content, BMItemType.End));
				}
				else if (shortcut is EquipShortcut)
				{
					// -1 is passed as the equipment part index for this shortcut entry.
					list.Add(new EquipmentBMItem(-1, (EquipShortcut)shortcut, content));
				}
				else if (shortcut is GridExamineShortcut)
				{
					list.Add(new BaseBMItem(content, BMItemType.GridExamine));
				}
				else if (shortcut is GridMoveShortcut)
				{
					list.Add(new BaseBMItem(content, BMItemType.GridMove));
				}
				else if (shortcut is GridOrientationShortcut)
				{
					list.Add(new BaseBMItem(content, BMItemType.GridOrientation));
				}
			}
		}
	}
}
