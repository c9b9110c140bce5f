/*
 * Two crafting steps pick combatants through an event object setting and branch to success or
 * failure. UseRecipeStep asks the inventory access to use a recipe for each non-null combatant and
 * waits for one callback per request. It counts the outstanding calls in a field and finishes once
 * the count returns to zero. CanUseRecipeStep checks without callbacks and succeeds as soon as one
 * combatant can create the recipe. Both read an actor ID and a recipe ID from data that holds an
 * int under "id".
 */
using UnityEngine;
using System.Collections.Generic;

using MivoDor;

namespace MivoDor.Events.Steps {
	[ORKEditorHelp("Use Recipe", "The combatant will use a crafting recipe.\n" + 
		"If the creation is successful, 'Success' will be executed, otherwise 'Failed'.", "")]
	[ORKEventStep(typeof(BaseEvent)), ORKNodeInfo("Game/Crafting")]
	public class UseRecipeStep : BaseEventCheckStep
	{
		public UseRecipeStep()
		{
			this.usedObject = new EventObjectSetting();
			this.recipeID = 0;
			this.calls = 0;
		}

		[ORKEditorInfo(labelText="Combatant")]
		public EventObjectSetting usedObject;

		[ORKEditorHelp("Crafting Recipe", "Select the crafting recipe that will be used.", "")]
		public int recipeID;


		private int calls;

		/// <summary>
		/// Kept so that Callback, which has no event parameter, can finish the step that started
		/// the requests.
		/// </summary>
		private BaseEvent baseEvent;


		/// <summary>
		/// Sets the data.
		/// </summary>
		/// <param name="data">Data.</param>
		public override void SetData(DataObject data)
		{
			base.SetData(data);

			// Data with an "id" entry makes the combatant an actor, taking its ID from "id" and
			// the recipe from "id2".
			if(data.Contains<int>("id"))
			{
				this.usedObject.type = EventObjectType.Actor;
				data.Get("id", ref this.usedObject.aID);
				data.Get("id2", ref this.recipeID);
			}
		}

		/// <summary>
		/// Execute the specified baseEvent.
		/// </summary>
		/// <param name="baseEvent">Base event.</param>
		public override void Execute (BaseEvent baseEvent)
		{
			this.baseEvent = baseEvent;

			// All non-null targets are counted before any request is sent, so calls cannot reach
			// zero early even if a callback runs before the loop ends.
			this.calls = 0;
			List<Combatant> targets = this.usedObject.GetCombatant(baseEvent);
			for(int i=0; i<targets.Count; i++)
			{
				if(targets[i] != null)
				{
					this.calls++;
				}
			}

			// any valid targets
			if(this.calls > 0)
			{
				for(int i=0; i<targets.Count; i++)
				{
					if(targets[i] != null)
					{
						ORK.Access.Inventory.UseCraftingRecipe(targets[i], this.recipeID, 
							new NotifyBool(this.Callback));
					}
				}
			}
			// no valid targets
			else
			{
				// With no non-null target no callback would arrive, so the step fails at once.
				baseEvent.StepFinished(this.nextFail);
			}
		}
		
		/// <summary>
		/// Called when the recipe was used.
		/// </summary>
		/// <param name="created">If set to <c>true</c> created.</param>
		public void Callback(bool created)
		{
			this.calls--;
			// Only the last callback finishes the step, and its created flag alone picks the
			// branch; with three targets, calls goes 3, 2, 1, 0 and the third answer decides.
			if(this.calls == 0)
			{
				if(created)
				{
					this.baseEvent.StepFinished(this.next);
				}
				else
				{
					this.baseEvent.StepFinished(this.nextFail);
				}
			}
		}

		/// <summary>
		/// Gets the node details.
		/// </summary>
		/// <returns>The node details.</returns>
		public override string GetNodeDetails()
		{
			return ORK.CraftingRecipes.GetName(this.recipeID);
		}
	}



	[ORKEditorHelp("Can Use Recipe", "Checks if a combatant can use a crafting recipe, " + 
		"i.e. meets the requirements and has the needed ingredients.\n" + 
		"If the combatant can use the recipe, 'Success' will be executed, otherwise 'Failed'.", "")]
	[ORKEventStep(typeof(BaseEvent)), ORKNodeInfo("Game/Crafting", "Check/Game")]
	public class CanUseRecipeStep : BaseEventCheckStep
	{
		public CanUseRecipeStep()
		{
			this.usedObject = new EventObjectSetting();
			this.recipeID = 0;
		}

		[ORKEditorInfo(labelText="Combatant")]
		public EventObjectSetting usedObject;

		[ORKEditorHelp("Crafting Recipe", "Select the crafting recipe that will be checked for.", "")]
		public int recipeID;


		/// <summary>
		/// Sets the data.
		/// </summary>
		/// <param name="data">Data.</param>
		public override void SetData(DataObject data)
		{
			base.SetData(data);

			if(data.Contains<int>("id"))
			{
				this.usedObject.type = EventObjectType.Actor;
				data.Get("id", ref this.usedObject.aID);
				data.Get("id2", ref this.recipeID);
			}
		}

		/// <summary>
		/// Execute the specified baseEvent.
		/// </summary>
		/// <param name="baseEvent">Base event.</param>
		public override void Execute (BaseEvent baseEvent)
		{
			bool found = false;
			List<Combatant> list = this.usedObject.GetCombatant(baseEvent);
			for(int i=0; i<list.Count; i++)
			{
				// combatant entry
				if(list[i] != null)
				{
					// check
					if(ORK.CraftingRecipes.Get(this.recipeID).CanCreate(list[i]))
					{
						// valid
						found = true;
						break;
					}
				}
			}

			// An empty or all-null target list leaves found false and takes the failure branch.
			if(found)
			{
				baseEvent.StepFinished(this.next);
			}
			else
			{
				baseEvent.StepFinished(this.nextFail);
			}
		}

		/// <summary>
		/// Gets the node details.
		/// </summary>
		/// <returns>The node details.</returns>
		public override string GetNodeDetails()
		{
			return ORK.CraftingRecipes.GetName(this.recipeID);
		}
	}
}
