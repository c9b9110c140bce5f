/*
 * Tests one status value bonus of the equipment found in selected data against a value check, then
 * branches to next on success or to nextFail otherwise. Check first gathers equipment from every
 * selected data handler. Without storing, it stops at the first piece that decides the result.
 * With storeMatching on, it walks the whole list so that all matching pieces can be written into
 * storeSelectedData. The needed setting decides whether one passing piece is enough or every piece
 * must pass.
 */
using System.Collections.Generic;
using MivoDor;
using MivoDor.Events;

namespace MivoDor.Events.Steps
{
    /// <summary>
    /// Checks the status value bonus of equipment in selected data.
    /// </summary>
    [ORKEditorHelp("Check Equip Status Value", 
                   "Checks a status value bonus of equipment currently stored in selected data.\n" +
                   "If the check is valid, 'Success' will be executed, otherwise 'Failed'.", "")]
    [ORKEventStep(typeof(BaseEvent)), ORKNodeInfo("Event/Selected Data", "Combatant/Equipment")]
    public class CheckEquipStatusValueStep : BaseEventCheckStep
    {
        /// <summary>
        /// Defaults require one match, check status value 0, and replace the stored data with the
        /// matches when storing is turned on.
        /// </summary>
        public CheckEquipStatusValueStep()
        {
            this.selectedData = new EventSelectedData();
            
            this.needed = Needed.One;
            this.statusValueID = 0;
            this.check = new EventValueCheck();
            
            this.storeMatching = false;
            this.storeSelectedData = new EventSelectedData();
            this.changeType = ListChangeType.Set;
        }
        
        public EventSelectedData selectedData;
        
        [ORKEditorHelp("Needed", "Either all or only one equipment's check must be valid.", ""),
         ORKEditorInfo(isEnumToolbar = true, toolbarWidth = 75f)]
        public Needed needed;
        
        [ORKEditorHelp("Status Value", 
                       "Select the 'Normal' type status value that will be checked.", 
                       "")]
        public int statusValueID;
        /// <summary>
        /// Compares each piece's bonus for statusValueID and is evaluated separately for every
        /// piece.
        /// </summary>
        public EventValueCheck check;
        
        [ORKEditorHelp("Store Matching", "Store the matching equipment into different selected data.", ""),
         ORKEditorInfo(separator = true)]
        public bool storeMatching;
        
        [ORKEditorInfo("Store Selected Data", "The selected data the content will be stored into.", "", 
                       endFoldout = true), 
         ORKEditorLayout("storeMatching", true)]
        public EventSelectedData storeSelectedData;
        
        [ORKEditorHelp("Change Type", 
                       "Select how the selected data will be changed:\n" +
                       "- Add: The game objects will be added to the selected data.\n" +
                       "- Remove: The game objects will be removed from the selected data.\n" +
                       "- Clear: The selected data will be cleared.\n" +
                       "- Set: The game objects will be set as selected data, removing previous data.", 
                       ""),
         ORKEditorInfo(separator = true),
         ORKEditorLayout(endCheckGroup = true)]
        public ListChangeType changeType;
        
        public override void SetData(DataObject data)
        {
            base.SetData(data);

            // Loads a stored 'selectedKey' file into the key of the EventSelectedData the
            // constructor created.
            if (data.Contains<DataObject>("selectedKey"))
            {
                this.selectedData.key.SetData(data.GetFile("selectedKey"));
            }
        }
        
        public override void Execute(BaseEvent baseEvent)
        {
            // Success finishes on next and returns at once, so nextFail is reached only when Check
            // returns false.
            if (this.Check(baseEvent))
            {
                baseEvent.StepFinished(next);
                return;
            }
            
            baseEvent.StepFinished(nextFail);
        }
        
        private bool Check(BaseEvent baseEvent)
        {
            // Equipment from all non-null handlers is collected here before any check runs.
            List<EquipShortcut> equList = new List<EquipShortcut>();
            List<SelectedDataHandler> selList = this.selectedData.Get(baseEvent);
            for (int i = 0; i < selList.Count; i++)
            {
                if (selList[i] != null)
                {
                    SelectedDataHelper.GetEquipment(selList[i].Get(this.selectedData.key.GetValue(baseEvent)), ref equList);
                }
            }
            
            // With storing on, the loop cannot stop early, because every matching piece has to be
            // collected.
            if (this.storeMatching)
            {
                // has records a pass under Needed.One and hasnt records a failure under
                // Needed.All. Each flag is set only in its own mode.
                bool has = false;
                bool hasnt = false;
                List<EquipShortcut> matching = new List<EquipShortcut>();
                for (int i = 0; i < equList.Count; i++)
                {
                    // Null entries are skipped and count as neither a pass nor a failure.
                    if (equList[i] != null)
                    {
                        if (this.check.Check(equList[i].StatusValue[this.statusValueID], baseEvent))
                        {
                            matching.Add(equList[i]);
                            
                            if (Needed.One == this.needed)
                            {
                                has = true;
                            }
                        }
                        else if (this.needed == Needed.All)
                        {
                            hasnt = true;
                        }
                    }
                }
                // Selected data is changed when something matched. With no matches, Set and Clear
                // still replace or clear the stored data.
                if (matching.Count > 0 || 
                    ListChangeType.Set == this.changeType || 
                    ListChangeType.Clear == this.changeType)
                {
                    this.storeSelectedData.Change(baseEvent, matching, this.changeType);
                }

                // For example, take three pieces where one fails. Needed.All returns false because
                // hasnt is set, while Needed.One returns true if either of the other two passed.
                // With no equipment at all, All returns true and One returns false.
                return needed == Needed.All ? !hasnt : has;
            }
            
            // Without storing, the first passing piece settles Needed.One and the first failing
            // piece settles Needed.All.
            for (int i = 0; i < equList.Count; i++)
            {
                if (equList[i] != null)
                {
                    if (check.Check(equList[i].StatusValue[this.statusValueID], baseEvent))
                    {
                        if (Needed.One == needed)
                        {
                            return true;
                        }
                    }
                    else if (needed == Needed.All)
                    {
                        return false;
                    }
                }
            }
            
            // Reached only when no piece decided the result early. Needed.All saw no failure and
            // succeeds, while Needed.One saw no pass and fails. An empty list follows the same
            // rule.
            return needed == Needed.All;
        }
        
        public override string GetNodeDetails()
        {
            // The label is selected data, a colon, the status value name and the check's text.
            return
                selectedData.GetInfoText() + ": " +
                ORK.StatusValues.GetName(this.statusValueID) + " " +
                check.GetInfoText();
        }
    }
}
