namespace MivoDor
{
	using System;
	using System.Collections.Generic;
	using UnityEngine;
	using MivoDor.UI;

	/// <summary>
	/// Combatant actions per turn HUD element.
	/// </summary>
	public class ActionsPerTurnHUD : BaseData
	{
		/// <summary>
		/// A value bar. Optional (for use bar).
		/// </summary>
		[ORKEditorLayout("useBar", true, autoInit = true)]
		public ValueBar bar;

		/// <summary>
		/// Just text. Optional (for no bar).
		/// </summary>
		[ORKEditorInfo(separator = true,
			label = new string[] {
				"% = actions per turn, %m = max actions per turn (set at turn start)",
				"%u = used actions per turn, %r = remaining actions per turn" })]
		[ORKEditorLayout(elseCheckGroup = true, autoInit = true)]
		public StatusTextHUD text;
		
		/// <summary>
		/// The used actions per turn will be inverted,
		/// i.e. instead of going from 0 to actions per turn, they'll go from actions per turn to 0.
		/// E.g. if a combatant has 2 actions per turn and didn't use any action yet, the used actions per turn will be 2 instead of 0.
		/// </summary>
		[ORKEditorHelp("Invert Used Actions", "The used actions per turn will be inverted, i.e. instead of going from 0 to actions per turn, they'll go from actions per turn to 0." +
			"\nE.g. if a combatant has 2 actions per turn and didn't use any action yet, the used actions per turn will be 2 instead of 0.", "")]
		public bool invertUsedActions = false;

		/// <summary>
		/// The origin of the element, where it will get the status info from.
		/// </summary>
		[ORKEditorHelp("Value Origin", "Select where the displayed value of the used actions per turn will come from:" +
			"\n- Current: The current value." +
			"\n- Preview: The preview value. If no preview is available, the current value is used instead." +
			"\n- Preview Hide: The preview value. Hidden if no preview is available." +
			"\n- Preview Hide No Change: The preview value. Hidden if there is no change to the current value." +
			"\n- Preview Hide Change: The preview value. Hidden if a preview value has a change to the current value or there is no preview.", "")]
		[ORKEditorInfo(separator = true)]
		public HUDStatusOrigin origin = HUDStatusOrigin.Current;

		/// <summary>
		/// Should this HUD element use the preview blink setting from the tooltip (for the tooltip as well)?
		/// </summary>
		[ORKEditorHelp("Use Preview Blink", "This HUD element will blink between preview and actual value based on the preview blink settings" +
			" (defined in 'Menus > Menu Settings' in the status preview settings).", "")]
		[ORKEditorLayout("origin", HUDStatusOrigin.Current, elseCheckGroup = true)]
		public bool usePreviewBlink = true;
		
		/// <summary>
		/// The format settings for positive change
		/// </summary>
		[ORKEditorInfo("Positive Change Text Format", "Define the appearance of the text for a positive change, e.g. color, shadow, font size.",
			"", endFoldout = true)]
		[ORKEditorLayout("useBar", false)]
		public TextFormatSetting previewPositiveFormat = TextFormatSetting.Default;
		
		/// <summary>
		/// The format settings for negative change
		/// </summary>
		[ORKEditorInfo("Negative Change Text Format", "Define the appearance of the text for a negative change, e.g. color, shadow, font size.",
			"", endFoldout = true)]
		[ORKEditorLayout(endCheckGroup = true, endGroups = 2)]
		public TextFormatSetting previewNegativeFormat = TextFormatSetting.Default;

		/// <summary>
		/// Should the Combatant's actions per turn be displayed as bar?
		/// The bar's maximum is the Combatant's actions per turn, the displayed value the Combatant's used actions per turn.
		/// </summary>
		[ORKEditorHelp("Use Bar", "The actions per turn will be displayed as a bar instead of text." +
			"\nThe bar's maximum is the actions per turn, the displayed value the used actions per turn.", "")]
		[ORKEditorInfo(separator = true)]
		public bool useBar = false;
		
		/// <summary>
		/// The format used for the Combatant's actions per turn (float value).
		/// E.g.: 0.0 will display one decimal.
		/// </summary>
		[ORKEditorHelp("Format", "Define the format that will be used for the actions per turn (float value)." +
			"\nE.g.: 0.0 will display one decimal.", "")]
		[ORKEditorLayout(endCheckGroup = true)]
		public string format = "0";

		/// <summary>
		/// Registers a notification method for changes.
		/// </summary>
		/// <param name="combatant">The Combatant.</param>
		/// <param name="notify">The notification method.</param>
		public void RegisterChanges(Combatant combatant, Notify notify)
		{
			// The same delegate must be passed to UnregisterChanges, or the combatant keeps a
			// reference to it.
			combatant.Battle.SimpleActionBarChanged += notify;
		}

		/// <summary>
		/// Unregisters a notification method for changes.
		/// </summary>
		/// <param name="combatant">The Combatant.</param>
		/// <param name="notify">The notification method.</param>
		public void UnregisterChanges(Combatant combatant, Notify notify)
		{
			combatant.Battle.SimpleActionBarChanged -= notify;
		}

