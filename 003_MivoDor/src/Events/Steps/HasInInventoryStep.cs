/*
 * Decides whether the chosen combatants' inventories hold the wanted content, then branches to
 * next or nextFail. The content comes either from shortcuts stored in selected data, which are
 * checked in one Has call per combatant, or from the item list. An item in the list is tested only
 * if its chance check passes. Success needs at least one non-null combatant, and every checked
 * combatant must hold everything. The first miss ends the search.
 */
using System.Collections.Generic;
using System.Text;

namespace MivoDor.Events.Steps
{
    /// <summary>
    /// Checks, if the combatant inventory has items, equipment or money.
    /// </summary>
    [ORKEditorHelp("Has In Inventory", 
                   "Checks if a combatant's inventory has items, equipment or money.\n" + 
                   "If group inventory is used, the inventory of the group will be checked.\n" +
                   "The individual item's inventory check will only be made if the item's chance check is valid.\n" + 
                   "If the check is true, 'Success' will be executed, otherwise 'Failed'.", "")]
	[ORKEventStep(typeof(BaseEvent)), ORKNodeInfo("Combatant/Inventory", "Check/Inventory")]
    public class HasInInventoryStep : BaseEventCheckStep
	{
        /// <summary>
        /// Created in SetData only when useSelectedData is on, and read only in that mode.
        /// </summary>
        [ORKEditorLayout("useSelectedData", true, autoInit = true)]
        public EventSelectedData selectedData;
        
        [ORKEditorInfo(labelText = "Combatant")]
        public EventObjectSetting usedObject = new EventObjectSetting();
        
        [ORKEditorHelp("Use Selected Data", "Use items stored in selected data.", ""),
         ORKEditorInfo(separator = true, labelText = "Check Items")]
        public bool useSelectedData = false;
        
        [ORKEditorArray(false, "Add Item", "Adds an item to the list.", "", 
                        "Remove", "Removes this item from the list.", "", noRemoveCount = 1, 
                        isCopy = true, isMove = true, foldout = true, foldoutText = new string[] 
        {
            "Item", "Define the item.", ""
        }),
         ORKEditorLayout(elseCheckGroup = true, endCheckGroup = true)]
        public EventItemGain[] item = new EventItemGain[] 
        {
            new EventItemGain()
        };

        public override void SetData(DataObject data)
        {
            base.SetData(data);

            // An 'id' integer in the saved data switches the combatant source to an actor and
            // stores that ID in aID.
            if (data.Contains<int>("id"))
            {
                this.usedObject.type = EventObjectType.Actor;
                data.Get("id", ref this.usedObject.aID);
            }
            // This runs after base.SetData, so it depends on useSelectedData having already been
            // loaded to decide whether to create the selected data.
            if (this.useSelectedData && data.Contains<DataObject>("selectedKey"))
            {
                this.selectedData = new EventSelectedData();
                this.selectedData.key.SetData(data.GetFile("selectedKey"));
            }
		}
        
        public override void Execute(BaseEvent baseEvent)
        {
            // valid starts true and only a failed check clears it. found records whether any
            // combatant was checked at all.
            bool valid = true;
            bool found = false;
            List<Combatant> combList = this.usedObject.GetCombatant(baseEvent);
            if (this.useSelectedData)
            {
                List<IShortcut> shortList = new List<IShortcut>();
                List<SelectedDataHandler> selList = this.selectedData.Get(baseEvent);
                for (int i = 0; i < selList.Count; i++)
                {
                    if (selList[i] != null)
                    {
                        SelectedDataHelper.GetShortcuts(selList[i].Get(this.selectedData.key.GetValue(baseEvent)), ref shortList);
                    }
                }
                
                // If the selected data yields no shortcuts, found stays false and the step takes
                // nextFail.
                if (shortList != null && shortList.Count > 0)
                {
                    for (int i = 0; i < combList.Count; i++)
                    {
                        if (combList[i] != null)
                        {
                            found = true;
                            // All shortcuts are checked together in one call against each
                            // combatant's inventory.
                            if (!combList[i].Inventory.Has(shortList))
                            {
                                valid = false;
                                break;
                            }
                        }
                    }
                }
            }
            else
            {
                for (int i = 0; i < combList.Count; i++)
                {
                    if (combList[i] != null)
                    {
                        found = true;
                        for (int a = 0; a < this.item.Length; a++)
                        {
                            // An item whose chance check fails is skipped and cannot cause a
                            // failure, because && keeps Has from running for it.
                            if (this.item[a].CheckChance(baseEvent) && !this.item[a].Has(baseEvent, combList[i].Inventory))
                            {
                                valid = false;
                                // Setting i to the count also ends the outer loop once break
                                // leaves the inner one.
                                i = combList.Count;
                                break;
                            }
                        }
                    }
                }
            }
            
            // Both flags must be true. With no combatants, or only null ones, found stays false
            // and the step fails.
            if (found & valid)
            {
                baseEvent.StepFinished(next);
                return;
            }
            
			baseEvent.StepFinished(nextFail);
		}
        
        public override string GetNodeDetails()
        {
            if (this.useSelectedData)
            {
                return this.usedObject.GetInfoText() + ": " + this.selectedData.GetInfoText();
            }
            
            // The label is the combatant text and a colon, followed by the item texts separated by
            // commas.
            StringBuilder str = new StringBuilder(this.usedObject.GetInfoText());
            str.Append(": ");
            for (int i = 0; i < this.item.Length; i++)
            {
                if (i > 0)
                {
                    str.Append(", ");
                }
                this.item[i].GetInfoText(str);
            }
            return str.ToString();
        }
	}
}
