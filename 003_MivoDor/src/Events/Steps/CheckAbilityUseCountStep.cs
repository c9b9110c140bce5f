/*
 * Event step that branches on the use counts of abilities held in selected data. Execute collects
 * abilities from every handler under the resolved key. DoCheck then tests each UseCount with the
 * configured value check and combines the results according to the needed mode. A passing result
 * continues on the normal output, and anything else goes to the failed output.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using MivoDor.Events;

namespace MivoDor.Events.Steps
{
    /// <summary>
    /// Event Step Checking the use count of abilities.
    /// </summary>
    [ORKEditorHelp("Check Ability Use Count", "Checks the use count of abilities stored in selected data.\n" +
                                              "If the check is valid, 'Success' will be executed, otherwise 'Failed'", "")]
    [ORKEventStep(typeof(BaseEvent))]
    [ORKNodeInfo("Combatant/Ability", "Check/Combatant")]
    public class CheckAbilityUseCountStep : BaseEventCheckStep
    {
        public EventSelectedData selectedData = new EventSelectedData();

        /// <summary>
        /// With One, the check passes as soon as any ability passes; All needs every ability to
        /// pass.
        /// </summary>
        [ORKEditorHelp("Needed", "Either all or only one of the abilities use count " +
                                 "check must be valid.", "")]
        [ORKEditorInfo(isEnumToolbar = true, toolbarWidth = 75f)]
        public Needed needed = Needed.One;

        [ORKEditorInfo(separator = true)]
        public EventValueCheck check = new EventValueCheck();

        /// <summary>
        /// Converts older stored check values and an older separate selectedKey file into the
        /// current settings, after the base data is loaded.
        /// </summary>
        public override void SetData(DataObject data)
        {
            base.SetData(data);
            this.check.UpgradeEventInteger(data, "check", "value", "value2");
            // backwards compatibility
            if (data.Contains<DataObject>("selectedKey"))
            {
                this.selectedData.key.SetData(data.GetFile("selectedKey"));
            }
        }

        public override void Execute(BaseEvent baseEvent)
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

            if (this.DoCheck(abilities, baseEvent))
            {
                baseEvent.StepFinished(this.next);
            }
            else
            {
                baseEvent.StepFinished(this.nextFail);
            }
        }

        private bool DoCheck(List<AbilityShortcut> list, BaseEvent baseEvent)
        {
            // An empty list fails in both modes, so All does not pass when there are no abilities.
            if (list.Count > 0)
            {
                // Example with use counts 3 and 0 and a check of greater than 0: One returns true
                // at the first ability, and All returns false at the second.
                for (int i = 0; i < list.Count; i++)
                {
                    if (this.check.Check(list[i].UseCount, baseEvent))
                    {
                        if (Needed.One == this.needed)
                        {
                            return true;
                        }
                    }
                    else if (this.needed == Needed.All)
                    {
                        return false;
                    }
                }
                // Reaching here under All means no ability failed; under One it means none passed,
                // so the result is false.
                if (this.needed == Needed.All)
                {
                    return true;
                }
            }
            return false;
        }

        public override string GetNodeDetails()
        {
            return this.selectedData.GetInfoText()
                   + ": " + this.check.GetInfoText();
        }
    }
}
