/*
 * Event step that gives AI rulesets to each combatant the step's object setting resolves to, then
 * passes control to the next step. It adds either one selected ruleset or all rulesets of an AI
 * type. Execute is the runtime path, and GetNodeDetails builds the editor summary from the same
 * fields. Combatants that share an inventory receive the rulesets only once.
 */
using System.Collections.Generic;
using MivoDor.Events;
using MivoDor;


namespace MivoDor.Events.Steps
{
	/// <summary>
	/// Add AI ruleset to the inventory of a combatant.
	/// </summary>
	[ORKEditorHelp("Add AI Ruleset", "Adds an AI ruleset to a combatant's inventory.", "")]
	[ORKEventStep(typeof(BaseEvent))]
	[ORKNodeInfo("Combatant/AI Ruleset")]
	public class AddAIRulesetStep : BaseEventStep
	{
		/// <summary>
		/// Defaults add one of ruleset 0 by ruleset ID rather than by type, with notification and
		/// console text on.
		/// </summary>
		public AddAIRulesetStep()
			: base()
		{
			this.usedObject = new EventObjectSetting();
			this.useType = false;
			this.useSubTypes = false;
			this.typeID = 0;
			this.aiRulesetID = 0;
			this.quantityValue = new EventFloat(1.0f);
			this.showNotification = true;
			this.showConsole = true;
		}
		
		
		[ORKEditorInfo(labelText = "Combatant Settings")]
		public EventObjectSetting usedObject;
		
		
		/// <summary>
		/// When true, Execute uses typeID and useSubTypes and ignores aiRulesetID; when false, only
		/// aiRulesetID is read.
		/// </summary>
		[ORKEditorHelp("Use AI Type", "Add all AI rulesets of a defined AI type.", "")]
		[ORKEditorInfo(separator = true, labelText = "AI Ruleset Settings")]
		public bool useType;
		[ORKEditorHelp("Use Sub-Types", "The sub-types of the defined AI type will also be used.", "")]
		[ORKEditorLayout("useType", true)]
		public bool useSubTypes;
		[ORKEditorHelp("AI Type", "Select the AI type that will be used.", "")]
		public int typeID;
		[ORKEditorHelp("AI Ruleset", "Select the AI ruleset that will be added.", "")]
		[ORKEditorInfo(ORKDataType.AIRulesets), ORKEditorLayout(elseCheckGroup = true, endCheckGroup = true)]
		public int aiRulesetID;
		
		
		[ORKEditorInfo(separator = true, labelText = "Quantity", 
			label = new string[] { "The quantity of the AI ruleset that will be added." })]
		public EventFloat quantityValue;
		
		[ORKEditorHelp("Show Notification", "Adding an AI ruleset will display a notification.", "")]
		[ORKEditorInfo(separator = true)]
		public bool showNotification;
		[ORKEditorHelp("Show Console", "Adding an AI ruleset will display a console text.", "")]
		public bool showConsole;
		
		
		public override void Execute(BaseEvent baseEvent)
		{
			// Null entries are skipped, and inventories records each inventory already handled so
			// two combatants sharing one inventory do not get the rulesets twice.
			List<Combatant> combatants = this.usedObject.GetCombatant(baseEvent);
			List<Inventory> inventories = new List<Inventory>();
			for (int n = 0; n < combatants.Count; n++)
			{
				if (combatants[n] != null && !inventories.Contains(combatants[n].Inventory))
				{
					if (this.useType)
					{
						// The int cast truncates the float quantity, so 2.7 adds 2; the value is
						// read again for each distinct inventory.
						combatants[n].Inventory.AIRulesets.AddAIType(typeID, useSubTypes, 
							(int)this.quantityValue.GetValue(baseEvent), this.showNotification, this.showConsole);
					}
					else
					{
						combatants[n].Inventory.AddAccess(
							new AIRulesetShortcut(this.aiRulesetID, (int)this.quantityValue.GetValue(baseEvent)), 
							this.showNotification, this.showConsole, true);
					}
					
					
					inventories.Add(combatants[n].Inventory);
				}
			}
			
			// Reached even when no combatant was found, so the event always moves on.
			baseEvent.StepFinished(this.next);
		}
		
		/// <summary>
		/// Produces text such as "&lt;object text&gt;: &lt;type or ruleset name&gt;, &lt;quantity
		/// text&gt;".
		/// </summary>
		public override string GetNodeDetails()
		{
			return usedObject.GetInfoText() + ": " + (this.useType ? ORK.AITypes.GetName(this.typeID) 
				: ORK.AIRulesets.GetName(this.aiRulesetID)) + ", " + this.quantityValue.GetInfoText();
		}
	}
}
