/*
 * Builds the HUD labels for a combatant's remaining grid move range, either as a bar or as
 * formatted text. The displayed value comes from the current move range or from the status
 * preview, depending on origin, and some origins hide the element entirely. A refresh callback is
 * attached with RegisterChanges and has to be detached with the same delegate through
 * UnregisterChanges.
 */
using UnityEngine;
using System.Collections.Generic;

namespace MivoDor
{
	using MivoDor;
	using MivoDor.UI;
	
	/// <summary>
	/// Displays the remaining move range as text or bar.
	/// </summary>
	public class GridMoveRangeHUD : BaseData
	{
		[ORKEditorHelp("Value Origin", "Select where the displayed value of the move range will come from:\n- Current: The current value.\n- Preview: The preview value. If no preview is available, the current value is used instead.\n- Preview Hide: The preview value. Hidden if no preview is available.\n- Preview Hide No Change: The preview value. Hidden if there is no change to the current value.\n- Preview Hide Change: The preview value. Hidden if a preview value has a change to the current value or there is no preview.", "")]
		public HUDStatusOrigin origin = HUDStatusOrigin.Current;
		/// <summary>
		/// Shown in the editor only when origin is not Current. While the blink is in the phase
		/// where the preview is not visible, the origin falls back to Current.
		/// </summary>
		[ORKEditorHelp("Use Preview Blink", "This HUD element will blink between preview and actual value based on the preview blink settings (defined in 'Menus > Menu Settings' in the status preview settings).", "")]
		[ORKEditorLayout("origin", HUDStatusOrigin.Current, elseCheckGroup=true)]
		public bool usePreviewBlink = true;
		/// <summary>
		/// Used instead of the normal text format when the previewed range is higher than the
		/// current one.
		/// </summary>
		[ORKEditorLayout("useBar", false)]
		[ORKEditorInfo("Positive Change Text Format",
		               "Define the appearance of the text for a positive change, e.g. color, shadow, font size.", "", endFoldout=true)]
		public TextFormatSetting previewPositiveFormat = TextFormatSetting.Default;
		/// <summary>
		/// Used instead of the normal text format when the previewed range is lower than the
		/// current one.
		/// </summary>
		[ORKEditorInfo("Negative Change Text Format",
		               "Define the appearance of the text for a negative change, e.g. color, shadow, font size.", "", endFoldout=true)]
		[ORKEditorLayout(endCheckGroup = true, endGroups = 2)]
		public TextFormatSetting previewNegativeFormat = TextFormatSetting.Default;

		[ORKEditorHelp("Use Bar", "The grid move range will be displayed as a bar instead of text.\nThe bar's maximum is the initial move range at the start of a turn, the displayed value the remaining move range.", "")]
		public bool useBar = false;
		[ORKEditorLayout("useBar", true, autoInit=true)]
		public ValueBar bar;
		[ORKEditorHelp("Format", "Define the format that will be used for the move range (float value).\nE.g.: 0.0 will display one decimal.", "")]
		public string format = "0";
		[ORKEditorInfo(separator=true, label=new string[] {"% = remaining move range, %m = maximum move range, %p percent value"})]
		[ORKEditorLayout(elseCheckGroup=true, autoInit=true)]
		public StatusTextHUD text;
		[ORKEditorHelp("Percent Format", "Define the format that will be used for the percent value (%p).\nE.g.: 0.0 will display one decimal.", "")]
		[ORKEditorLayout(endCheckGroup=true)]
		public string percentFormat = "0.0";
		
		public void RegisterChanges(Combatant combatant, Notify notify)
		{
			combatant.Battle.SimpleGridMoveRangeChanged += notify;
		}
		
		public void UnregisterChanges(Combatant combatant, Notify notify)
		{
			combatant.Battle.SimpleGridMoveRangeChanged -= notify;
		}
		
