/*
 * Event step that takes AI rulesets away from each combatant the step's object setting resolves
 * to, then passes control to the next step. Three modes are checked in order: clear every ruleset,
 * remove the rulesets of an AI type, or remove one selected ruleset. The quantity is either a
 * configured value or -1 for all of it. GetNodeDetails summarizes the same choices, and combatants
 * sharing an inventory are handled once.
 */
using System.Collections.Generic;
using MivoDor.Events;
using MivoDor;


namespace MivoDor.Events.Steps
{
	/// <summary>
	/// Remove AI ruleset from the inventory of a combatant.
	/// </summary>
	[ORKEditorHelp("Remove AI Ruleset", "Removes an AI ruleset from a combatant's inventory.", "")]
	[ORKEventStep(typeof(BaseEvent))]
	[ORKNodeInfo("Combatant/AI Ruleset")]
	public class RemoveAIRulesetStep : BaseEventStep
	{
		public RemoveAIRulesetStep()
			: base()
		{
			this.usedObject = new EventObjectSetting();
			this.removeAll = false;
			this.useType = false;
			this.useSubTypes = false;
			this.typeID = 0;
			this.aiRulesetID = 0;
			this.removeAllQuantity = false;
			this.quantityValue = new EventFloat(1.0f);
			this.showNotification = true;
			this.showConsole = true;
		}
		
		
		[ORKEditorInfo(labelText = "Combatant Settings")]
		public EventObjectSetting usedObject;
		
		
		/// <summary>
		/// Takes priority over useType: when set, Execute reads none of the type, ruleset or
		/// quantity fields.
		/// </summary>
		[ORKEditorHelp("Remove All", "Removes all AI rulesets from the inventory.", "")]
		[ORKEditorInfo(separator = true, labelText = "AI Ruleset Settings")]
		public bool removeAll;
		[ORKEditorHelp("Use AI Type", "Removes all AI rulesets of a defined AI type.", "")]
		[ORKEditorLayout("removeAll", false)]
		public bool useType;
		[ORKEditorHelp("Use Sub-Types", "The sub-types of the defined AI type will also be used.", "")]
		[ORKEditorLayout("useType", true)]
		public bool useSubTypes;
		[ORKEditorHelp("AI Type", "Select the AI type that will be used.", "")]
		public int typeID;
		[ORKEditorHelp("AI Ruleset", "Select the AI ruleset that will be removed.", "")]
		[ORKEditorInfo(ORKDataType.AIRulesets), ORKEditorLayout(elseCheckGroup = true, endCheckGroup = true)]
		public int aiRulesetID;
		
		
		/// <summary>
		/// When set, -1 is passed as the quantity instead of quantityValue, in both the type branch
		/// and the single-ruleset branch.
		/// </summary>
		[ORKEditorHelp("Remove All Quantity", "Remove all of the available AI rulesets from the inventory.", "")]
		[ORKEditorInfo(separator = true, labelText = "Quantity")]
		public bool removeAllQuantity;
		[ORKEditorInfo(label = new string[] { "The quantity of the AI ruleset that will be removed." })]
		[ORKEditorLayout("removeAllQuantity", false, endCheckGroup = true)]
		public EventFloat quantityValue;
		
		[ORKEditorHelp("Show Notification", "Removing an AI ruleset will display a notification.", "")]
		[ORKEditorInfo(separator = true)]
		public bool showNotification;
		[ORKEditorHelp("Show Console", "Removing an AI ruleset will display a console text.", "")]
		[ORKEditorLayout(endCheckGroup = true)]
		public bool showConsole;
		
		
		public override void Execute(BaseEvent baseEvent)
		{
			List<Combatant> combatants = this.usedObject.GetCombatant(baseEvent);
			List<Inventory> inventories = new List<Inventory>();
			for (int n = 0; n < combatants.Count; n++)
			{
				// Null combatants are skipped, and inventories keeps each handled inventory so a
				// shared one is processed only once.
				if (combatants[n] != null && !inventories.Contains(combatants[n].Inventory))
				{
					if (this.removeAll)
					{
						// Clear takes no notification or console flags, so showNotification and
						// showConsole only matter in the other two branches.
						combatants[n].Inventory.AIRulesets.Clear();
						// make a data change:
						combatants[n].Inventory.AIRulesets.MarkDataChanged(true);
					}
					else if (this.useType)
					{
						combatants[n].Inventory.AIRulesets.RemoveAIType(typeID, useSubTypes, 
							(this.removeAllQuantity) ? -1 
							: (int)this.quantityValue.GetValue(baseEvent), 
							this.showNotification, this.showConsole);
					}
					else
					{
						// q is computed once and used both in the shortcut and as the removal
						// count; a quantityValue of 3.9 gives 3.
						int q = (this.removeAllQuantity ? -1 : (int)this.quantityValue.GetValue(baseEvent));
						
						combatants[n].Inventory.RemoveAccess(new AIRulesetShortcut(this.aiRulesetID, q), 
							q, this.showNotification, this.showConsole); 
					}
					
					
					inventories.Add(combatants[n].Inventory);
				}
			}
			
			// Called after the loop whatever was found, so the event always continues.
			baseEvent.StepFinished(this.next);
		}
		
		public override string GetNodeDetails()
		{
			// The quantity suffix belongs to the else branch of removeAll, so removeAll shows just
			// "All", while a type with removeAllQuantity shows "<type name>, all".
			return usedObject.GetInfoText() + ": " + (this.removeAll ? "All"
			                                          : (this.useType ? ORK.AITypes.GetName(this.typeID) 
															: ORK.AIRulesets.GetName(this.aiRulesetID)) 
				+ (this.removeAllQuantity ? ", all" : ", " + this.quantityValue.GetInfoText()));
		}
	}
}
