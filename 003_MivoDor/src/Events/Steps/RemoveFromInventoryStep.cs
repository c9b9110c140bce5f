/*
 * Removes the configured content from the chosen combatants' inventories and then continues with
 * next. The content is either the shortcuts stored in selected data or the item list. Each
 * distinct inventory is handled only once, so combatants sharing one inventory do not lose the
 * content several times. With drop on, combatants that have a game object drop the content
 * instead. SetData can switch the combatant source to an actor ID and loads the selected data key.
 */
using System.Collections.Generic;
using System.Text;

namespace MivoDor.Events.Steps
{
    /// <summary>
    /// Removes items, equipment and money from a combatant inventory.
    /// </summary>
    [ORKEditorHelp("Remove From Inventory", 
                   "Removes items, equipment or money from a combatant's inventory.\n" +
                   "If group inventory is used, it will be removed from the inventory of the group.", 
                   "")]
	[ORKEventStep(typeof(BaseEvent)), ORKNodeInfo("Combatant/Inventory")]
    public class RemoveFromInventoryStep : BaseEventStep
	{
        /// <summary>
        /// Created in SetData only when useSelectedData is on, and read only in that mode.
        /// </summary>
        [ORKEditorLayout("useSelectedData", true, autoInit = true)]
        public EventSelectedData selectedData;
        
        [ORKEditorInfo(labelText = "Combatant")]
        public EventObjectSetting usedObject = new EventObjectSetting();
        
        /// <summary>
        /// Applies only to combatants with a game object. Combatants without one fall back to plain
        /// removal.
        /// </summary>
        [ORKEditorHelp("Drop Items", "The items will be dropped at the position of the owner.", ""),
         ORKEditorInfo(separator = true)]
        public bool drop = false;

        [ORKEditorHelp("Show Notification", "Removing the items will display a notification.", "")]
        public bool showNotification = true;

        [ORKEditorHelp("Show Console", "Removing the items will be displayed in the console.", "")]
        public bool showConsole = true;
        
        [ORKEditorHelp("Use Selected Data", "Use items stored in selected data.", ""),
         ORKEditorInfo(separator = true, labelText = "Remove Items")]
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
            // loaded.
            if (this.useSelectedData && data.Contains<DataObject>("selectedKey"))
            {
                this.selectedData = new EventSelectedData();
                this.selectedData.key.SetData(data.GetFile("selectedKey"));
            }
        }
        
        public override void Execute(BaseEvent baseEvent)
        {
            // Holds the inventories already processed, checked with Contains before each
            // combatant. For example, two combatants returning the same inventory cause only one
            // removal.
            List<Inventory> invList = new List<Inventory>();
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
                // With no shortcuts nothing is removed, but the step still continues.
                if (shortList != null && shortList.Count > 0)
                {
                    for (int i = 0; i < combList.Count; i++)
                    {
                        if (combList[i] != null && !invList.Contains(combList[i].Inventory))
                        {
                            // Dropping needs the combatant's game object. Without one, the content
                            // is removed instead.
                            if (this.drop && combList[i].GameObject != null)
                            {
                                combList[i].Inventory.Drop(shortList, this.showNotification, this.showConsole);
                            }
                            else
                            {
                                combList[i].Inventory.Remove(shortList, this.showNotification, this.showConsole);
                            }
                            // Recorded after the change so that later combatants with the same
                            // inventory are skipped.
                            invList.Add(combList[i].Inventory);
                        }
                    }
                }
            }
            else
            {
                for (int i = 0; i < combList.Count; i++)
                {
                    if (combList[i] != null && !invList.Contains(combList[i].Inventory))
                    {
                        if (this.drop && combList[i].GameObject != null)
                        {
                            // Each item entry is dropped separately, in list order, against the
                            // same inventory.
                            for (int a = 0; a < this.item.Length; a++)
                            {
                                this.item[a].Drop(baseEvent, combList[i].Inventory, true, this.showNotification, this.showConsole);
                            }
                        }
                        else
                        {
                            for (int a = 0; a < this.item.Length; a++)
                            {
                                this.item[a].Remove(baseEvent, combList[i].Inventory, true, this.showNotification, this.showConsole);
                            }
                        }
                        invList.Add(combList[i].Inventory);
                    }
                }
            }
            
            // The event continues on next whether or not anything was removed.
            baseEvent.StepFinished(next);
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
