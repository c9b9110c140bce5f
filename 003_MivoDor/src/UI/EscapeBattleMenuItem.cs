using System.Collections.Generic;
using UnityEngine.Assertions;


namespace MivoDor.UI
{
	/// <summary>
	/// Defines the escape command in battle.
	/// </summary>
	public class EscapeBattleMenuItem : BaseBattleMenuItem
	{
		/// <summary>
		/// Only to be used when using "<see cref="useActionInfo"/>".
		/// </summary>
		[ORKEditorLayout("useActionInfo", false, endCheckGroup = true, autoInit = true, autoLangSize = true)]
		public TextImageDescriptionContent[] button;
		/// <summary>
		/// Use the content defined in the settings instead.
		/// </summary>
		[ORKEditorHelp("Use Action Info", "Use the 'Escape Command' content information defined in the 'Battle " +
										"Texts' settings.", "")]
		[ORKEditorInfo(separator = true, labelText = "Button Content")]
		public bool useActionInfo = false;

		
		/// <summary>
		/// Creates the command with default settings.
		/// </summary>
		public EscapeBattleMenuItem()
		{
		}

		/// <summary>
		/// Sets the command to user defined data.
		/// </summary>
		public EscapeBattleMenuItem(DataObject data)
		{
			this.SetData(data);
		}


		/// <summary>
		/// Checks if the item is of a specific type.
		/// </summary>
		public override bool IsType(BMItemType type)
		{
			return (type == BMItemType.Escape);
		}

		/// <summary>
		/// Adds the item to the menu.
		/// </summary>
		public override void AddToMenu(ref List<BMItem> list, Combatant owner, BattleMenu bm,
										BattleMenuItem parent)
		{
			// With useActionInfo the content comes from the Escape Command entry in Battle Texts,
			// built for the owner; otherwise it comes from this command's own button texts, which
			// are only edited while useActionInfo is off.
			var choice = this.useActionInfo ? bm.contentLayout.GetChoiceContent(ORK.BattleTexts.DummyEscapeAction, owner)
											: bm.contentLayout.GetChoiceContent(this.button);
			this.customSkin.SetSkin(choice);
			// The skinned content becomes a plain entry tagged Escape, and no parent is recorded.
			list.Add(new BaseBMItem(choice, BMItemType.Escape));
		}
	}
}
