/*
 * Event step that raises the level of abilities gathered from selected data for one combatant.
 * Execute collects abilities from every selected-data handler under the step's key into one list
 * and takes the first combatant from usedObject. It then either spends that combatant's experience
 * on each ability, or hands each ability the points still missing to its maximum. The event always
 * continues on the single next output, whether or not anything changed.
 */
using System.Collections.Generic;
using UnityEngine;
using MivoDor;
using MivoDor.Events;
using MivoDor.Events.Steps;

namespace MivoDor.Events.Steps
{
    /// <summary>
    /// Event Step to level up abilities.
    /// </summary>
    [ORKEditorHelp("Ability Level Up", "Increases the level of abilities currently " +
                                       "stored in selected data by one.", "")]
    [ORKEventStep(typeof(BaseEvent))]
    [ORKNodeInfo("Event/Selected Data", "Combatant/Ability")]
    public class AbilityLevelUpStep : BaseEventStep
    {
        /// <summary>
        /// Source of the abilities; each handler it returns is read with the key value resolved
        /// when the step executes.
        /// </summary>
        public EventSelectedData selectedData = new EventSelectedData();

        /// <summary>
        /// Chooses between SpendExperience and CheckLevelUp in Execute; both paths use the same
        /// combatant from usedObject.
        /// </summary>
        [ORKEditorHelp("Use Spend", "Use 'Spend' level up, consuming a combatant's experience.\n" +
                                    "Will only level up if the ability uses 'Spend' level up and " +
                                    "the combatant has enough experience.", "")]
        [ORKEditorInfo(separator = true)]
        public bool useSpend = false;

        [ORKEditorInfo(separator = true, labelText = "Combatant")]
        public EventObjectSetting usedObject = new EventObjectSetting();

        public AbilityLevelUpStep()
        {
        }

        public override void Execute(BaseEvent baseEvent)
        {
            List<AbilityShortcut> abilities = new List<AbilityShortcut>();

            List<SelectedDataHandler> selected = this.selectedData.Get(baseEvent);
            for (int i = 0; i < selected.Count; i++)
            {
                if (selected[i] != null)
                {
                    // The same list is passed by ref on every iteration, so abilities from all
                    // handlers end up together.
                    SelectedDataHelper.GetAbilities(selected[i].Get(
                        this.selectedData.key.GetValue(baseEvent)), ref abilities);
                }
            }
            if (abilities.Count > 0)
            {
                // Only the first combatant is used; if none is found nothing is levelled, but the
                // step still finishes.
                Combatant combatant = this.usedObject.GetFirstCombatant(baseEvent);
                if (combatant != null)
                {
                    if (this.useSpend)
                    {
                        for (int i = 0; i < abilities.Count; i++)
                        {
                            if (abilities[i] != null)
                            {
                                abilities[i].SpendExperience(combatant);
                            }
                        }
                    }
                    else
                    {
                        for (int i = 0; i < abilities.Count; i++)
                        {
                            if (abilities[i] != null)
                            {
                                // Passes the gap to full points: with MaxLevelPoints 100 and
                                // LevelPoints 30 it hands over 70.
                                abilities[i].CheckLevelUp(combatant,
                                                      abilities[i].MaxLevelPoints
                                                      - abilities[i].LevelPoints);
                            }
                        }
                    }
                }
            }
            // Reached on every path, including an empty ability list or a missing combatant.
            baseEvent.StepFinished(this.next);
        }

        public override string GetNodeDetails()
        {
            return this.selectedData.GetInfoText();
        }
    }
}
