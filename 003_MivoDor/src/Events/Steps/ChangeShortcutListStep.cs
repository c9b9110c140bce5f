/*
 * Event step that moves the active shortcut list of the selected combatants, or of their groups,
 * one step forward, one step back, or to an index computed from an event float. SetData can
 * redirect the target to an actor from a saved "id" value. Execute applies the chosen change to
 * each non-null combatant. GetNodeDetails labels the node with the target, an optional group
 * marker, and either the index or the change mode.
 */
using System;
using System.Collections.Generic;
using MivoDor.Events;

namespace MivoDor.Events.Steps
{
   	[ORKEditorHelp("Change Shortcut List", "Changes a combatant's or group's currently active shortcut list.", "")]
    [ORKEventStep(typeof(BaseEvent))]
    [ORKNodeInfo("Combatant/Shortcut")]
    public class ChangeShortcutListStep : BaseEventStep
    {
        [ORKEditorInfo(separator = true, labelText = "List Index")]
		[ORKEditorLayout("change", ShortcutListChange.DefinedIndex, autoInit = true)]
		public EventFloat index;
		
        [ORKEditorInfo(labelText = "Combatant")]
        public EventObjectSetting usedObject = new EventObjectSetting();
		
		[ORKEditorHelp("Group Shortcuts", "Change the combatant group's active shortcut list.\nIf disabled, the combatant's individual shortcut list will be changed.", "")]
		public bool isGroupShortcut = false;

		[ORKEditorHelp("Change", "Select how the list will be changed:\n- Next: Changes to the next shortcut list (i.e. current index + 1).\n- Previous: Changes to the previous shortcut list (i.e. current index - 1).\n- Defined Index: Changes to a defined shortcut list.", "")]
        public ShortcutListChange change = ShortcutListChange.Next;

		[ORKEditorHelp("Loop", "Changing the list index will loop, i.e. going to the previous list from index 0 will go to the highest index, going to the next list from the highest index will go to index 0.", "")]
        [ORKEditorLayout(elseCheckGroup = true, endCheckGroup = true)]
		public bool loop = false;
		
		
		public ChangeShortcutListStep(){}
		//data
		public override void SetData(DataObject data)
        {
            base.SetData(data);

            if (data.Contains<int>("id"))
            {
				// A saved "id" int forces the object setting to the Actor type and copies the ID
				// into aID, replacing whatever type the base data loaded.
				this.usedObject.type = EventObjectType.Actor;
                data.Get("id", ref this.usedObject.aID);
            }
		}
     
		//execute
		public override void Execute(BaseEvent baseEvent)
        {
            List<Combatant> combatant = this.usedObject.GetCombatant(baseEvent);
            for(int i = 0; i < combatant.Count; i++)
            {
                if(combatant[i] != null)
                {
                    if(ShortcutListChange.Next == this.change)
                    {
						if(this.isGroupShortcut)
						{
							// In group mode the change is made once per selected combatant, so two
							// selected members of the same group move that group's list by two.
							combatant[i].Group.Shortcuts.ChangeList(1, this.loop);
						}
						else
						{
							combatant[i].Shortcuts.ChangeList(1, this.loop);
						}
                    }
                    else
                    if(ShortcutListChange.Previous == this.change)
                    {
						if(this.isGroupShortcut)
						{
                    		combatant[i].Group.Shortcuts.ChangeList(-1, this.loop);
						}
						else
						{
							combatant[i].Shortcuts.ChangeList(-1, this.loop);
						}
                    }
                    else
                    if(ShortcutListChange.DefinedIndex == this.change)
                    {
						if(this.isGroupShortcut)
						{
                    		// The float is evaluated for each combatant and truncated toward zero
                    		// by the int cast, so 2.9 selects list 2 and -0.7 selects 0. Loop is
                    		// not passed here, so it affects only Next and Previous.
                    		combatant[i].Group.Shortcuts.SetList((int)this.index.GetValue(baseEvent));
						}
						else
						{
							combatant[i].Shortcuts.SetList((int)this.index.GetValue(baseEvent));
						}
                    }
                }
            }

            baseEvent.StepFinished(next);
        }

        //get info
        public override string GetNodeDetails()
        {
			return this.usedObject.GetInfoText() + (this.isGroupShortcut ? " (Group)" : "")
				+ ": " + ((ShortcutListChange.DefinedIndex == this.change) ? this.index.GetInfoText() : this.change.ToString());
        }
    }
}
