/*
 * Two event steps add AI behaviours to, or remove them from, the inventories of the combatants
 * that the step's object setting resolves for the running event. Each Execute walks that combatant
 * list and skips null entries and any inventory it has already handled. It then acts either on one
 * behaviour by ID, through an AIBehaviourShortcut handed to the inventory, or on a whole AI type
 * (optionally with its sub-types), through the inventory's AIBehaviours collection. Once the loop
 * ends, both steps hand control to the next step, and GetNodeDetails builds the node label from
 * the same fields.
 */
using System.Collections.Generic;

using MivoDor.Behaviours;

namespace MivoDor.Events.Steps
{
	[ORKNodeInfo("Combatant/AI Behaviour")]
	[ORKEditorHelp("Add AI Behaviour", "Adds an AI behaviour to a combatant's inventory.", "")]
	[ORKEventStep(typeof(BaseEvent))]
	public class AddAIBehaviourStep : BaseEventStep
	{
		[ORKEditorInfo(labelText = "Combatant Settings")]
		public EventObjectSetting usedObject;

		[ORKEditorHelp("Use AI Type", "Add all AI behaviours of a defined AI type.", "")]
		[ORKEditorInfo(separator = true, labelText = "AI Behaviour Settings")]
		public bool useType;
		[ORKEditorHelp("Use Sub-Types", "The sub-types of the defined AI type will also be used.", "")]
		[ORKEditorLayout("useType", true)]
		public bool useSubTypes;
		[ORKEditorHelp("AI Type", "Select the AI type that will be used.", "")]
		public int typeID;
		[ORKEditorHelp("AI Behaviour", "Select the AI behaviour that will be added.", "")]
		[ORKEditorInfo(dataType = ORKDataType.AIBehaviours)]
		[ORKEditorLayout(elseCheckGroup = true, endCheckGroup = true)]
		public int aiBehaviourID;

		[ORKEditorInfo(separator = true, labelText = "Quantity", label = new string[]
		{
			"The quantity of the AI behaviour that will be added."
		})]
		public EventFloat quantityValue;
		
		[ORKEditorHelp("Show Notification", "Adding an AI behaviour will display a notification.", "")]
		[ORKEditorInfo(separator = true)]
		public bool showNotification;
		[ORKEditorHelp("Show Console", "Adding an AI behaviour will display a console text.", "")]
		public bool showConsole;


		/// <summary>
		/// Defaults select single-behaviour mode with a quantity of 1 and turn on both notification
		/// and console output.
		/// </summary>
		public AddAIBehaviourStep()
		{
			this.usedObject = new EventObjectSetting();
			
			this.useType = false;
			this.useSubTypes = false;
			this.typeID = 0;
			this.aiBehaviourID = 0;
			this.quantityValue = new EventFloat(1.0f);
			this.showNotification = true;
			this.showConsole = true;
		}

		public override void Execute(BaseEvent baseEvent)
		{
			List<Combatant> combatants = this.usedObject.GetCombatant(baseEvent);
			// Records each inventory already handled. If two combatants share one inventory, or
			// the same combatant appears twice, the behaviour is added only once; without this
			// check the quantity would be added again for each entry.
			List<Inventory> combatantInventories = new List<Inventory>();
			for (int i = 0; i < combatants.Count; i++)
			{
				if (combatants[i] != null && !combatantInventories.Contains(combatants[i].Inventory))
				{
					if (this.useType)
					{
						// The float quantity is read again for each inventory and cast to int,
						// which truncates toward zero: 2.7 becomes 2 and 0.9 becomes 0.
						combatants[i].Inventory.AIBehaviours.AddAIType(this.typeID, this.useSubTypes, (int)this.quantityValue.GetValue(baseEvent), this.showNotification, this.showConsole);
					}
					else
					{
						// The single-behaviour path wraps the ID and the truncated quantity in a
						// shortcut and adds it through the inventory, not through the AIBehaviours
						// collection used by the type path.
						combatants[i].Inventory.AddAccess(new AIBehaviourShortcut(this.aiBehaviourID, (int)this.quantityValue.GetValue(baseEvent)), this.showNotification, this.showConsole, true);
					}
					combatantInventories.Add(combatants[i].Inventory);
				}
			}
			// Runs after the loop even when no combatant was resolved, so the event always moves
			// on past this step.
			baseEvent.StepFinished(this.next);
		}

        public override string GetNodeDetails()
        {
			// Produces labels such as "<object info>: <AI type or behaviour name>, <quantity
			// info>". The name comes from the type list or the behaviour list, depending on
			// useType.
			return this.usedObject.GetInfoText() + ": " + (this.useType ? ORK.AITypes.GetName(this.typeID) : ORK.AIBehaviours.GetName(this.aiBehaviourID)) + ", " + this.quantityValue.GetInfoText();
		}
    }

