/*
 * Event step that resets or changes the use count of abilities, taken either from selected data or
 * from every ability of the target combatants. With selected data, Execute collects the abilities
 * from all handlers and changes each one itself. Otherwise it asks each combatant's ability
 * collection to reset or change all counts at once. The reset flag decides between resetting by
 * resetType and applying changeValue with floatOperator. SetData also upgrades stored data that
 * still holds an old separate selected key.
 */
using UnityEngine;
using System.Collections.Generic;
using MivoDor.Events;
using MivoDor;

namespace MivoDor.Events.Steps
{
    /// <summary>
    /// Event Step Changing the use count of an ability.
    /// </summary>
    [ORKEditorHelp("Change Ability Use Count", "Changes or resets the use count of abilities of a combatant.", "")]
    [ORKEventStep(typeof(BaseEvent))]
    [ORKNodeInfo("Combatant/Ability")]
    public class ChangeAbilityUseCountStep : BaseEventStep
    {
        /// <summary>
        /// Switches Execute between the selected-data path and the whole-combatant path;
        /// selectedData is only read when this is on.
        /// </summary>
        [ORKEditorHelp("Use Selected Data", "Use abilities stored in selected data.\n" +
            "If disabled, changes/resets all abilities of the defined combatant.", "")]
        public bool useSelectedData = false;
        [ORKEditorLayout("useSelectedData", true, endCheckGroup = true, autoInit = true)]
        public EventSelectedData selectedData;

        // reset
        [ORKEditorInfo(separator = true)]
        [ORKEditorHelp("Reset", "Reset abilities to their maximum use count.", "")]
        public bool reset = false;
        /// <summary>
        /// Passed to every reset call to pick which abilities are reset by their auto-reset
        /// setting; All resets every one.
        /// </summary>
        [ORKEditorLayout("reset", true)]
        [ORKEditorHelp("Reset Type", "Select which abilities will be reset (based " +
            "on the 'Auto Reset' setting of the abiltiy):\n" +
            "- All: Resets all abilities.\n"+
            "- Battle Start: Resets abilities that are reset on battle start.\n" +
            "- Battle End: Resets abilities that are reset on battle end.\n" +
            "- Turn Start: Resets abilities that are reset on turn start.\n" +
            "- Turn End: Resets abilities that are reset on turn end.", "")]
        public UseCountResetType resetType = UseCountResetType.All;

        // change value
        [ORKEditorInfo(separator = true, labelText = "Change Value")]
        [ORKEditorLayout(elseCheckGroup = true)]
        public EventInteger changeValue = new EventInteger();

        /// <summary>
        /// Operator that combines each current use count with changeValue; the default Set replaces
        /// the count with the value.
        /// </summary>
        [ORKEditorLayout(endCheckGroup = true)]
        [ORKEditorHelp("Operator", "Defines how the variable will be changed:\n" +
            "- Add: Adds the value to the current value of the variable.\n" +
            "- Sub: Subtracts the value from the current value of the variable.\n" +
            "- Multiply: Multiplies the current value of the variable with the value.\n" +
            "- Divide: Divides the current value of the variable by the value.\n" +
            "- Modulo: Uses the modulo operator, current value of the variable % the value.\n" +
            "- Power Of: The current variable value to the power of the value.\n" +
            "- Log: The current variable value is used in a logarithmic calculation with the value as base.\n" +
            "- Set: Sets the current variable value to the value.", "")]
        public FormulaOperator floatOperator = FormulaOperator.Set;

        // combatant
        [ORKEditorInfo(separator = true, labelText = "Combatant")]
        public EventObjectSetting onObject = new EventObjectSetting();

        /// <summary>
        /// base.SetData runs first, so useSelectedData is already loaded before the legacy check
        /// reads it.
        /// </summary>
        public override void SetData(DataObject data)
        {
            base.SetData(data);
            // backwards compatibility
            if (useSelectedData && data.Contains<DataObject>("selectedKey"))
            {
                // Legacy data keeps the key as a separate selectedKey file, so a fresh
                // EventSelectedData is created and only its key is filled from that file.
                this.selectedData = new EventSelectedData();
                this.selectedData.key.SetData(data.GetFile("selectedKey"));
            }
        }

        public override void Execute(BaseEvent baseEvent)
        {
            if (this.useSelectedData)
            {
                List<AbilityShortcut> abilities = new List<AbilityShortcut>();
                List<SelectedDataHandler> selected = this.selectedData.Get(baseEvent);
                for (int i = 0; i < selected.Count; i++)
                {
                    if (selected[i] != null)
                    {
                        SelectedDataHelper.GetAbilities(selected[i].Get(
                            this.selectedData.key.GetValue(baseEvent)), ref abilities);
                    }
                }
                // When no abilities were found, nothing is changed and the step simply continues.
                if (abilities != null && abilities.Count > 0)
                {
                    // get first combatant for reset
                    Combatant combatant = (this.reset
                        ? this.onObject.GetFirstCombatant(baseEvent) : null);

                    // change value
                    int changeVal = (this.reset ? 0 : this.changeValue.GetValue(baseEvent));
                    // changeVal is evaluated once before the loop, so every ability receives the
                    // same value. It is 0 and unused when resetting, and combatant is null when
                    // not resetting.
                    for (int i = 0; i < abilities.Count; i++)
                    {
                        if (abilities[i] != null)
                        {
                            if (this.reset)
                            {
                                // The first combatant from onObject is handed to each reset; it is
                                // fetched only when reset is on.
                                abilities[i].ResetUseCount(combatant, this.resetType);
                            }
                            else
                            {
                                abilities[i].ChangeUseCount(changeVal, this.floatOperator);
                            }
                        }
                    }
                }
            }
            else
            {
                // Every combatant found is affected here, unlike the selected-data reset, which
                // takes only the first combatant.
                List<Combatant> combatants = this.onObject.GetCombatant(baseEvent);

                // change value
                int changeVal = (this.reset ? 0 : this.changeValue.GetValue(baseEvent));
                for (int i = 0; i < combatants.Count; i++)
                {
                    if (combatants[i] != null)
                    {
                        if (this.reset)
                        {
                            // Resets all abilities of this combatant in one call, filtered by
                            // resetType.
                            combatants[i].Abilities.ResetUseCounts(this.resetType);
                        }
                        else
                        {
                            combatants[i].Abilities.ChangeUseCounts(changeVal,
                                this.floatOperator);
                        }
                    }
                }
            }
            baseEvent.StepFinished(this.next);
        }

        /// <summary>
        /// Builds text such as '&lt;source info&gt;: Reset All' or '&lt;source info&gt;: Add
        /// &lt;value info&gt;', with the source taken from selected data or from the combatant
        /// setting.
        /// </summary>
        public override string GetNodeDetails()
        {
            return (this.useSelectedData ? this.selectedData.GetInfoText()
                : this.onObject.GetInfoText()) + ": " + (this.reset ? ("Reset "
                    + this.resetType.ToString()) :
                        (this.floatOperator.ToString() + " " +
                            this.changeValue.GetInfoText()));
        }
    }
}
