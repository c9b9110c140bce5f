using System.Collections.Generic;
using MivoDor.UI;


namespace MivoDor.UI
{
	/// <summary>
	/// Defines the grid move command in battle.
	/// </summary>
	public class GridMoveBattleMenuItem : BaseBattleMenuItem
	{
		/// <summary>
		/// Only to be used when using "<see cref="useActionInfo"/>".
		/// </summary>
		[ORKEditorLayout("useActionInfo", false, endCheckGroup = true, autoInit = true, autoLangSize = true)]
		public TextImageDescriptionContent[] button;
		/// <summary>
		/// Use the content defined in the settings instead.
		/// </summary>
		[ORKEditorHelp("Use Action Info", "Use the 'Grid Move Command' content information defined in the 'Battle " +
										"Texts' settings.", "")]
		[ORKEditorInfo(separator = true, labelText = "Button Content")]
		public bool useActionInfo = false;

		
		/// <summary>
		/// Creates the command with default settings.
		/// </summary>
		public GridMoveBattleMenuItem()
		{
		}

		/// <summary>
		/// Sets the command to user defined data.
		/// </summary>
		public GridMoveBattleMenuItem(DataObject data)
		{
			this.SetData(data);
		}


		/// <summary>
		/// Checks if the item is of a specific type.
		/// </summary>
		public override bool IsType(BMItemType type)
		{
			return (type == BMItemType.GridMove);
		}

		/// <summary>
		/// Adds the item to the menu.
		/// </summary>
		public override void AddToMenu(ref List<BMItem> list, Combatant owner, BattleMenu bm,
										BattleMenuItem parent)
		{
			// Without a battle grid the command adds nothing, so the menu simply lacks this
			// button.
			if (ORK.Battle.Grid != null)
			{
				// With useActionInfo the content comes from the Grid Move Command entry in Battle
				// Texts, built for the owner; otherwise it comes from this command's own button
				// texts.
				var choice = this.useActionInfo
								? bm.contentLayout.GetChoiceContent(ORK.BattleTexts.DummyGridMoveAction, owner)
								: bm.contentLayout.GetChoiceContent(this.button);
				this.customSkin.SetSkin(choice);
				// It is added as a plain entry tagged GridMove after the custom skin is set.
				list.Add(new BaseBMItem(choice, BMItemType.GridMove));
			}
		}
	}
}