		public void CreateLabels(GUIBox box, out List<BaseLabel> label,
		                         Combatant combatant, Rect bounds)
		{
			// The list is created before any origin check, so a hidden element returns an empty
			// list, never null.
			label = new List<BaseLabel>();

			// Holds the CompareTo result of preview against current: positive, negative or zero.
			// It stays zero when no preview is used.
			int previewCompare = 0;
			float value = 0;
			bool previewActive = false;
			
			// With blink enabled and the blink currently off its preview phase, the configured
			// origin is replaced by Current. For example, origin Preview with usePreviewBlink true
			// and PreviewBlinkVisible false gives Current.
			HUDStatusOrigin newOrigin = (!(this.usePreviewBlink && !ORK.GUI.Tooltip.PreviewBlinkVisible))
				? this.origin : HUDStatusOrigin.Current;
				
			if(newOrigin == HUDStatusOrigin.Current)
			{
				value = combatant.Battle.GridMoveRange;
			}
			else if(HUDStatusOrigin.Preview == newOrigin)
			{
				if(combatant.Status.PreviewAvailable == true)
				{
					value = combatant.Status.Preview.gridMoveRange;
					previewCompare = combatant.Status.Preview.gridMoveRange.
						CompareTo(combatant.Battle.GridMoveRange);
					previewActive = true;
				}
				else
				{
					value = combatant.Battle.GridMoveRange;
				}
			}
			else if(HUDStatusOrigin.PreviewHide == newOrigin)
			{
				if(combatant.Status.PreviewAvailable == true)
				{
					value = combatant.Status.Preview.gridMoveRange;
					previewCompare = combatant.Status.Preview.gridMoveRange.
						CompareTo(combatant.Battle.GridMoveRange);
					previewActive = true;
				}
				else
				{
					return;
				}
			}
			else if(HUDStatusOrigin.PreviewHideNoChange == newOrigin)
			{
				if(combatant.Status.PreviewAvailable == true)
				{
					value = combatant.Status.Preview.gridMoveRange;
					if(value == combatant.Battle.GridMoveRange)
					{
						// hide if there is no change
						return;
					}
					previewCompare = combatant.Status.Preview.gridMoveRange.
						CompareTo(combatant.Battle.GridMoveRange);
					previewActive = true;
				}
				else
				{
					// hide if there is no change
					return;
				}
			}
			else if(HUDStatusOrigin.PreviewHideChange == newOrigin)
			{
				if(combatant.Status.PreviewAvailable == true)
				{
					value = combatant.Status.Preview.gridMoveRange;
					// A preview shown on this path always equals the current value, so
					// previewCompare ends up 0 and the normal text format is used.
					if(value != combatant.Battle.GridMoveRange)
					{
						// hide if there is a change
						return;
					}
					previewCompare = combatant.Status.Preview.gridMoveRange.
						CompareTo(combatant.Battle.GridMoveRange);
					previewActive = true;
				}
				else
				{
					// hide if there is no preview
					return;
				}
			}
			
			if(this.useBar == true)
			{
				// With an active preview, the current range goes into the first value slot and the
				// preview value into the others. The bar runs from 0 to GridMoveRangeMax.
				this.bar.Create(
					ref label, bounds,
					previewActive? combatant.Battle.GridMoveRange : value,
					value, value, 0, combatant.Battle.GridMoveRangeMax, previewActive);
			}
			else
			{
				float percent = ValueHelper.GetPercent(value, 0,
				                                       combatant.Battle.GridMoveRangeMax) * 100;
				// %m and %p are replaced before the bare %, which would otherwise eat their
				// leading percent sign. For example, value 2, max 6 and format "0" turn "% / %m"
				// into "2 / 6".
				string tmpText = this.text.text[ORK.Game.Language]
					.Replace("%m", combatant.Battle.GridMoveRangeMax.ToString(this.format))
					.Replace("%p", percent.ToString(this.percentFormat))
					.Replace("%", value.ToString(this.format));
				// Special codes are filled from the combatant's object variables or the global
				// game variables, depending on useObjectVariables; the text format is picked from
				// previewCompare.
				label.AddRange(new MultiContent(TextHelper.ReplaceSpecials(tmpText,
				             (this.text.useObjectVariables) ? combatant.Variables : ORK.Game.Variables),
				    null, null, bounds, this.text.lineSpacing, this.text.alignment, this.text.vAlignment,
				    BoxHeightAdjustment.Auto, false,
					(previewCompare > 0)
						? this.previewPositiveFormat
						: (previewCompare < 0)
							? this.previewNegativeFormat : this.text.textFormat,
					box.IconSize
				).label);
			}
		}
	}
}
