/*
 * Builds the per-combatant victory gains texts for the current language by filling placeholder
 * codes in editor-set template strings with combatant, status value and level data.
 * GetExperienceText and GetNormalStatusValueText each format one status value change. GetGainText
 * takes the experience and status value texts as plain strings, so lines from those two methods
 * can be placed into its %e and %n codes. It then picks either the level-up template or the plain
 * one. Every template is an array with one entry per language, sized to ORK.Languages.Count when
 * created and indexed by ORK.Game.Language when read.
 */
using System;
using MivoDor.UI;

namespace MivoDor
{
	/// <summary>
	/// Combatant gains text.
	/// </summary>
	public class CombatantGainsText : BaseData
	{
		/// <summary>
		/// When enabled, GetGainText uses gainLevelUpText instead of gainText for a call with
		/// isLevelUp set, and puts the passed level up text into its %lvl code.
		/// </summary>
		[ORKEditorHelp("Combine Level Ups", "The combatant's victory gains will be combined " +
			"with the combatant's level up texts.\nThe 'Total Gains Text' will be displayed when the combatant " +
			"didn't level up, the 'Total Level Up Gains' text will be displayed when " +
			"the combatant did level up.\nThe 'Level Up Notification' isn't displayed " +
			"separately.\nIf disabled, the combatant gains and level up notification " +
			"are displayed separately.", "")]
		public bool combineLevelUps = false;
		/// <summary>
		/// Dialogue settings for the combatant's gains box; besides the editor, SetData can fill it
		/// from the same data object as this class.
		/// </summary>
		[ORKEditorInfo("Dialogue Settings",
			"Define the used GUI box and other settings for the combatant's victory gains dialogue.",
			endFoldout=true)]
		public CombatantBoxSettings box = new CombatantBoxSettings();

		/// <summary>
		/// Template used whenever the level-up template is not chosen; here %lvl and %clvl take the
		/// combatant's current level and class level, not a level up text.
		/// </summary>
		[ORKEditorHelp("Total Gains Text", "The text used to display all victory gains of a combatant.\n" +
			"This text uses the other gain texts to display experience and " +
			"status values gained from a battle/enemy.", "")]
		[ORKEditorArray(ORKDataType.String, foldout=true, languageFoldout=true)]
		[ORKEditorInfo("Total Gains Text", "The text used to display all victory gains of a combatant.\n" +
			"This text uses the other gain texts to display experience and status values gained from a battle/enemy.", 
			"", endFoldout=true, isTextArea=true, label=new [] {
				"%cn = combatant name, %cd = combatant description, %ci = combatant icon",
				"%lvl = level, %clvl = class level",
				"%e = experience text", 
			    "%n = normal status value text"
			})]
		public string[] gainText = ArrayHelper.CreateArray(ORK.Languages.Count, "%cn:\n%e\n%n");
		/// <summary>
		/// Only read when combineLevelUps is on and the call reports a level up; here %lvl receives
		/// the levelUpText argument.
		/// </summary>
		[ORKEditorHelp("Total Level Up Gains Text", "The text used to display all victory gains of a combatant.\n" +
			"This text uses the other gain texts to display experience and " +
			"status values gained from a battle/enemy.", "")]
		[ORKEditorArray(ORKDataType.String, foldout=true, languageFoldout=true)]
		[ORKEditorLayout("combineLevelUps", true, endCheckGroup=true)]
		[ORKEditorInfo("Total Level Up Gains Text",
			"The text used to display all victory gains of a combatant.\n" +
			"This text uses the other gain texts to display experience and status values gained from a battle/enemy.",
			"", endFoldout=true, isTextArea=true, label=new [] {
				"%cn = combatant name, %cd = combatant description, %ci = combatant icon",
				"%e = experience text", 
			    "%n = normal status value text",
			    "%lvl = level up text"
			})]
		public string[] gainLevelUpText = ArrayHelper.CreateArray(ORK.Languages.Count, "%cn:\n%e\n%n\n\n%lvl");
		/// <summary>
		/// Default per language is "Received % %n!", where the bare % becomes the formatted change
		/// and %n the status value name.
		/// </summary>
		[ORKEditorHelp("Experience Text", "The text used to display the experience gained.", "")]
		[ORKEditorArray(ORKDataType.String, foldout=true, languageFoldout=true)]
		[ORKEditorInfo("Experience Text", "The text used to display the experience gained.", 
			"", endFoldout=true, isTextArea=true, label=new [] {
				"%n = status value name, %d = description, %i = icon",
			    "% = value change, %old = old value, %new = new value",
				"%cn = combatant name, %cd = combatant description, %ci = combatant icon"
			})]
		public string[] experienceText = ArrayHelper.CreateArray(ORK.Languages.Count, "Received % %n!");
		[ORKEditorHelp("Normal Status Value Text", "The text used to display the 'Normal' " +
			"status values gained.", "")]
		[ORKEditorArray(ORKDataType.String, foldout=true, languageFoldout=true)]
		[ORKEditorInfo("Normal Status Value Text", "The text used to display the 'Normal' status values gained.", 
			"", endFoldout=true, isTextArea=true, label=new [] {
				"%n = status value name, %d = description, %i = icon",
			    "% = value change, %old = old value, %new = new value",
				"%oldb = old base value, %newb = new base value",
				"%cn = combatant name, %cd = combatant description, %ci = combatant icon"
			})]
		public string[] normalSVText = ArrayHelper.CreateArray(ORK.Languages.Count, "Received % %n!");

