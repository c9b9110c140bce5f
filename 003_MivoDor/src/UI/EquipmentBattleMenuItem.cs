using System.Collections.Generic;
using UnityEngine.Assertions;


namespace MivoDor.UI
{
	/// <summary>
	/// Defines the equipment command in battle.
	/// </summary>
	public class EquipmentBattleMenuItem : BaseBattleMenuItem
	{
		/// <summary>
		/// Which equipment parts are listed, based on their contribution to the wearer's status.
		/// </summary>
		[ORKEditorHelp("Only Contributing", "Select if only equipment parts that are contributing to the wearer's " +
										"status will be displayed:\n" +
										"- Yes: Only equipment parts contributing will be used.\n" +
										"- No: Only equipment parts that are not contributing will be used.\n" +
										"- Ignore: Ignores the equipment parts contribution.", "")]
		[ORKEditorInfo(isEnumToolbar = true, toolbarWidth = 50f)]
		public Consider onlyContributing = Consider.Ignore;

		/// <summary>
		/// The sorting of the listed content.
		/// </summary>
		[ORKEditorInfo(separator = true, labelText = "List Sorting")]
		public AdvancedContentSorter contentSorter = new AdvancedContentSorter();

		/// <summary>
		/// Settings of the unequip button.
		/// </summary>
		[ORKEditorInfo(separator = true)]
		public AddUnequipButton unequipButton = new AddUnequipButton();

		/// <summary>
		/// Only add the unequip button if unequipping is allowed on the part.
		/// </summary>
		[ORKEditorHelp("Only If Allowed", "The unequip button is only added if unequipping is allowed on the " +
										"equipment part.", "")]
		[ORKEditorLayout("unequipButton.type", AddButtonType.None, elseCheckGroup = true, endCheckGroup = true)]
		public bool unequipOnlyAllowed = false;

		/// <summary>
		/// The content of the command button.
		/// </summary>
		[ORKEditorInfo(separator = true, labelText = "Button Content")]
		public TextImageDescriptionContent[] button = ArrayHelper.CreateArray<TextImageDescriptionContent>(
			ORK.Languages.Count);

		/// <summary>
		/// The layout of the equipment part buttons.
		/// </summary>
		[ORKEditorInfo("Part Content Layout", "Define the layout of the equipment part buttons.", "",
			endFoldout = true)]
		public TitleContentLayout partContentLayout = new TitleContentLayout(ContentLayoutType.Both,
			ContentLayoutType.Both, ContentLayoutInfoType.None);

		/// <summary>
		/// The button displayed for equipment parts without equipment.
		/// </summary>
		[ORKEditorInfo("Empty Button", "The empty button is displayed when an equipment part has nothing equipped.", "",
			endFoldout = true)]
		[ORKEditorArray(foldout = true, languageFoldout = true, dataType = ORKDataType.Language)]
		public TextImageDescriptionContent[] emptyPartButton = ArrayHelper.CreateArray<TextImageDescriptionContent>(
			ORK.Languages.Count, new System.Type[] { typeof(string) }, new object[] { "Empty" });


		/// <summary>
		/// Creates the command with default settings.
		/// </summary>
		public EquipmentBattleMenuItem()
		{
		}

		/// <summary>
		/// Sets the command to user defined data.
		/// </summary>
		public EquipmentBattleMenuItem(DataObject data)
		{
			this.SetData(data);
		}


		/// <summary>
		/// Checks if the item is of a specific type.
		/// </summary>
		public override bool IsType(BMItemType type)
		{
			return (type == BMItemType.Equipment);
		}

		/// <summary>
		/// Adds the item to the menu.
		/// </summary>
		public override void AddToMenu(ref List<BMItem> list, Combatant owner, BattleMenu bm,
										BattleMenuItem parent)
		{
			// Button content comes from the menu's shared layout applied to this command's own
			// language texts, and the custom skin is set on it before the entry is added.
			var choice = bm.contentLayout.GetChoiceContent(this.button);
			this.customSkin.SetSkin(choice);
			// A single entry is added for the command, with part index -1 and the contribution
			// filter; the parts themselves are not listed here.
			list.Add(new EquipmentPartBMItem(choice, -1, this.onlyContributing, parent));
		}


		/// <summary>
		/// Returns the correct button content for the sorted index.
		/// </summary>
		public ChoiceContent GetChoiceContent(Combatant combatant, int partIndex)
		{
			// Copy the index because GetRealPartID may rewrite it through ref, while the title
			// below still needs the original sorted index.
			var rpi = partIndex;
			combatant.Equipment[rpi].GetRealPartID(ref rpi);
		    
			// An equipped part shows its equipment, built for the combatant; an unequipped part
			// falls back to the emptyPartButton texts, which default to "Empty".
			var content = combatant.Equipment[rpi].Equipped
							? this.partContentLayout.GetChoiceContent(combatant.Equipment[rpi].Equipment,
								combatant)
							: this.partContentLayout.GetChoiceContent(this.emptyPartButton);
		    
			// The title uses partIndex, not rpi, so it follows the sorted position even when the
			// two differ.
			content.Title = this.partContentLayout.GetTitleContent(ORK.EquipmentParts.Get(partIndex));
			return content;
		}
	}
}
