/*
 * Provides event steps for a node-based event system. One step tests whether any combatant picked
 * by an object setting has research items in the chosen states. The others close shops, test
 * whether a shop is open or has stored data, and change or check a stored shop's space limit. Each
 * Execute resolves its inputs against the running BaseEvent, acts or tests, then passes control on
 * through StepFinished with next, or with nextFail when a check fails. Steps that take a scene ID
 * fetch ShopData through ORK.Game.Scene.GetShop, and GetNodeDetails supplies each node's short
 * summary text.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using MivoDor;
using MivoDor.Events;

namespace MivoDor.Events.Steps
{
	[ORKEditorHelp("Has Research", "Checks if a combatant has research " +
		"available, depending on research item states.\n" +
		"If the combatant has research, 'Success' will be executed, otherwise 'Failed'.", "")]
	[ORKEventStep(typeof(BaseEvent))]
	[ORKNodeInfo("Combatant/Research", "Check/Combatant")]
	public class HasResearchStep : BaseEventCheckStep
	{
		/// <summary>
		/// Type IDs are tested one at a time, and only when checkResearchType is on. A match on any
		/// single listed type is enough for the combatant to pass.
		/// </summary>
		[ORKEditorHelp("Research Type", "Select the research type that will be available.", "")]
		[ORKEditorArray(false, "Add Research Type", "Adds a research type " +
			"that will be checked.", "", "Remove", "Removes this research type.", "",
			noRemoveCount = 1, isHorizontal = true)]
		[ORKEditorLayout("checkResearchType", true, endCheckGroup = true,
			autoInit = true, autoSize = 1)]
		public int[] researchTypeID;

		/// <summary>
		/// The six state flags from here down are forwarded unchanged, in this order, to both
		/// Research.HasType calls in Check. Adding or reordering a flag means editing both calls.
		/// </summary>
		[ORKEditorHelp("Researchable", "Checks for research items that can be researched.", "")]
		[ORKEditorInfo(labelText = "Research Item State")]
		public bool addResearchable = true;
		[ORKEditorHelp("Research Limit", "Checks for research items that can't be " +
			"researched due to the research limit (but with valid costs and requirements).", "")]
		public bool addNotResearchableLimit = false;
		[ORKEditorHelp("Costs Fail", "Checks for research items that can't be " +
			"researched due to costs (but with valid requirements).", "")]
		public bool addNotResearchableCosts = false;
		[ORKEditorHelp("Requirements Fail", "Checks for research items that can't be " +
			"researched due to requirements.", "")]
		public bool addNotResearchableRequirements = false;
		[ORKEditorHelp("In Research", "Checks for research items that are currently " +
			"being researched.", "")]
		public bool addInResearch = true;
		[ORKEditorHelp("Complete", "Checks for research items that are fully researched.", "")]
		public bool addComplete = false;

		/// <summary>
		/// Switches Check between looping over researchTypeID and making a single HasType call with
		/// -1 as the type ID.
		/// </summary>
		[ORKEditorHelp("Check Research Types", "Check only defined research types.\n" +
			"If disabled, all research types will be checked.", "")]
		[ORKEditorInfo(separator = true, labelText = "Research Types")]
		public bool checkResearchType = false;

		/// <summary>
		/// Can resolve to several combatants. Execute tests them in list order.
		/// </summary>
		[ORKEditorInfo(separator = true, labelText = "Combatant")]
		public EventObjectSetting usedObject = new EventObjectSetting();
		
		public HasResearchStep()
		{
		}
		
		public override void Execute(BaseEvent baseEvent)
		{
			// Becomes true at the first combatant that passes, and the loop breaks there. For
			// example, with three combatants where the second passes, the third is never checked.
			// An empty list leaves res false and routes to Failed.
			bool res = false;
			
			List<Combatant> objects = this.usedObject.GetCombatant(baseEvent);
			
			for(int i = 0; i < objects.Count; i++)
			{
				if(this.Check(objects[i]))
				{
					res = true;
					
					break;
				}
			}
			
			if(res)
			{
				baseEvent.StepFinished(this.next);
			}
			else
			{
				baseEvent.StepFinished(this.nextFail);
			}
		}
		
		/// <summary>
		/// Returns whether one combatant has matching research. A null entry in the list simply
		/// counts as not passing.
		/// </summary>
		private bool Check(Combatant combatant)
		{
			if(combatant != null)
			{
				if(this.checkResearchType)
				{
					// If researchTypeID is empty, this loop does not run and Check returns false,
					// even when the combatant has research.
					for(int k = 0; k < this.researchTypeID.Length; k++)
					{
						if(combatant.Research.HasType(false, this.researchTypeID[k],
							this.addResearchable, this.addNotResearchableLimit,
							this.addNotResearchableCosts, this.addNotResearchableRequirements,
							this.addInResearch, this.addComplete))
						{
							return true;
						}
					}
				}
				else
				{
					// The branch used when all research types are checked: a single call with -1
					// instead of a listed ID.
					return combatant.Research.HasType(false, -1, this.addResearchable,
						this.addNotResearchableLimit, this.addNotResearchableCosts,
						this.addNotResearchableRequirements, this.addInResearch,
						this.addComplete);
				}
			}
			
			// Reached for a null combatant, or when no listed type matched.
			return false;
		}
		
		/// <summary>
		/// The node text shows only the combatant selection, not the state flags or types.
		/// </summary>
		public override string GetNodeDetails()
		{
			return this.usedObject.GetInfoText();
		}
	}
	
	[ORKEditorHelp("Close Shop", "Closes a shop or all open shops.", "")]
	[ORKEventStep(typeof(BaseEvent))]
	[ORKNodeInfo("Game/Shop", "UI/Menu")]
	public class CloseShopStep : BaseEventStep
	{
		public CloseShopStep()
		{
			this.all = false;
			this.shopID = 0;
		}
		
		[ORKEditorHelp("Close All", "All open shops will be closed.\n" +
			"If disabled, only a selected shop will be closed.", "")]
		public bool all = false;
		[ORKEditorHelp("Shop", "Select the shop that will be closed.", "")]
		[ORKEditorLayout("all", false, endCheckGroup = true)]
		public int shopID = 0;
		
		public override void Execute(BaseEvent baseEvent)
		{
			// Close All uses CloseAllShops and ignores shopID. Otherwise only the shop with shopID
			// is closed.
			if(this.all)
			{
				ORK.Menu.CloseAllShops();
			}
			else
			{
				ORK.Menu.CloseShop(this.shopID);
			}
			
			// There is no failure branch: the step always continues with next.
			baseEvent.StepFinished(this.next);
		}
		
		public override string GetNodeDetails()
		{
			// Shows "All", or the name of the selected shop.
			return this.all ? "All" : ORK.Shops.GetName(this.shopID);
		}
	}
	
	[ORKEditorHelp("Is Shop Data Stored", "Checks if a shop's data has already been " +
		"stored (using the shop's 'Scene ID').\n" +
		"A shop only stores data of bought and sold items when " +
		"'Save Shop' is enabled in the shop's settings.\n" +
		"If the shop's data has already been stored, 'Success' will be executed, " +
		"otherwise 'Failed'.", "")]
	[ORKEventStep(typeof(BaseEvent))]
	[ORKNodeInfo("Game/Shop", "UI/Menu")]
	public class IsShopDataStoredStep : BaseEventCheckStep
	{
		[ORKEditorHelp("Scene ID", "The scene ID of the shop.\n" +
			"A scene ID is used to optionally store contents of a shop " +
			"in a running game.", "")]
		[ORKEditorInfo(expandWidth = true, labelText = "Scene ID")]
		public EventString sceneID = new EventString();
		
		public IsShopDataStoredStep()
		{
		}
		
		/// <summary>
		/// The scene ID is resolved from the event on every run. Any non-null ShopData returned for
		/// it counts as stored.
		/// </summary>
		public override void Execute(BaseEvent baseEvent)
		{
			if(ORK.Game.Scene.GetShop(this.sceneID.GetValue(baseEvent)) != null)
			{
				baseEvent.StepFinished(this.next);
			}
			else
			{
				baseEvent.StepFinished(this.nextFail);
			}
		}
		
		public override string GetNodeDetails()
		{
			return this.sceneID.GetInfoText();
		}
	}
	
	[ORKEditorHelp("Is Shop Open", "Checks if a defined or any shop is currently opened.\n" +
		"If the shop is open, 'Open' will be executed, otherwise 'Closed'.", "")]
	[ORKEventStep(typeof(BaseEvent))]
	[ORKNodeInfo("Game/Shop", "UI/Menu", "Check/Game")]
	public class IsShopOpenStep : BaseEventCheckStep
	{
		public IsShopOpenStep()
		{
			this.any = false;
			this.shopID = 0;
		}
		
		[ORKEditorHelp("Any", "Checks if any shop is currently opened.", "")]
		public bool any = false;
		[ORKEditorHelp("Shop", "Select the shop that will be checked for.", "")]
		[ORKEditorLayout("any", false, endCheckGroup = true)]
		public int shopID = 0;
		
		public override void Execute(BaseEvent baseEvent)
		{
			// With any set, the AnyShop property decides and shopID is ignored. Otherwise only the
			// selected shop is tested.
			if(this.any ? ORK.Menu.AnyShop : ORK.Menu.IsShopOpen(this.shopID))
			{
				baseEvent.StepFinished(this.next);
			}
			else
			{
				baseEvent.StepFinished(this.nextFail);
			}
		}
		
		public override string GetNodeDetails()
		{
			return this.any ? "Any Shop" : ORK.Shops.GetName(this.shopID);
		}
		
		/// <summary>
		/// Labels the step's outputs to match Execute, where the open case goes to next and the
		/// closed case to nextFail. Any other index gets an empty label.
		/// </summary>
		public override string GetNextName(int index)
		{
			if(index == 0)
			{
				return "Open";
			}
			else if(index == 1)
			{
				return "Closed";
			}
			return "";
		}
	}
	
	[ORKEditorHelp("Change Shop Limit", "Changes the space limit of a shop.", "")]
	[ORKEventStep(typeof(BaseEvent))]
	[ORKNodeInfo("Game/Shop", "UI/Menu")]
	public class ChangeShopLimitStep : BaseEventStep
	{
		[ORKEditorHelp("Scene ID", "The scene ID of the shop.\n" +
			"A scene ID is used to optionally store contents of a shop " +
			"in a running game.", "")]
		[ORKEditorInfo(expandWidth = true, labelText = "Scene ID")]
		public EventString sceneID = new EventString();
		[ORKEditorHelp("Operator", "Defines how the space limit will be changed:\n" +
			"- Add: Adds the value to the current space limit.\n" +
			"- Sub: Subtracts the value from the current space limit.\n" +
			"- Multiply: Multiplies the current space limit with the value.\n" +
			"- Divide: Divides the current space limit by the value.\n" +
			"- Modulo: Uses the modulo operator, current space limit % the value.\n" +
			"- Power Of: The current space limit to the power of the value.\n" +
			"- Log: The current space limit is used in a logarithmic calculation " +
			"with the value as base.\n" +
			"- Set: Sets the current space limit to the value.", "")]
		[ORKEditorInfo(separator = true, labelText = "Space Limit Change")]
		public FormulaOperator op = FormulaOperator.Set;
		/// <summary>
		/// The operand for op, read from the event each time Execute runs.
		/// </summary>
		public EventFloat value = new EventFloat();
		[ORKEditorHelp("Result Rounding", "Rounds the result of the space limit change.\n" +
			"- None: No rounding.\n" +
			"- Ceil: The value will be rounded up (e.g. 14.2 will become 15).\n" +
			"- Floor: The value will be rounded down (e.g. 14.8 will become 14).\n" +
			"- Round: The value will be rounded to the nearest integer " +
			"(e.g. 14.2 will become 14, 14.8 will become 15).", "")]
		[ORKEditorInfo(isEnumToolbar = true, toolbarWidth = 75f)]
		public Rounding rounding = Rounding.None;
		
		public ChangeShopLimitStep()
		{
		}
		
		public override void Execute(BaseEvent baseEvent)
		{
			// If no shop data is stored under this scene ID, nothing changes, but the step still
			// continues with next.
			ShopData shop = ORK.Game.Scene.GetShop(this.sceneID.GetValue(baseEvent));
			
			if(shop != null)
			{
				// The current limit is copied into a float, changed in place by the operator, then
				// rounded and written back. For example, with limit 10, Divide and value 4, the
				// float becomes 2.5. Ceil then stores 3, while Floor stores 2.
				float value = shop.SpaceLimit;
				
				ValueHelper.UseOperator(ref value, this.value.GetValue(baseEvent), this.op);
				
				shop.SpaceLimit = ValueHelper.GetRounded(value, this.rounding);
			}
			
			baseEvent.StepFinished(this.next);
		}
		
		public override string GetNodeDetails()
		{
			// Builds text from the scene ID info, the operator's name and the value info,
			// separated by spaces.
			return this.sceneID.GetInfoText() + " " + this.op + " " + this.value.GetInfoText();
		}
	}
	
	[ORKEditorHelp("Check Shop Limit", "Checks the space limit of a shop.\n" +
		"If the check is valid, 'Success' will be executed, otherwise 'Failed'.", "")]
	[ORKEventStep(typeof(BaseEvent))]
	[ORKNodeInfo("Game/Shop", "UI/Menu", "Check/Game")]
	public class CheckShopLimitStep : BaseEventCheckStep
	{
		[ORKEditorHelp("Scene ID", "The scene ID of the shop.\n" +
			"A scene ID is used to optionally store contents of a shop " +
			"in a running game.", "")]
		[ORKEditorInfo(expandWidth = true, labelText = "Scene ID")]
		public EventString sceneID = new EventString();
		[ORKEditorInfo(separator = true, labelText = "Space Limit Check")]
		public EventValueCheck check = new EventValueCheck();
		
		public CheckShopLimitStep()
		{
		}
		
		public override void Execute(BaseEvent baseEvent)
		{
			ShopData shop = ORK.Game.Scene.GetShop(this.sceneID.GetValue(baseEvent));
			
			// A missing shop routes to Failed. Because of the && the value check runs only when
			// the shop exists, so SpaceLimit is never read from null.
			if(shop != null && this.check.Check(shop.SpaceLimit, baseEvent))
			{
				baseEvent.StepFinished(this.next);
			}
			else
			{
				baseEvent.StepFinished(this.nextFail);
			}
		}
		
		public override string GetNodeDetails()
		{
			// Combines the scene ID info and the check's own summary, separated by a colon.
			return this.sceneID.GetInfoText() + ": " + this.check.GetInfoText();
		}
	}
}
