/*
 * Adds or removes game objects in a named 'Found Objects' or 'Global Objects' list as one event
 * step, optionally thinning the objects by chance first. Execute gets the objects from usedObject,
 * passes them through GetFilteredObjects and hands the result to foundObject.Store, which applies
 * the configured change type. The chance filter either uses one event-level chance value for every
 * object or calculates a formula per object from that object's combatant. The step always
 * continues with its next step.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using MivoDor.Formulas;

namespace MivoDor.Events.Steps
{
    [ORKEditorHelp("Change Found Objects", "Adds or removes a game object to/from a 'Found Objects' or 'Global Objects' list.", "")]
    [ORKEventStep(typeof(Events.BaseEvent))]
    [ORKNodeInfo("Game Object/Game Object")]
    public class ChangeFoundObjectsStep : BaseEventStep
    {
        public ChangeFoundObjectsStep()
        {
            this.foundObject = new FoundObjectSetting();
            this.usedObject = new EventObjectSetting();
            this.useChanceFilter = false;
            this.useFormula = false;
            this.formulaID = 0;
            this.initialValue = 0.0f;
            this.formulaUseSameTarget = true;
        }

        public FoundObjectSetting foundObject;
        [ORKEditorInfo(separator = true, labelText = "Object Settings"),
         ORKEditorLayout("foundObject.changeType", ListChangeType.Clear, elseCheckGroup = true)]
        public EventObjectSetting usedObject;

        [ORKEditorHelp("Use Chance Filter", "Filter the used game objects by chance.\n" +
                                            "The chance is checked/calculated for each game object against a random number between two values " +
                                            "(default 0 and 100, you can change this in the game settings)." +
                                            "\nThe individual game objects are used if the random number is less or equal to the defined chance.", "")]
        [ORKEditorInfo("Chance Filter", "Optionally filter used game objects by chance, e.g. using a formula when using combatants.", "")]
        public bool useChanceFilter;
        [ORKEditorHelp("Use Formula", "Use the checked game object's combatant when calculating a formula outcome.", ""),
         ORKEditorLayout("useChanceFilter", true)]
        public bool useFormula;
        [ORKEditorHelp("Chance Formula", "Select the formula that will be used.", ""),
         ORKEditorLayout("useFormula", true)]
        public int formulaID;
        [ORKEditorHelp("Initial Value", "The initial value passed to the formula.\n" +
                                        "The formula will use the initial value as it's base and start the calculation with that value.", "")]
        public float initialValue;
        [ORKEditorHelp("Combatant As Target", "The checked game object's combatant is used as both user and target of the formula.\n" +
                                              "If disabled, you can define another combatant that will be used as target of the formula calculation.", "")]
        public bool formulaUseSameTarget;

        [ORKEditorInfo(separator = true, labelText = "Target Combatant"),
         ORKEditorLayout("formulaUseSameTarget", false, endCheckGroup = true, autoInit = true)]
        public EventObjectSetting formulaTargetObject;
        [ORKEditorInfo(labelText = "Chance", separator = true, endFoldout = true),
         ORKEditorLayout(elseCheckGroup = true, endCheckGroup = true, endGroups = 3, autoInit = true)]
        public EventFloat chanceValue;

        /// <summary>
        /// Calls the base loader first, then passes data to foundObject only when data holds an int
        /// under the 'changeType' key.
        /// </summary>
        public override void SetData(DataObject data)
        {
            base.SetData(data);
            if (data.Contains<int>("changeType"))
            {
                this.foundObject.SetData(data);
            }
        }

        /// <summary>
        /// Objects are read, filtered and stored only when foundObject.IsClear returns false, so
        /// usedObject is never read for a clear.
        /// </summary>
        public override void Execute(Events.BaseEvent baseEvent)
        {
            if (!foundObject.IsClear(baseEvent))
            {
                this.foundObject.Store(this.GetFilteredObjects(this.usedObject.GetObject(baseEvent), baseEvent), baseEvent);
            }
            baseEvent.StepFinished(this.next);
        }

        /// <summary>
        /// Removes rejected objects from the passed list itself and returns that same list, not a
        /// copy; with the chance filter off it comes back unchanged.
        /// </summary>
        private List<GameObject> GetFilteredObjects(List<GameObject> list, Events.BaseEvent baseEvent)
        {
            if (this.useChanceFilter)
            {
                for (int i = 0; i < list.Count; i++)
                {
                    if (this.useFormula)
                    {
                        Combatant combatant = ComponentHelper.GetCombatant(list[i]);
                        if (combatant != null)
                        {
                            // Read for each object, so a separate target combatant is fetched
                            // again on every pass of the loop.
                            Combatant target = this.formulaUseSameTarget ? combatant : this.formulaTargetObject.GetFirstCombatant(baseEvent);
                            // The object is kept when CheckRandom accepts the formula result and
                            // removed otherwise; an object without a combatant skips this check
                            // and always stays.
                            if (!ORK.GameSettings.CheckRandom(ORK.Formulas.Get(this.formulaID).Calculate(
                                new FormulaCall(this.initialValue, combatant, target))))
                            {
                                // Decrementing i makes the loop test the element that shifted into
                                // slot i; for example, removing index 2 of five makes the old
                                // index 3 the next one checked.
                                list.RemoveAt(i--);
                            }
                        }
                    }
                    else
                    {
                        // The chance value is evaluated again for each object, so each object gets
                        // its own random check.
                        if (!ORK.GameSettings.CheckRandom(this.chanceValue.GetValue(baseEvent)))
                        {
                            list.RemoveAt(i--);
                        }
                    }
                }
            }
            return list;
        }

        /// <summary>
        /// A clear lists only the found-object text plus a trailing space, because no used object
        /// is involved.
        /// </summary>
        public override string GetNodeDetails()
        {
            return this.foundObject.GetInfoText() + " "
                + (ListChangeType.Clear == this.foundObject.changeType
                ? ""
                : this.usedObject.GetInfoText());
        }
    }
}
