/*
 * Builds the GUI labels for one status effect in a combatant's status effect cell. Depending on
 * the type, it shows either a text whose placeholder codes are filled from the effect, or a value
 * bar of remaining time/turns. Create adds the results to the caller's label list, and can wrap
 * them in one tooltip label tied to the effect. GetText does the code substitution for Create.
 * RegisterChanges and UnregisterChanges add and remove the same notify delegate on the combatant's
 * EffectTimeChanged event under identical conditions, so they should be called in pairs while type
 * and text stay unchanged.
 */
using UnityEngine;
using System.Collections.Generic;

namespace MivoDor.UI
{
	/// <summary>
	/// Label for displaying a value bar or customizable text for status effects.
	/// </summary>
	public class StatusEffectLabel : BaseData
	{
		/// <summary>
		/// Selects which settings apply: the editor layout ties the position and text settings to
		/// Text and barBounds to Bar.
		/// </summary>
		public enum Type
		{
			Text = 0,
			Bar = 1,
		}

		[ORKEditorInfo(separator = true)]
		[ORKEditorLayout(endCheckGroup = true, autoInit = true)]
		public ValueBar bar;
		
		[ORKEditorHelp("Type", "Select what will be displayed:" +
			"\n- Text: A text displaying information about the status effect." +
			"\n- Bar: A value bar representing the status effect's remaining time/turns. Only displayed if the effect has remaining time/turns.", "")]
		public Type type = Type.Text;

		[ORKEditorHelp("Position", "Set the X and Y position of the info label within a status effect's cell bounds.", "")]
		[ORKEditorLayout("type", Type.Text)]
		public Vector2 position = Vector2.zero;
		[ORKEditorHelp("Anchor", "Select the anchor of the info label." +
			"\nE.g. 'Upper Left' will place the upper left corner of the info label at the defined position, " +
			"'Lower Right' will place the lower right corner of the image at the defined position.", "")]
		public TextAnchor anchor = TextAnchor.UpperLeft;
		[ORKEditorHelp("Relative To", "Select the the corner of the status effect's cell bounds the info label will be relative to.", "")]
		public TextAnchor relativeTo = TextAnchor.UpperLeft;

		[ORKEditorHelp("No Time Text", "Text displayed for remaining time/turns text codes for status effects without time/turn duration.", "")]
		[ORKEditorInfo(separator = true, expandWidth = true)]
		public string noTimeText = "";

		[ORKEditorInfo(separator = true, label = new string[] {
			"%n = name, %sn = short name, %d = description, %i = icon",
			"%sc = stack count, %sc2 = stack count (only if > 1)",
			"% = remaining time/turns, %1 = with 1 decimal (0.0), %2 = with 2 decimal (0.00)",
			"%m = max remaining time/turns, %m1 = with 1 decimal (0.0), %m2 = with 2 decimal (0.00)",
			"Remaining turns will always be displayed without decimals"})]
		[ORKEditorLayout(endCheckGroup = true)]
		public TextHUD text = new TextHUD();

		[ORKEditorHelp("Bar Bounds", "Define the bounds of the value bar." +
			"\nThe bounds are within the requirement's bounds, i.e. X=0, Y=0 is at the upper left corner of the status effect's cell bounds.", "")]
		[ORKEditorLayout("type", Type.Bar)]
		public Rect barBounds = new Rect(0, 0, 100, 10);

		/// <summary>
		/// Constructor.
		/// </summary>
		public StatusEffectLabel()
		{
		}

		/// <summary>
		/// Creates the label.
		/// </summary>
		/// <param name="box">GUIBox.</param>
		/// <param name="label">Label list.</param>
		/// <param name="effect">Status effect.</param>
		/// <param name="combatant">Combatant.</param>
		/// <param name="bounds">Bounds.</param>
		/// <param name="enableTooltip">If true, enables the tooltip.</param>
		public void Create(GUIBox box, 
			ref List<BaseLabel> label, 
			StatusEffect effect, 
			Combatant combatant, 
			Rect bounds, 
			bool enableTooltip)
		{
			// Text path: nothing is added when the text for the current game language is empty.
			if (this.type == Type.Text)
			{
				if(this.text.text[ORK.Game.Language] != "")
				{
					MultiContent multiContent = new MultiContent(
						TextHelper.ReplaceSpecials(this.GetText(effect, combatant, this.text.text[ORK.Game.Language])),
						null,
						null,
						bounds,
						this.text.lineSpacing,
						this.text.alignment,
						this.text.vAlignment,
						BoxHeightAdjustment.Auto,
						false,
						(TextFormat)this.text.textFormat,
						box.IconSize);
					// The label starts at the configured position, and its size is taken from the
					// MultiContent's resulting bounds less the cell's origin.
					Rect labelBounds = new Rect(
						this.position.x,
						this.position.y,
						multiContent.bounds.width - bounds.x,
						multiContent.bounds.height - bounds.y);
					// adjust anchor
					Vector2 anchorPosition = GUIHelper.GetRectAnchor(bounds, this.relativeTo);
					// Shifts the label by the chosen cell corner relative to the cell origin. For
					// example, if GetRectAnchor returns the lower right corner (110,70) of a cell
					// at (10,20) sized 100x50, position (5,5) becomes (105,55).
					labelBounds.x += anchorPosition.x - bounds.x;
					labelBounds.y += anchorPosition.y - bounds.y;
					// Applies the label's own anchor using its width and height, so the selected
					// corner of the label lands on the computed point.
					GUIHelper.GetRectAnchor(ref labelBounds, -labelBounds.width, -labelBounds.height, this.anchor);
					// set position of multicontent items
					multiContent.ChangePosition(labelBounds.x, labelBounds.y);
					// apply or add content
					if(enableTooltip)
					{
						// With tooltips enabled, all content labels are wrapped in a single
						// TooltipLabel for the effect instead of being added one by one.
						label.Add(new TooltipLabel(effect, multiContent.label));
					}
					else
					{
						label.AddRange(multiContent.label);
					}
				}
			}
			else if(Type.Bar == this.type)
			{
				// bar shown if effect has a remaining time/turn count
				if (effect.EndAfterMax > 0)
				{
					// The bar gets EndAfter as both current values, 0 as minimum and EndAfterMax
					// as maximum, e.g. 3 of 10 remaining turns. With tooltips, it is built into a
					// separate list that is then wrapped.
					if(enableTooltip)
					{
						List<BaseLabel> tooltipLabel = new List<BaseLabel>();
						this.bar.Create(
							ref tooltipLabel,
							new Rect(
								bounds.x + this.barBounds.x,
								bounds.y + this.barBounds.y,
								this.barBounds.width,
								this.barBounds.height),
							effect.EndAfter,
							effect.EndAfter,
							0,
							effect.EndAfterMax);
						label.Add(new TooltipLabel(effect, tooltipLabel));
					}
					else
					{
						this.bar.Create(
							ref label,
							new Rect(
								bounds.x + this.barBounds.x,
								bounds.y + this.barBounds.y,
								this.barBounds.width,
								this.barBounds.height),
							effect.EndAfter,
							effect.EndAfter,
							0,
							effect.EndAfterMax);
					}
				}
			}
		}

