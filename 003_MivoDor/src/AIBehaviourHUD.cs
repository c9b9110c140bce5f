/*
 * Builds the text labels a HUD uses to show a combatant's AI behaviour slots. It also wires a
 * caller's callback to the combatant's AI change event. CreateLabels returns a fresh label list.
 * It either walks every slot and stacks the visible ones by a fixed offset, or renders one
 * configured slot inside the given bounds. CreatePart decides whether a slot is shown and fills
 * the language-specific text template by replacing placeholder codes. It then wraps the result in
 * MultiContent labels, grouping them under one tooltip label when tooltips are enabled.
 * RegisterChanges and UnregisterChanges must be given the same delegate so the subscription can be
 * removed again.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

using MivoDor.UI;
using MivoDor.AI;

namespace MivoDor
{
    /// <summary>
    /// An AI behaviour based HUD.
    /// </summary>
    public class AIBehaviourHUD : BaseData
    {
        /// <summary>
        /// Enable tooltip.
        /// </summary>
        [ORKEditorHelp("Enable Tooltip", "A tooltip HUD can be displayed when the cursor is over an AI behaviour.", "")]
        public bool enableTooltip = false;
        /// <summary>
        /// List all AI behaviour slots.
        /// </summary>
        [ORKEditorHelp("List Slots", "All AI behaviour slots of the combatant will be displayed.\n" +
                "If disabled, only the defined slot will be displayed.", "")]
        [ORKEditorInfo(separator = true)]
        public bool list = true;
        /// <summary>
        /// Offset between every listening AI behaviour slot.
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
        /// Width/Height of every listening AI behaviour slot, if manual resize is enabled.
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
            "%n = AI behaviour name, %sn = AI behaviour short name, %d = AI behaviour description, %i = AI behaviour icon",
            "%tn = AI type name, %tsn = AI type short name, %td = AI type description, %ti = AI type icon",
            "% = slot index"})]
        public StatusTextHUD text = new StatusTextHUD();

        /// <summary>
        /// Initializes a new instance of the <see cref="MivoDor.AIBehaviourHUD"/> class.
        /// </summary>
        public AIBehaviourHUD()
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
            // Subscribes the caller's callback to the AI's SimpleChanged event, so it runs each
            // time that event fires; the subscription lasts until UnregisterChanges is called with
            // the same delegate instance.
            combatant.AI.SimpleChanged += notify;
        }

        /// <summary>
        /// Unregisters the changes.
        /// </summary>
        /// <param name="combatant">Combatant.</param>
        /// <param name="notify">Notify.</param>
        public void UnregisterChanges(Combatant combatant, Notify notify)
        {
            // Removing a delegate that is not the one registered leaves the original subscription
            // in place, so callers must keep and pass back the instance they registered.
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
            // A new list is created on every call, so when nothing is shown (no slots, or an index
            // out of range) the caller still gets an empty list rather than null.
            label = new List<BaseLabel>();
            if(this.list)
            {
                // Counts only slots that actually produced labels, so skipped slots leave no gap;
                // e.g. with off (0,30), slot 0 hidden and slots 1 and 2 shown, slot 1 lands at
                // (0,0) and slot 2 at (0,30).
                int dist = 0;
                for(int i = 0; i < combatant.AI.AIBehaviourSlot.Length; i++)
                {
                    // In list mode the position comes only from off times dist, so bounds
                    // contributes just its width and height, and only when setSize is off.
                    if(this.CreatePart(box, ref label, i, combatant.AI.AIBehaviourSlot[i],
                        new Rect(this.off.x * dist, this.off.y * dist,
                            this.setSize ? this.size.x : bounds.width, this.setSize ? this.size.y : bounds.height),
                        combatant))
                    {
                        // Advanced only when CreatePart returns true, i.e. a label was added for
                        // this slot.
                        dist++;
                    }
                }
            }
            else if(this.slotIndex >= 0 && this.slotIndex < combatant.AI.AIBehaviourSlot.Length)
            {
                // Single-slot mode passes bounds through unchanged, so off and setSize have no
                // effect here.
                this.CreatePart(box, ref label, this.slotIndex, combatant.AI.AIBehaviourSlot[this.slotIndex], bounds, combatant);
            }
        }

        /// <summary>
        /// Creates a part.
        /// </summary>
        /// <param name="box">First GUI box.</param>
        /// <param name="label">label list.</param>
        /// <param name="index">Index.</param>
        /// <param name="slot">Available AI behaviour slot.</param>
        /// <param name="bounds">Bounds.</param>
        /// <param name="combatant">Combatant.</param>
        private bool CreatePart(GUIBox box, ref List<BaseLabel> label, int index, AIBehaviourSlot slot, Rect bounds, Combatant combatant)
        {
            // Null slots are always skipped; empty slots are skipped only when hideEmptySlots is
            // on. In either skipped case false is returned and no position is used up.
            if(slot != null && (!this.hideEmptySlots || slot.Equipped))
            {
                // The tooltip content is null when tooltips are off or the slot is empty; in the
                // empty case a TooltipLabel is still built, holding null.
                IContentSimple tooltip = this.enableTooltip && slot.Equipped ? slot.AIBehaviour : null;
                string labelText = "";
                if(slot.Equipped)
                {
                    // Type-level content of the equipped behaviour feeds the %t codes.
                    IContentSimple obj = slot.AIBehaviour.GetTypeContent();
                    // The bare "%" replacement must stay last because every other code starts with
                    // "%". If it ran first, "%n" would turn into the index followed by "n".
                    // Example: template "% %n", index 0, slotIndexDisplay 1, name "Guard" gives
                    // the number 1 (as formatted by the number settings), a space, then "Guard".
                    labelText = TextHelper.ReplaceSpecials(
                        this.text.text[ORK.Game.Language]
                        .Replace("%tn", obj.GetName()).Replace("%tsn", obj.GetShortName()).Replace("%td", obj.GetDescription()).Replace("%ti", obj.GetIconTextCode())
                        .Replace("%n", slot.AIBehaviour.GetName()).Replace("%sn", slot.AIBehaviour.GetShortName()).Replace("%d", slot.AIBehaviour.GetDescription())
                        .Replace("%i", slot.AIBehaviour.GetIconTextCode())
                        .Replace("%", ORK.TextDisplaySettings.numberFormatting.FormatInt(index + this.slotIndexDisplay)),
                        this.text.useObjectVariables ? combatant.Variables : ORK.Game.Variables);
                }
                else
                {
                    // For an empty slot, type codes, description and icon become empty strings,
                    // while both %n and %sn show the emptySlot text for the current game language.
                    labelText = TextHelper.ReplaceSpecials(
                        this.text.text[ORK.Game.Language]
                        .Replace("%tn", "").Replace("%tsn", "").Replace("%td", "").Replace("%ti", "")
                        .Replace("%n", this.emptySlot[ORK.Game.Language]).Replace("%sn", this.emptySlot[ORK.Game.Language]).Replace("%d", "")
                        .Replace("%i", "")
                        .Replace("%", ORK.TextDisplaySettings.numberFormatting.FormatInt(index + this.slotIndexDisplay)),
                        this.text.useObjectVariables ? combatant.Variables : ORK.Game.Variables);
                }
                // Turns the finished text into positioned labels within bounds, using the text
                // settings and the box's icon size, with automatic height adjustment.
                MultiContent content = new MultiContent(labelText,
                        null, null, bounds, this.text.lineSpacing,
                        this.text.alignment, this.text.vAlignment,
                        BoxHeightAdjustment.Auto, false, this.text.textFormat, box.IconSize);
                // With tooltips on, all labels for this slot are added as one TooltipLabel entry.
                // Otherwise each label is added to the list separately.
                if(this.enableTooltip)
                {
                    label.Add(new TooltipLabel(tooltip, content.label));
                }
                else
                {
                    label.AddRange(content.label);
                }
                // True tells CreateLabels to move the next listed slot one offset further.
                return true;
            }
            return false;
        }
    }
}
