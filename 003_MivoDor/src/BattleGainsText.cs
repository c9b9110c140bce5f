using System;

namespace MivoDor
{
	/// <summary>
	/// Data used to show all battle gains.
	/// </summary>
	public class BattleGainsText : BaseData
	{
		[ORKEditorLayout("useTitle", true, endCheckGroup=true, autoInit=true, autoLangSize=true)]
		[ORKEditorHelp("Title", "The title of the box.", "")]
		[ORKEditorInfo(endFoldout=true, expandWidth=true)]
		[ORKEditorArray(ORKDataType.String)]
		public string[] title;
		[ORKEditorHelp("GUI Box", "Select the GUI box used to display the victory gains.", "")]
		public int guiBoxID;
		[ORKEditorHelp("Show Title", "Display a title in the name box of the used GUI box.", "")]
		[ORKEditorInfo(separator=true)]
		public bool useTitle;

		[ORKEditorHelp("Total Gains Text", "The text used to display all victory gains.\n" +
			"This text uses the other gain texts to display money, item, " +
			"experience and status values gained from a battle/enemy.", "")]
		[ORKEditorArray(ORKDataType.String, foldout=true, languageFoldout=true)]
		[ORKEditorInfo("Total Gains Text", "The text used to display all victory gains.\n" +
			"This text uses the other gain texts to display money, item, " +
			" experience and status values gained from a battle/enemy.",
			"", endFoldout=true, isTextArea=true, label=new [] {
				"%m = money text", 
			    "%i = item text",
			    "%e = experience text",
			    "%n = normal status value text"
			})]
		public string[] gainText;
		[ORKEditorHelp("Money Text", "The text used to display the money dropped by the " +
			"enemies.", "")]
		[ORKEditorArray(ORKDataType.String, foldout=true, languageFoldout=true)]
		[ORKEditorInfo("Money Text", "The text used to display the money dropped by the enemies.", 
			"", endFoldout=true, isTextArea=true, label=new [] {
				"%n = currency name, %sn = currency short name, %d = description, %i = icon, % = money amount",
			    "%cn = combatant name, %csn = combatant short name, %cd = combatant description, %ci = combatant icon"
			})]
		public string[] moneyText;
		[ORKEditorHelp("Item Text", "The text used to display the items dropped by the " +
			"enemies.\nMultiple items of the same kind are displayed in one " +
			"line, every item kind in its own line.", "")]
		[ORKEditorArray(ORKDataType.String, foldout=true, languageFoldout=true)]
		[ORKEditorInfo("Item Text", "The text used to display the items dropped by the enemies.\n" +
			"Multiple items of the same kind are displayed in one line, every item kind in its own line.", 
			"", endFoldout=true, isTextArea=true, label=new [] {
				"%n = item name, %sn = item short name, %d = description, %i = icon, % = item quantity",
			    "%cn = combatant name, %csn = combatant short name, %cd = combatant description, %ci = combatant icon"
			})]
		public string[] itemText;
		[ORKEditorHelp("Experience Text", "The text used to display the experience gained.", "")]
		[ORKEditorArray(ORKDataType.String, foldout=true, languageFoldout=true)]
		[ORKEditorInfo("Experience Text", "The text used to display the experience gained.", 
			"", endFoldout=true, isTextArea=true, label=new [] {
				"%n = status value name, %sn = status value short name, %d = description, %i = icon",
			    "% = value change, %old = old value, %new = new value",
				"%cn = combatant name, %csn = combatant short name, %cd = combatant description, %ci = combatant icon"
			})]
		public string[] experienceText;
		[ORKEditorHelp("Normal Status Value Text", "The text used to display the 'Normal' " +
			"status values gained.", "")]
		[ORKEditorArray(ORKDataType.String, foldout=true, languageFoldout=true)]
		[ORKEditorInfo("Normal Status Value Text", "The text used to display the 'Normal' status values gained.", 
			"", endFoldout=true, isTextArea=true, label=new [] {
				"%n = status value name, %sn = status value short name, %d = description, %i = icon",
			    "% = value change, %old = old value, %new = new value",
				"%oldb = old base value, %newb = new base value",
				"%cn = combatant name, %csn = combatant short name, %cd = combatant description, %ci = combatant icon"
			})]
		public string[] normalSVText;

		/// <summary>
		/// Creates a new instance of <see cref="BattleGainsText"/>.
		/// </summary>
		public BattleGainsText()
		{
			guiBoxID = 0;
			useTitle = false;
			// Each template array gets one entry per configured language, indexed by
			// ORK.Game.Language when building the text.
			gainText = ArrayHelper.CreateArray(ORK.Languages.Count, "Victory gains:\n%m\n%i\n%e\n%n");
			moneyText = ArrayHelper.CreateArray(ORK.Languages.Count, "You got % %n!");
			itemText = ArrayHelper.CreateArray(ORK.Languages.Count, "You found % %n!");
			experienceText = ArrayHelper.CreateArray(ORK.Languages.Count, "%cn received % %n!");
			normalSVText = ArrayHelper.CreateArray(ORK.Languages.Count, "%cn received % %n!");
		}
		

        /// <summary>
        /// Gets the title.
        /// \if ENGLISH_LANG
        /// Returns an empty string, if <see cref="useTitle"/> is disabled.
        /// \endif
        /// Returns the victory gains title.
        /// </summary>
        /// <returns>The title.</returns>
        public string GetTitle()
		{
			// The title array is only indexed when useTitle is set, so it may be left unfilled
			// while titles are off.
			return !this.useTitle ? "" : this.title[ORK.Game.Language];
		}

