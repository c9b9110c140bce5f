/*
 * Event check step that inspects the action each resolved combatant is currently casting and
 * branches to 'Casting' (next) or 'Not Casting' (nextFail). Only casting actions that are item
 * actions with an item count; the item is matched by ID, by type, by root type or not at all,
 * depending on the scope, and the Needed setting decides whether one or all combatants must match.
 */
using System.Collections.Generic;
using UnityEngine;
using MivoDor;
using MivoDor.Events;

namespace MivoDor.Events.Steps
{
	[ORKEditorHelp("Is Casting Item", "Checks if a combatant is casting an item.\n" +
		"If the combatant is casting an item, 'Casting' will be executed, otherwise 'Not Casting'.", "")]
	[ORKEventStep(typeof(BaseEvent)), ORKNodeInfo("Combatant/Inventory", "Check/Combatant")]
	public class IsCastingItemStep : BaseEventCheckStep
	{
		[ORKEditorHelp("Check Scope", "Select the scope that will be checked:\n" +
			"- Single: A defined item.\n" +
			"- Type: Any item of a defined item type.\n" +
			"- Root Type: Any item of a defined item type and all it's sub-types.\n" +
			"- All: Any item.", "")]
		public UseBlockScope checkScope;

		[ORKEditorHelp("Item", "Select the item that will be checked for.", "")]
		[ORKEditorLayout("checkScope", UseBlockScope.Single, endCheckGroup=true)]
		[ORKEditorInfo(ORKDataType.Item)]
		public int itemID;

		/// <summary>
		/// Compared against the item's type for the Type scope and against that type's root type
		/// for the RootType scope.
		/// </summary>
		[ORKEditorHelp("Item Type", "Select the item type that will be checked for.", "")]
		public int itemTypeID;

		[ORKEditorHelp("Needed", "Either all or only one of the combatants must cast an item.", "")]
		[ORKEditorInfo(separator=true, labelText="Combatant", isEnumToolbar=true, toolbarWidth=75f)]
		public Needed needed;

		public EventObjectSetting onObject;

		public IsCastingItemStep()
		{
			this.checkScope = UseBlockScope.All;
			this.itemID = 0;
			this.itemTypeID = 0;
			this.needed = Needed.All;

			this.onObject = new EventObjectSetting();
		}

		public override void Execute(BaseEvent baseEvent)
		{
			if(this.DoCheck(this.onObject.GetCombatant(baseEvent)))
			{
				baseEvent.StepFinished(this.next);
			}
			else
			{
				baseEvent.StepFinished(this.nextFail);
			}
		}

		private bool DoCheck(List<Combatant> list)
		{
			// An empty list always fails. Null entries are skipped in both modes, so with All a
			// list holding only nulls passes.
			if(list.Count > 0)
			{
				for(int i=0; i<list.Count; i++)
				{
					if(list[i] != null)
					{
						ItemAction action = list[i].Actions.GetCastingAction()
							as ItemAction;

						// check item
						if(action != null && action.Item != null &&
							(UseBlockScope.All == this.checkScope
							|| (UseBlockScope.Single == this.checkScope
							&& action.Item.ID == this.itemID)
							|| (UseBlockScope.Type == this.checkScope
							&& action.Item.TypeID == this.itemTypeID)
							|| (UseBlockScope.RootType == this.checkScope
							&& ORK.ItemTypes.Get(action.Item.TypeID).RootType ==
								this.itemTypeID)))
						{
							// match one
							if(Needed.One == this.needed)
							{
								// Example: two combatants, the first casting a matching item and
								// the second casting nothing, give true with One here and false
								// with All below.
								return(true);
							}
						}
						else if(this.needed == Needed.All)
						{ // match all
							// With All, the first non-null combatant that is not casting a
							// matching item fails the whole check; with One, non-matching
							// combatants are passed over.
							return(false);
						}
					}
				}

				// match all
				if(this.needed == Needed.All)
				{
					// Reached with All only when no non-null combatant failed; with One, reaching
					// the end means none matched.
					return(true);
				}
			}

			return(false);
		}

		public override string GetNextName(int index)
		{
			if(index == 0)
			{
				return("Casting");
			}
			else if(index == 1)
			{
				return("Not Casting");
			}

			return("");
		}

		public override string GetNodeDetails()
		{
			return(this.onObject.GetInfoText() + ": " + this.checkScope.ToString());
		}
	}
}
