/*
 * Counts the game objects stored under a key, in the event's 'Found Objects' or in 'Global
 * Objects', and tests the count with a value check. A passing check continues with next, and a
 * failing one continues with nextFail.
 */
using System;
using UnityEngine;

namespace MivoDor.Events.Steps
{
    [ORKEditorHelp("Found Objects Count", "Checks how many game objects are stored in a 'Found Objects' or 'Global Objects' list." +
                                          "\nIf the check is valid, 'Success' will be executed, otherwise 'Failed'.", "")]
    [ORKEventStep(typeof(Events.BaseEvent))]
    [ORKNodeInfo("Game Object/Game Object", "Check/Game Object")]
    public class FoundObjectsCountStep : BaseEventCheckStep
    {
        [ORKEditorInfo(labelText = "Object Key")]
        public EventString objectKey = new EventString();
        [ORKEditorHelp("Check Global Objects", "Check a 'Global Objects' list instead of a 'Found Objects' list.\n" +
                                               "Global objects are available in all events, while found objects are only available in this event.", "")]
        public bool globalObjects = false;
        public EventValueCheck check = new EventValueCheck();

        /// <summary>
        /// After the base loader runs, check updates its value fields from data using the keys
        /// 'check', 'checkValue' and 'checkValue2'.
        /// </summary>
        public override void SetData(DataObject data)
        {
            base.SetData(data);
            this.check.UpgradeEventFloat(data, "check", "checkValue", "checkValue2");
        }

        public override void Execute(Events.BaseEvent baseEvent)
        {
            // The key is evaluated for the event first, and only the chosen list is counted,
            // either the game-wide global list or this event's found list.
            if (this.check.Check(this.globalObjects
                ? ORK.Game.GlobalObjectsCount(this.objectKey.GetValue(baseEvent))
                : baseEvent.FoundObjectsCount(this.objectKey.GetValue(baseEvent)), baseEvent))
            {
                baseEvent.StepFinished(this.next);
            }
            else
            {
                baseEvent.StepFinished(this.nextFail);
            }
        }
        /// <summary>
        /// For example, a key text 'enemies' with global objects enabled gives 'enemies (Global
        /// Objects): ' followed by the check text.
        /// </summary>
        public override string GetNodeDetails()
        {
            return this.objectKey.GetInfoText()
                + (this.globalObjects ? " (Global Objects): " : " (Found Objects): ")
                + this.check.GetInfoText();
        }
    }
}
