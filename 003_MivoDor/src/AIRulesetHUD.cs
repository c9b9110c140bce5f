/*
 * Produces the labels for a HUD element that displays a combatant's AI ruleset slots. It also
 * connects a caller's refresh callback to the combatant's AI change event. CreateLabels always
 * starts with an empty list and either iterates all ruleset slots, placing each shown one one
 * offset further than the last, or draws a single chosen slot in the given bounds. CreatePart
 * filters null and hidden empty slots and substitutes name, type and index codes into the
 * localized template. It then converts the text into MultiContent labels, optionally bundled into
 * a single tooltip label. Registration and unregistration must use the same delegate instance.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

using MivoDor.UI;
using MivoDor.AI;

namespace MivoDor
{
    /// <summary>
    /// An AI ruleset based HUD.
    /// </summary>
    public class AIRulesetHUD : BaseData
    {
        /// <summary>
        /// Enable tooltip.
        /// </summary>
        [ORKEditorHelp("Enable Tooltip", "A tooltip HUD can be displayed when the cursor is over an AI ruleset.", "")]
        public bool enableTooltip = false;
        /// <summary>
        /// List all AI ruleset slots.
        /// </summary>
        [ORKEditorHelp("List Slots", "All AI ruleset slots of the combatant will be displayed.\n" +
                "If disabled, only the defined slot will be displayed.", "")]
        [ORKEditorInfo(separator = true)]
        public bool list = true;
        /// <summary>
        /// Offset between every listening AI ruleset slot.
        /// </summary>
        [ORKEditorHelp("Offset", "The offset of each listed slot.", "")]
        [ORKEditorLayout("list", true)]
        public Vector2 off = new Vector2(0f, 30f);
        /// <summary>
        /// Manual resize.
        /// </summary>
        [ORKEditorHelp("Set Size", "Set the size of the individual slot manually.\n" +
                "If disabled, the size defined by the bounds is used.", "")]
        public bool setSize = false;
        /// <summary>
        /// Width/Height of every listening AI ruleset slot, if manual resize is enabled.
        /// </summary>
        [ORKEditorHelp("Size", "The width (X) and height (Y) of each slot.", "")]
        [ORKEditorLayout("setSize", true, endCheckGroup=true)]
        public Vector2 size = new Vector2(100f, 20f);
        /// <summary>
        /// The slot index, if not listing.
        /// </summary>
        [ORKEditorHelp("Slot Index", "Define the index of the slot that will be displayed.\n" +
                "If the slot isn't available, nothing will be displayed.\n" +
                "The first slot has the index 0.", "")]
        [ORKEditorLayout(elseCheckGroup=true, endCheckGroup=true), ORKEditorLimit(min=0, hardMin=false)]
        public int slotIndex = 0;
        /// <summary>
        /// Hide empty slots.
        /// </summary>
        [ORKEditorHelp("Hide Empty Slots", "Empty slots will not be displayed.", "")]
        [ORKEditorInfo(separator = true, labelText = "Empty Slot")]
        public bool hideEmptySlots = false;
        /// <summary>
        /// The empty slot text.
        /// </summary>
        [ORKEditorHelp("Empty Slot", "Define the name that is used when an empty slot is displayed (i.e. nothing is equipped on the slot).", "")]
        [ORKEditorInfo(expandWidth=true), ORKEditorArray(dataType=ORKDataType.LanguageText),
         ORKEditorLayout("hideEmptySlots", false, endCheckGroup=true)]
        public string[] emptySlot = ArrayHelper.CreateArray(ORK.Languages.Count, "Empty");
        /// <summary>
        /// The index display offset.
        /// </summary>
        [ORKEditorHelp("Slot Index Display", "Offset added to the index of the slot when displayed in the text ('%').\n" +
            "The first slot has the index 0, i.e. if you want to start your slot index numbers at 1, set this setting to 1.", ""),
            ORKEditorInfo(separator = true)]
        public int slotIndexDisplay = 0;
        /// <summary>
        /// The status GUI.
        /// </summary>
        [ORKEditorInfo(separator = true, label = new string[]{
            "%n = AI ruleset name, %sn = AI ruleset short name, %d = AI ruleset description, %i = AI ruleset icon",
            "%tn = AI type name, %tsn = AI type short name, %td = AI type description, %ti = AI type icon",
            "% = slot index"})]
        public StatusTextHUD text = new StatusTextHUD();

        /// <summary>
        /// Initializes a new instance of the <see cref="MivoDor.AIRulesetHUD"/> class.
        /// </summary>
        public AIRulesetHUD()
            : base()
        {
        }

        /// <summary>
        /// Registers the changes.
        /// </summary>
        /// <param name="combatant">Combatant.</param>
        /// <param name="notify">Notify.</param>
        public void RegisterChanges(Combatant combatant, Notify notify)
        {
            // Hooks the callback to the AI's SimpleChanged event; it keeps firing for every change
            // until removed through UnregisterChanges.
            combatant.AI.SimpleChanged += notify;
        }

        /// <summary>
        /// Unregisters the changes.
        /// </summary>
        /// <param name="combatant">Combatant.</param>
        /// <param name="notify">Notify.</param>
        public void UnregisterChanges(Combatant combatant, Notify notify)
        {
            // Only removes the subscription when given the exact delegate that was registered.
            combatant.AI.SimpleChanged -= notify;
        }

        /// <summary>
        /// Creates the labels.
        /// </summary>
        /// <param name="box">Box.</param>
        /// <param name="label">Label.</param>
        /// <param name="combatant">Combatant.</param>
        /// <param name="bounds">Bounds.</param>
        public void CreateLabels(GUIBox box, out List<BaseLabel> label, Combatant combatant, Rect bounds)
        {
            // Returning a fresh, possibly empty list means callers never receive null, even with
            // zero slots or a bad index.
            label = new List<BaseLabel>();
            if(this.list)
            {
                // Slot position counter that grows only for slots that were rendered; e.g. slots 0
                // and 2 shown, slot 1 hidden, off (0,30): slot 0 at (0,0), slot 2 at (0,30).
                int dist = 0;
                for(int i = 0; i < combatant.AI.AIRulesetSlot.Length; i++)
                {
                    // The rectangle's x/y come from off multiplied by the counter, ignoring the
                    // position of bounds. Its width/height come from size when setSize is on,
                    // otherwise from bounds.
                    if(this.CreatePart(box, ref label, i, combatant.AI.AIRulesetSlot[i],
                        new Rect(this.off.x * dist, this.off.y * dist,
                            this.setSize ? this.size.x : bounds.width, this.setSize ? this.size.y : bounds.height),
                        combatant))
                    {
                        // Incremented only after CreatePart reports that it added labels.
                        dist++;
                    }
                }
            }
            else if(this.slotIndex >= 0 && this.slotIndex < combatant.AI.AIRulesetSlot.Length)
            {
                // Without listing, the slot is drawn in bounds as given. A negative slotIndex or
                // one at or past the array length is caught by the check above and produces
                // nothing.
                this.CreatePart(box, ref label, this.slotIndex, combatant.AI.AIRulesetSlot[this.slotIndex], bounds, combatant);
            }
        }

        /// <summary>
        /// Creates a part.
        /// </summary>
        /// <param name="box">First GUI box.</param>
        /// <param name="label">label list.</param>
        /// <param name="index">Index.</param>
        /// <param name="slot">Available AI ruleset slot.</param>
        /// <param name="bounds">Bounds.</param>
        /// <param name="combatant">Combatant.</param>
        private bool CreatePart(GUIBox box, ref List<BaseLabel> label, int index, AIRulesetSlot slot, Rect bounds, Combatant combatant)
        {
            // A null slot never renders, and an empty slot renders only while hideEmptySlots is
            // off. Returning false here keeps the listing counter unchanged.
            if(slot != null && (!this.hideEmptySlots || slot.Equipped))
            {
                // Null for empty slots or disabled tooltips, yet a TooltipLabel is still created
                // with it when tooltips are on.
                IContentSimple tooltip = this.enableTooltip && slot.Equipped ? slot.AIRuleset : null;
                string labelText = "";
                if(slot.Equipped)
                {
                    // The ruleset's type content supplies the values for %tn, %tsn, %td and %ti.
                    IContentSimple obj = slot.AIRuleset.GetTypeContent();
                    // The plain "%" replacement comes last since each other code begins with "%".
                    // Example: slotIndexDisplay 1 turns index 2 into the number 3 for the "%"
                    // code.
                    labelText = TextHelper.ReplaceSpecials(
                        this.text.text[ORK.Game.Language]
                        .Replace("%tn", obj.GetName()).Replace("%tsn", obj.GetShortName()).Replace("%td", obj.GetDescription()).Replace("%ti", obj.GetIconTextCode())
                        .Replace("%n", slot.AIRuleset.GetName()).Replace("%sn", slot.AIRuleset.GetShortName()).Replace("%d", slot.AIRuleset.GetDescription())
                        .Replace("%i", slot.AIRuleset.GetIconTextCode())
                        .Replace("%", ORK.TextDisplaySettings.numberFormatting.FormatInt(index + this.slotIndexDisplay)),
                        this.text.useObjectVariables ? combatant.Variables : ORK.Game.Variables);
                }
                else
                {
                    // Empty slots blank all type codes, the description and the icon, and fill
                    // both name codes with the emptySlot entry of the current language.
                    labelText = TextHelper.ReplaceSpecials(
                        this.text.text[ORK.Game.Language]
                        .Replace("%tn", "").Replace("%tsn", "").Replace("%td", "").Replace("%ti", "")
                        .Replace("%n", this.emptySlot[ORK.Game.Language]).Replace("%sn", this.emptySlot[ORK.Game.Language]).Replace("%d", "")
                        .Replace("%i", "")
                        .Replace("%", ORK.TextDisplaySettings.numberFormatting.FormatInt(index + this.slotIndexDisplay)),
                        this.text.useObjectVariables ? combatant.Variables : ORK.Game.Variables);
                }
                // Builds the positioned labels from the text and the HUD text settings, sized
                // automatically within bounds and using the box's icon size.
                MultiContent content = new MultiContent(labelText,
                        null, null, bounds, this.text.lineSpacing,
                        this.text.alignment, this.text.vAlignment,
                        BoxHeightAdjustment.Auto, false, this.text.textFormat, box.IconSize);
                // Tooltip mode wraps this slot's labels into one TooltipLabel entry. Otherwise the
                // individual labels are appended directly.
                if(this.enableTooltip)
                {
                    label.Add(new TooltipLabel(tooltip, content.label));
                }
                else
                {
                    label.AddRange(content.label);
                }
                // Signals CreateLabels that this slot occupied a position.
                return true;
            }
            return false;
        }
    }
}