		/// <summary>
		/// Sets the data of the data object.
		/// </summary>
		/// <param name="data">Data.</param>
		public override void SetData(DataObject data)
		{
			// Base data is read first. The box settings are then read from the same data object
			// only when it holds an int under "guiBoxID"; for data without that key, box.SetData
			// is not called.
			base.SetData(data);
			if(data.Contains<int>("guiBoxID"))
			{
				this.box.SetData(data);
			}
		}

		/// <summary>
		/// Returns the gain text.
		/// </summary>
		/// <returns>The gain text.</returns>
		/// <param name="combatant">Combatant.</param>
		/// <param name="expGains">Exp gains.</param>
		/// <param name="statusValueGains">Status value gains.</param>
		/// <param name="levelUpText">Level up text.</param>
		/// <param name="isLevelUp">If set to <c>true</c> is level up.</param>
		public string GetGainText(Combatant combatant, string expGains, string statusValueGains, string levelUpText, bool isLevelUp)
		{
			// Both conditions must hold: with combineLevelUps off, a level up still uses gainText,
			// and its %lvl shows the current level.
			if(this.combineLevelUps && isLevelUp)
			{
				// Replacements run in order on the growing string, so inserted text is scanned by
				// later steps. Because %lvl is filled before %e and %n, any %e or %n inside
				// levelUpText is also replaced. Likewise, any %n inside expGains receives
				// statusValueGains.
				return this.gainLevelUpText[ORK.Game.Language]
					.Replace("%cn", combatant.GetName())
					.Replace("%cd", combatant.GetDescription())
					.Replace("%ci", combatant.GetIconTextCode())
					.Replace("%lvl", levelUpText)
					.Replace("%e", expGains)
					.Replace("%n", statusValueGains);
			}
			else
			{
				// None of %cn, %cd, %ci, %lvl and %clvl is a prefix of another, so their order
				// here does not change the result.
				return this.gainText[ORK.Game.Language]
					.Replace("%cn", combatant.GetName())
					.Replace("%cd", combatant.GetDescription())
					.Replace("%ci", combatant.GetIconTextCode())
					.Replace("%lvl", combatant.Status.LevelFormatted)
					.Replace("%clvl", combatant.Class.LevelFormatted)
					.Replace("%e", expGains)
					.Replace("%n", statusValueGains);
			}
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
		public string GetExperienceText(Combatant combatant, int statusID, int change, int oldValue, int newValue)
		{
			// The status value's settings provide its hidden flag, name, description, icon code
			// and the formatting for all three numbers.
			StatusValueSetting statusValue = ORK.StatusValues.Get(statusID);
			// Hidden status values yield an empty string. %old and %new go before %n, since "%new"
			// starts with "%n" and would otherwise become the name followed by "ew". The bare %
			// must be last because it matches every code still left. Example: "Received % %n!"
			// with change 50 becomes "Received " + FormatValue(50) + " " + name + "!".
			return statusValue.hidden ? "" : this.experienceText[ORK.Game.Language]
				.Replace("%old", statusValue.FormatValue(oldValue))
				.Replace("%new", statusValue.FormatValue(newValue))
				.Replace("%cn", combatant.GetName())
				.Replace("%cd", combatant.GetDescription())
				.Replace("%ci", combatant.GetIconTextCode())
				.Replace("%n", statusValue.GetName())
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
			// Same lookup as GetExperienceText; the four extra numbers are all formatted through
			// this status value.
			StatusValueSetting statusValue = ORK.StatusValues.Get(statusID);
			// %oldb and %newb are replaced before %old and %new, because "%old" is a prefix of
			// "%oldb"; reversed, "%oldb" would turn into the old value followed by "b". As in
			// GetExperienceText, %new precedes %n and the bare % comes last.
			return statusValue.hidden ? "" : this.normalSVText[ORK.Game.Language]
				.Replace("%oldb", statusValue.FormatValue(oldBaseValue))
				.Replace("%newb", statusValue.FormatValue(newBaseValue))
				.Replace("%old", statusValue.FormatValue(oldValue))
				.Replace("%new", statusValue.FormatValue(newValue))
				.Replace("%cn", combatant.GetName())
				.Replace("%cd", combatant.GetDescription())
				.Replace("%ci", combatant.GetIconTextCode())
				.Replace("%n", statusValue.GetName())
				.Replace("%d", statusValue.GetDescription())
				.Replace("%i", statusValue.GetIconTextCode())
				.Replace("%", statusValue.FormatValue(change));
		}
	}
}