	[ORKNodeInfo("Combatant/AI Behaviour")]
	[ORKEditorHelp("Remove AI Behaviour", "Removes an AI behaviour from a combatant's inventory.", "")]
	[ORKEventStep(typeof(BaseEvent))]
	public class RemoveAIBehaviourStep : BaseEventStep
	{
		[ORKEditorInfo(labelText = "Combatant Settings")]
		public EventObjectSetting usedObject;

		[ORKEditorHelp("Remove All", "Removes all AI rulesets from the inventory.", "")]
		[ORKEditorInfo(separator = true, labelText = "AI Behaviour Settings")]
		public bool removeAll;
		[ORKEditorHelp("Use AI Type", "Removes all AI behaviours of a defined AI type.", "")]
		[ORKEditorLayout("removeAll", false)]
		public bool useType;
		[ORKEditorHelp("Use Sub-Types", "The sub-types of the defined AI type will also be used.", "")]
		[ORKEditorLayout("useType", true)]
		public bool useSubTypes;
		[ORKEditorHelp("AI Type", "Select the AI type that will be used.", "")]
		public int typeID;
		[ORKEditorHelp("AI Behaviour", "Select the AI behaviour that will be removed.", "")]
		[ORKEditorInfo(dataType = ORKDataType.AIBehaviours)]
		[ORKEditorLayout(elseCheckGroup = true, endCheckGroup = true)]
		public int aiBehaviourID;

		[ORKEditorHelp("Remove All Quantity", "Remove all of the available AI behaviours from the inventory.", "")]
		[ORKEditorInfo(separator = true, labelText = "Quantity")]
		public bool removeAllQuantity;
		[ORKEditorInfo(label = new string[]
		{
			"The quantity of the AI behaviour that will be removed."
		})]
		[ORKEditorLayout("removeAllQuantity", false, endCheckGroup=true)]
		public EventFloat quantityValue;

		[ORKEditorHelp("Show Notification", "Removing an AI behaviour will display a notification.", "")]
		[ORKEditorInfo(separator = true)]
		public bool showNotification;
		[ORKEditorHelp("Show Console", "Removing an AI behaviour will display a console text.", "")]
		[ORKEditorLayout(endCheckGroup = true)]
		public bool showConsole;


		public RemoveAIBehaviourStep()
		{
			this.usedObject = new EventObjectSetting();
			
			this.removeAll = false;
			this.useType = false;
			this.useSubTypes = false;
			this.typeID = 0;
			this.aiBehaviourID = 0;
			this.removeAllQuantity = false;
			this.quantityValue = new EventFloat(1.0f);
			this.showNotification = true;
			this.showConsole = true;
		}

		public override void Execute(BaseEvent baseEvent)
		{
			List<Combatant> combatants = this.usedObject.GetCombatant(baseEvent);
			List<Inventory> combatantInventories = new List<Inventory>();
			for (int i = 0; i < combatants.Count; i++)
			{
				if (combatants[i] != null && !combatantInventories.Contains(combatants[i].Inventory))
				{
					// Remove All clears the whole collection and ignores the type, behaviour,
					// quantity and message settings.
					if (this.removeAll)
					{
						combatants[i].Inventory.AIBehaviours.Clear();
						// MarkDataChanged is called explicitly here because Clear is used directly
						// on the collection.
						combatants[i].Inventory.AIBehaviours.MarkDataChanged(true);
					}
					else
                    {
						if (this.useType)
						{
							// When removeAllQuantity is set, -1 is passed in place of the
							// quantity; otherwise the float value is truncated to int as in the
							// add step.
							combatants[i].Inventory.AIBehaviours.RemoveAIType(this.typeID, this.useSubTypes, (this.removeAllQuantity ? -1 : (int)this.quantityValue.GetValue(baseEvent)), this.showNotification, this.showConsole);
						}
						else
						{
							int removeQuantity = (this.removeAllQuantity ? -1 : (int)this.quantityValue.GetValue(baseEvent));
							// The same count is used both inside the shortcut and as the separate
							// removal quantity argument, so the two always agree.
							combatants[i].Inventory.RemoveAccess(new AIBehaviourShortcut(this.aiBehaviourID, removeQuantity), removeQuantity, this.showNotification, this.showConsole);
						}
					}
					combatantInventories.Add(combatants[i].Inventory);
				}
			}
			baseEvent.StepFinished(this.next);
		}

		public override string GetNodeDetails()
		{
			// Produces "<object info>: All" when removeAll is set, otherwise "<object info>:
			// <name>, all" or "<object info>: <name>, <quantity info>".
			return this.usedObject.GetInfoText() + ": " + (this.removeAll ? "All" : ((this.useType ? ORK.AITypes.GetName(this.typeID) : ORK.AIBehaviours.GetName(this.aiBehaviourID)) + (this.removeAllQuantity ? ", all" : ", " + this.quantityValue.GetInfoText())));
		}
	}
}