		/// <summary>
		/// Longer codes are replaced before their prefixes: %sc2 before %sc, %m2 and %m1 before %m,
		/// and %2 and %1 before the bare %. The bare % goes last because it would otherwise consume
		/// the start of every other code. Without an effect, the codes are replaced by empty text.
		/// </summary>
		private string GetText(StatusEffect effect, Combatant combatant, string text)
		{
			if (effect != null)
			{
				// %sc2 shows the count only above one: a stack of 3 gives "3", a stack of 1 gives
				// "".
				int stackCount = effect.GetStackedCount();
				return text
					.Replace("%n", effect.GetName())
					.Replace("%sn", effect.GetShortName())
					.Replace("%d", effect.GetDescription())
					.Replace("%i", effect.GetIconTextCode())
					.Replace("%sc2", stackCount > 1 ? ORK.TextDisplaySettings.numberFormatting.FormatInt(stackCount) : "")
					.Replace("%sc", ORK.TextDisplaySettings.numberFormatting.FormatInt(stackCount))
					.Replace("%m2", effect.RemainingTimeMaxHUD(2, this.noTimeText))
					.Replace("%m1", effect.RemainingTimeMaxHUD(1, this.noTimeText))
					.Replace("%m", effect.RemainingTimeMaxHUD(0, this.noTimeText))
					.Replace("%2", effect.RemainingTimeHUD(2, this.noTimeText))
					.Replace("%1", effect.RemainingTimeHUD(1, this.noTimeText))
					.Replace("%", effect.RemainingTimeHUD(0, this.noTimeText));
			}
			return text
				.Replace("%n", "")
				.Replace("%sn", "")
				.Replace("%d", "")
				.Replace("%i", "")
				.Replace("%sc2", "")
				.Replace("%sc", "")
				.Replace("%2", "")
				.Replace("%1", "")
				.Replace("%", "");
		}

		/// <summary>
		/// Bar labels always depend on remaining time, so they always subscribe. Text labels
		/// subscribe only when their text shows time.
		/// </summary>
		public void RegisterChanges(Combatant combatant, Notify notify)
		{
			if(this.type == Type.Text)
			{
				// if time/turn changes
				string lineText = this.text.text[ORK.Game.Language];
				// Subscribes when the text contains %m, %2 or %1, or a % while none of %n, %sn,
				// %d, %i or any %s code appears.
				if(lineText.Contains("%m") || lineText.Contains("%2") || lineText.Contains("%1")
					|| (lineText.Contains("%")
						&& !lineText.Contains("%n") && !lineText.Contains("%sn")
						&& !lineText.Contains("%d") && !lineText.Contains("%i")
						&& !lineText.Contains("%s")))
				{
					// Each call adds the delegate again, so repeated registration means repeated
					// notifications until each one is removed.
					combatant.UI.EffectTimeChanged += notify;
				}
			}
			else if (StatusEffectLabel.Type.Bar == this.type)
			{
				// if time/turn changes
				combatant.UI.EffectTimeChanged += notify;
			}
		}

		/// <summary>
		/// Uses the same conditions as RegisterChanges, so that the delegate added there is the one
		/// removed here.
		/// </summary>
		public void UnregisterChanges(Combatant combatant, Notify notify)
		{
			if(this.type == Type.Text)
			{
				// if time/turn changes
				string lineText = this.text.text[ORK.Game.Language];
				if(lineText.Contains("%m") || lineText.Contains("%2") || lineText.Contains("%1")
					|| (lineText.Contains("%")
						&& !lineText.Contains("%n") && !lineText.Contains("%sn")
						&& !lineText.Contains("%d") && !lineText.Contains("%i")
						&& !lineText.Contains("%s")))
				{
					// Removing a delegate that was never added leaves the event unchanged.
					combatant.UI.EffectTimeChanged -= notify;
				}
			}
			else if (StatusEffectLabel.Type.Bar == this.type)
			{
				// if time/turn changes
				combatant.UI.EffectTimeChanged -= notify;
			}
		}
	}
}