		/// <summary>
		/// Returns the victory gains text.
		/// </summary>
		/// <returns>The gains text.</returns>
		/// <param name="moneyGains">Money gains.</param>
		/// <param name="itemGains">Item gains.</param>
		/// <param name="expGains">Exp gains.</param>
		/// <param name="statusValueGains">Status value gains.</param>
		public string GetGainText(string moneyGains, string itemGains, string expGains, string statusValueGains)
		{
			// The total text only inserts already built sub-texts, so %i here means the item text
			// and not an icon.
			return this.gainText[ORK.Game.Language]
				.Replace("%m", moneyGains).Replace("%i", itemGains)
				.Replace("%e", expGains).Replace("%n", statusValueGains);
		}

		/// <summary>
		/// Returns the item gain text.
		/// </summary>
		/// <returns>The item gain text.</returns>
		/// <param name="combatant">Combatant.</param>
		/// <param name="item">Local variable item.</param>
		/// <param name="quantity">Quantity.</param>
		public string GetItemText(Combatant combatant, IShortcut item, int quantity)
		{
			// Hidden items produce an empty string rather than a line in the gains text.
			return ShortcutHelper.IsHidden(item) ? "" : this.itemText[ORK.Game.Language]
				.Replace("%cn", combatant.GetName())
				.Replace("%csn", combatant.GetShortName())
				.Replace("%cd", combatant.GetDescription())
				.Replace("%ci", combatant.GetIconTextCode())
				.Replace("%n", item.GetName())
				.Replace("%sn", item.GetShortName())
				.Replace("%d", item.GetDescription())
				.Replace("%i", item.GetIconTextCode())
				.Replace("%", item.FormatQuantity(quantity));
		}
		
		/// <summary>
		/// Returns the money gain text.
		/// </summary>
		/// <returns>The money gain text.</returns>
		/// <param name="combatant">Combatant.</param>
		/// <param name="currencyID">Currency ID.</param>
		/// <param name="count">Count.</param>
		public string GetMoneyText(Combatant combatant, int currencyID, int count)
		{
			// Unlike items, currencies have no hidden check here, so a money line is always
			// produced.
			Currency currency = ORK.Currencies.Get(currencyID);
			return this.moneyText[ORK.Game.Language]
				.Replace("%cn", combatant.GetName())
				.Replace("%csn", combatant.GetShortName())
				.Replace("%cd", combatant.GetDescription())
				.Replace("%ci", combatant.GetIconTextCode())
				.Replace("%n", currency.GetName())
				.Replace("%sn", currency.GetShortName())
				.Replace("%d", currency.GetDescription())
				.Replace("%i", currency.GetIconTextCode())
				.Replace("%", currency.FormatQuantity(count));
		}

		/// <summary>
		/// Returns the experience gain text.
		/// </summary>
		/// <returns>The experience gain text.</returns>
		/// <param name="combatant">Combatant.</param>
		/// <param name="statusID">Status I.</param>
		/// <param name="change">Change.</param>
		/// <param name="oldValue">Old value.</param>
		/// <param name="newValue">New value.</param>
		public string GetExperienceText(Combatant combatant, int statusID, int change,
			int oldValue, int newValue)
		{
			StatusValueSetting statusValue = ORK.StatusValues.Get(statusID);
			// Hidden status values produce an empty string, so they drop out of the combined text.
			return statusValue.hidden ? "" : this.experienceText[ORK.Game.Language]
				.Replace("%old", statusValue.FormatValue(oldValue))
				.Replace("%new", statusValue.FormatValue(newValue))
				.Replace("%cn", combatant.GetName())
				.Replace("%csn", combatant.GetShortName())
				.Replace("%cd", combatant.GetDescription())
				.Replace("%ci", combatant.GetIconTextCode())
				.Replace("%n", statusValue.GetName())
				.Replace("%sn", statusValue.GetShortName())
				.Replace("%d", statusValue.GetDescription())
				.Replace("%i", statusValue.GetIconTextCode())
				.Replace("%", statusValue.FormatValue(change));
		}

        /// <summary>
        /// Returns the 'Normal' status value gain text.
        /// </summary>
        /// <returns>Returns the 'Normal' status value gain text.</returns>
        /// <param name="combatant">The combatant object.</param>
        /// <param name="statusID">The local variable of the status value ID.</param>
        /// <param name="change">The change.</param>
        /// <param name="oldValue">The status value's value before the battle.</param>
        /// <param name="newValue">The new status value.</param>
        /// <param name="oldBaseValue">The status value's base value before the battle.</param>
        /// <param name="newBaseValue">New base value.</param>
        public string GetNormalStatusValueText(Combatant combatant, int statusID, int change,
			int oldValue, int newValue, int oldBaseValue, int newBaseValue)
		{
			StatusValueSetting statusValue = ORK.StatusValues.Get(statusID);
			return statusValue.hidden ? "" : this.normalSVText[ORK.Game.Language]
				.Replace("%oldb", statusValue.FormatValue(oldBaseValue))
				.Replace("%newb", statusValue.FormatValue(newBaseValue))
				.Replace("%old", statusValue.FormatValue(oldValue))
				.Replace("%new", statusValue.FormatValue(newValue))
				.Replace("%cn", combatant.GetName())
				.Replace("%csn", combatant.GetShortName())
				.Replace("%cd", combatant.GetDescription())
				.Replace("%ci", combatant.GetIconTextCode())
				.Replace("%n", statusValue.GetName())
				.Replace("%sn", statusValue.GetShortName())
				.Replace("%d", statusValue.GetDescription())
				.Replace("%i", statusValue.GetIconTextCode())
				.Replace("%", statusValue.FormatValue(change));
		}
	}
}