		/// <summary>
		/// Creates the UI elements.
		/// </summary>
		/// <param name="box">The GUIBox that will get the contents.</param>
		/// <param name="label">The list that will get generated UI elements.</param>
		/// <param name="combatant">The Combatant.</param>
		/// <param name="bounds">The UI bounds that this is element is allowed to use.</param>
		public void CreateLabels(GUIBox box, out List<BaseLabel> label, Combatant combatant, Rect bounds)
		{
			// The list is created before any early return, so a hidden element yields an empty
			// list rather than null.
			label = new List<BaseLabel>();

			// compare 0 selects the normal text format. hlc stays false unless a preview value is
			// shown.
			var compare = 0;
			var apt = 0f;
			var hlc = false;

			// While preview blink is in its hidden phase, the current value is shown instead of
			// the configured origin, so the element alternates between preview and actual value.
			var origin =
				usePreviewBlink && !ORK.GUI.Tooltip.PreviewBlinkVisible
				? HUDStatusOrigin.Current : this.origin;

			if (origin == HUDStatusOrigin.Current)
			{
				apt = this.invertUsedActions
					? combatant.Battle.ActionBar - combatant.Battle.UsedActionBar
					: combatant.Battle.UsedActionBar;
			}
			else if (origin == HUDStatusOrigin.Preview)
			{
				if (combatant.Status.PreviewAvailable)
				{
					apt = this.invertUsedActions
						? combatant.Battle.ActionBar - combatant.Status.Preview.usedActionBar
						: combatant.Status.Preview.usedActionBar;
					// The comparison always uses the raw used values, never the inverted apt. A
					// preview that uses more actions gives a positive compare and the positive
					// format, even when the displayed remaining value drops.
					compare = combatant.Status.Preview.usedActionBar.CompareTo(combatant.Battle.UsedActionBar);
					hlc = true;
				}
				else
				{
					// Without a preview, this falls back to the current value, with no highlight
					// and the normal format.
					apt = this.invertUsedActions
						? combatant.Battle.ActionBar - combatant.Battle.UsedActionBar
						: combatant.Battle.UsedActionBar;
				}
			}
			else if (origin == HUDStatusOrigin.PreviewHide)
			{
				if (combatant.Status.PreviewAvailable)
				{
					apt = this.invertUsedActions
						? combatant.Battle.ActionBar - combatant.Status.Preview.usedActionBar
						: combatant.Status.Preview.usedActionBar;
					compare = combatant.Status.Preview.usedActionBar.CompareTo(combatant.Battle.UsedActionBar);
					hlc = true;
				}
				else
					return;
			}
			else if (origin == HUDStatusOrigin.PreviewHideNoChange)
			{
				if (combatant.Status.PreviewAvailable)
				{
					apt = this.invertUsedActions
						? combatant.Battle.ActionBar - combatant.Status.Preview.usedActionBar
						: combatant.Status.Preview.usedActionBar;
					// Nothing is shown when the preview leaves the used actions unchanged.
					if (combatant.Status.Preview.usedActionBar == combatant.Battle.UsedActionBar)
						return;
					compare = combatant.Status.Preview.usedActionBar.CompareTo(combatant.Battle.UsedActionBar);
					hlc = true;
				}
				else
					return;
			}
			else if (origin == HUDStatusOrigin.PreviewHideChange)
			{
				if (combatant.Status.PreviewAvailable)
				{
					apt = this.invertUsedActions
						? combatant.Battle.ActionBar - combatant.Status.Preview.usedActionBar
						: combatant.Status.Preview.usedActionBar;
					// Nothing is shown when the preview changes the used actions. compare is
					// therefore always 0 below, and the normal format is used.
					if (combatant.Status.Preview.usedActionBar != combatant.Battle.UsedActionBar)
						return;
					compare = combatant.Status.Preview.usedActionBar.CompareTo(combatant.Battle.UsedActionBar);
					hlc = true;
				}
				else
					return;
			}

			if (this.useBar)
			{
				// The first value is the current value only while a preview change is
				// highlighted. Otherwise all three values are the same. The bar range is 0 to
				// ActionBar.
				this.bar.Create(
					ref label, bounds,
					hlc
						? (this.invertUsedActions
							? combatant.Battle.ActionBar - combatant.Battle.UsedActionBar
							: combatant.Battle.UsedActionBar)
						: apt,
					apt,
					apt,
					0f,
					combatant.Battle.ActionBar,
					hlc);
			}
			else
			{
				// With invertUsedActions, apt already holds the remaining actions, so total
				// becomes the used count. E.g. ActionBar 3, used 1: apt = 2, total = 1. The %u and
				// %r outputs effectively swap.
				var total = combatant.Battle.ActionBar - apt;

				// Replacement order matters: %m, %r and %u must be replaced before the bare %, or
				// the bare % would consume their prefix and leave a stray letter. E.g. "%u/%" with
				// 1 used of 2 and format "0" gives "1/2".
				label.AddRange(new MultiContent(TextHelper.ReplaceSpecials(
					this.text.text[ORK.Game.Language]
								.Replace("%m", combatant.Battle.MaxActionBar.ToString(this.format))
								.Replace("%r", total.ToString(this.format))
								.Replace("%u", apt.ToString(this.format))
								.Replace("%", combatant.Battle.ActionBar.ToString(this.format)),
					this.text.useObjectVariables ? combatant.Variables : ORK.Game.Variables),
					null, null, bounds, this.text.lineSpacing, this.text.alignment, this.text.vAlignment,
					BoxHeightAdjustment.Auto, false,
					compare > 0
						? this.previewPositiveFormat
						: compare < 0
							? this.previewNegativeFormat
							: this.text.textFormat,
					box.IconSize).label);
			}
		}
	}
}
