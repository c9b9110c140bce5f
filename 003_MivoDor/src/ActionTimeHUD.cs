/*
 * Shows a combatant's battle action time in a HUD, either as a value bar or as localized text with
 * placeholders filled in. The HUD owner attaches a callback to the combatant's ActionTimeChanged
 * event through RegisterChanges and detaches it with UnregisterChanges, passing the same delegate.
 * It calls CreateLabels again whenever the event fires.
 */
using System.Collections.Generic;

using UnityEngine;

namespace MivoDor
{
	/// <summary>
	/// action time HUD details.
	/// </summary>
	public class ActionTimeHUD : BaseData
	{
		/// <summary>
		/// Gets a value indicating whether this <see cref="MivoDor.ActionTimeHUD"/> invert time.
		/// </summary>
		[ORKEditorHelp("Invert Time", "The action timen will be inverted, " +
			"counting upwards (from 0 to max time) instead of down (from max time to 0).", "")]
		public bool invertTime = false;
		/// <summary>
		/// Use a value bar (the maximum is the maximum action time, displayed value is the action time).
		/// </summary>
		[ORKEditorHelp("Use Bar", "The action time will be displayed as a bar instead of text.\n" +
			"The bar's maximum is the maximum time (i.e. time at the start of the turn), " +
			"the displayed value the remaining time.", "")]
		[ORKEditorInfo(separator = true)]
		public bool useBar = false;
		/// <summary>
		/// The value bar.
		/// </summary>
		[ORKEditorLayout("useBar", true, autoInit = true)]
		public ValueBar bar;
		/// <summary>
		/// Gets the text.
		/// </summary>
		/// <value>The text.</value>
		[ORKEditorInfo(separator = true, label = new string[] {
			"% = action time, %m = maximum action time, %p = percent value" })]
		[ORKEditorLayout(elseCheckGroup = true, autoInit = true)]
		public StatusTextHUD text;
		/// <summary>
		/// The action time format.
		/// </summary>
		[ORKEditorHelp("Format", "Define the format that will be used for the actions per turn (float value)." +
			"\nE.g.: 0.0 will display one decimal.", "")]
		public string format = "0.0";
		/// <summary>
		/// Percent format.
		/// </summary>
		[ORKEditorHelp("Percent Format", "Define the format that will be used for the percent value (%p)." +
			"\nE.g.: 0.0 will display one decimal.", "")]
		[ORKEditorLayout(endCheckGroup = true)]
		public string percentFormat = "0.0";
		
		//
		// Constructors
		//
		public ActionTimeHUD() : base()
		{
		}

		public void RegisterChanges(Combatant combatant, Notify notify)
		{
			// Adding the same delegate twice subscribes it twice, so each call here needs a
			// matching UnregisterChanges call.
			combatant.Battle.ActionTimeChanged += notify;
		}

		public void UnregisterChanges(Combatant combatant, Notify notify)
		{
			combatant.Battle.ActionTimeChanged -= notify;
		}

		public void CreateLabels(GUIBox box, out List<MivoDor.UI.BaseLabel> label, Combatant combatant, Rect bounds)
		{
			label = new List<MivoDor.UI.BaseLabel>();

			// With invertTime the shown value counts up instead of down: e.g. ActionTimeMax 10 and
			// ActionTime 3 give 7 instead of 3.
			float value = this.invertTime ? combatant.Battle.ActionTimeMax - combatant.Battle.ActionTime : combatant.Battle.ActionTime;

			if (this.useBar)
			{
				this.bar.Create(ref label, bounds, value,
					value, 0, combatant.Battle.ActionTimeMax);
			}
			else
			{
				// GetPercent places value within the 0 to ActionTimeMax range, and that result is
				// scaled by 100 before it is formatted with percentFormat.
				float percent = ValueHelper.GetPercent(value, 0, combatant.Battle.ActionTimeMax) * 100;
				// %m and %p are replaced before the bare % because % is a prefix of both; in the
				// other order '%m' would become the formatted value followed by 'm'. The template
				// is taken for the current game language, and special codes are then resolved
				// against the combatant's own variables or the global ones.
				label.AddRange(new MivoDor.UI.MultiContent(
					TextHelper.ReplaceSpecials(this.text.text[ORK.Game.Language]
						.Replace("%m", combatant.Battle.ActionTimeMax.ToString(this.format))
						.Replace("%p", percent.ToString(this.percentFormat))
						.Replace("%", value.ToString(this.format)),
						this.text.useObjectVariables ? combatant.Variables : ORK.Game.Variables),
					null,
					null,
					bounds,
					this.text.lineSpacing,
					this.text.alignment,
					this.text.vAlignment,
					BoxHeightAdjustment.Auto,
					false,
					this.text.textFormat,
					box.IconSize
				).label);
			}
		}
	}
}
