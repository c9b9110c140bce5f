/*
 * Provides three event steps built on the combatant trigger components found under event objects.
 * HasCombatantTriggerStep branches on whether objects carry such components, optionally with tags.
 * InCombatantTriggerStep branches on whether combatants are inside an active, tag-matching
 * trigger. SelectCombatantTriggerStep gathers the combatants inside matching triggers into
 * selected data. Both check steps apply the same All/One rule over their list: null entries are
 * skipped, One succeeds at the first passing entry, All fails at the first failing entry, and an
 * empty or all-null list fails.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using MivoDor;
using MivoDor.Events;
using MivoDor.Behaviours;

namespace MivoDor.Events.Steps
{
	[ORKEditorHelp("Has Combatant Trigger", "Checks if a game object has combatant triggers." +
	               "\nIf the check is valid, 'Success' will be executed, otherwise 'Failed'.", ""),
	 ORKEventStep(typeof(BaseEvent)), ORKNodeInfo("Combatant/Trigger", "Check/Combatant")]
	public class HasCombatantTriggerStep : BaseEventCheckStep
	{
		[ORKEditorInfo(labelText = "Trigger Object")]
		public EventObjectSetting triggerObject  = new EventObjectSetting();
		
		[ORKEditorHelp("Needed", "Either all or only one of the game objects must have combatant triggers.", ""),
		 ORKEditorInfo(isEnumToolbar = true, toolbarWidth = 75)]
		public Needed needed = Needed.All;
		
		[ORKEditorHelp("Needed", "Either all or only one tag must be added to the combatant trigger component.", ""),
		 ORKEditorInfo(separator = true, isEnumToolbar = true, toolbarWidth = 75, labelText = "Tags")]
		public Needed neededTags = Needed.All;

		[ORKEditorInfo(separator = true, hideName = true),
		 ORKEditorArray(false, "Add Tag", "Adds a tag that will be checked.", "",
		                "Remove", "Removes this tag.", "", isHorizontal = true)]
		public string[] tags = new string[0];
		
		public HasCombatantTriggerStep()
		{
		}
		
		public override void Execute(BaseEvent baseEvent)
		{
			if (this.DoCheck(this.triggerObject.GetObject(baseEvent)))
			{
				baseEvent.StepFinished(this.next);
			}
			else
			{
				baseEvent.StepFinished(this.nextFail);
			}
		}
		
		/// <summary>
		/// Example: with needed All and three objects where the second has no trigger component,
		/// the loop returns false at the second. With One, it returns true at the first object that
		/// passes. valid is only set by a passing entry, so if no entry passes the result is false.
		/// </summary>
		private bool DoCheck(List<GameObject> list)
		{
			bool valid = false;
			
			for (int i = 0; i < list.Count; i++)
			{
				if (list[i] != null)
				{
					// Unity's default search covers the object itself and its children and leaves
					// out components on inactive game objects.
					var triggers = list[i].GetComponentsInChildren<CombatantTriggerComponent>();
					
					// With no tags set, any found component passes, even an inactive one. With
					// tags set, CheckTags needs at least one active component whose tags match.
					if (triggers.Length > 0 && (this.tags.Length == 0 || this.CheckTags(triggers)))
					{
						if (Needed.One == this.needed)
						{
							return true;
						}
						else
						{
							valid = true;
						}
					}
					else if (this.needed == Needed.All)
					{
						return false;
					}
				}
			}
			
			return valid;
		}
		
		/// <summary>
		/// One matching active component is enough. neededTags is handed to the component, which
		/// decides whether all tags or only one must match.
		/// </summary>
		private bool CheckTags(CombatantTriggerComponent[] triggers)
		{
			if (triggers.Length > 0)
			{
				for (int i = 0; i < triggers.Length; i++)
				{
					if (triggers[i] != null && triggers[i].IsActive &&
					    triggers[i].CheckTags(this.tags, this.neededTags))
					{
						return true;
					}
				}
			}
			
			return false;
		}
		
		public override string GetNodeDetails()
		{
			return this.triggerObject.GetInfoText();
		}
	}
	
	
	[ORKEditorHelp("In Combatant Trigger", "Checks if a combatant is within a combatant trigger." +
	               "\nIf the check is valid, 'Success' will be executed, otherwise 'Failed'.", ""),
	 ORKEventStep(typeof(BaseEvent)), ORKNodeInfo("Combatant/Trigger", "Check/Combatant")]
	public class InCombatantTriggerStep : BaseEventCheckStep
	{
		[ORKEditorInfo(labelText = "Combatant")]
		public EventObjectSetting usedObject = new EventObjectSetting();
		
		[ORKEditorHelp("Needed", "Either all or only one of the combatants must be within the combatant trigger.", ""),
		 ORKEditorInfo(isEnumToolbar = true, toolbarWidth = 75)]
		public Needed needed = Needed.All;
		
		[ORKEditorInfo(separator = true, labelText = "Trigger Object")]
		public EventObjectSetting triggerObject  = new EventObjectSetting();

		[ORKEditorHelp("Needed", "Either all or only one tag must be added to the combatant trigger component.", ""),
		 ORKEditorInfo(separator = true, isEnumToolbar = true, toolbarWidth = 75, labelText = "Tags")]
		public Needed neededTags = Needed.All;

		[ORKEditorInfo(separator = true, hideName = true),
		 ORKEditorArray(false, "Add Tag", "Adds a tag that will be checked.", "",
		                "Remove", "Removes this tag.", "", isHorizontal = true)]
		public string[] tags = new string[0];
		
		public InCombatantTriggerStep()
		{
		}
		
		public override void Execute(BaseEvent baseEvent)
		{
			// Trigger components are collected once from all trigger objects, and every combatant
			// is tested against that same list.
			if (this.DoCheck(this.usedObject.GetCombatant(baseEvent),
			                 ComponentHelper.GetAllInChildren<CombatantTriggerComponent>(this.triggerObject.GetObject(baseEvent))))
			{
				baseEvent.StepFinished(this.next);
			}
			else
			{
				baseEvent.StepFinished(this.nextFail);
			}
		}
		
		/// <summary>
		/// Same All/One walk as in HasCombatantTriggerStep, with CheckTriggers deciding each
		/// combatant.
		/// </summary>
		private bool DoCheck(List<Combatant> list, List<CombatantTriggerComponent> triggers)
		{
			bool valid = false;
			
			for (int i = 0; i < list.Count; i++)
			{
				if (list[i] != null)
				{
					if (this.CheckTriggers(list[i], triggers))
					{
						if (Needed.One == this.needed)
						{
							return true;
						}
						else
						{
							valid = true;
						}
					}
					else if (this.needed == Needed.All)
					{
						return false;
					}
				}
			}
			
			return valid;
		}
		
		/// <summary>
		/// A combatant passes when some trigger is non-null, active, matches the tags (or no tags
		/// are set) and contains it. An empty trigger list fails every combatant, so All mode fails
		/// at the first non-null combatant.
		/// </summary>
		private bool CheckTriggers(Combatant combatant, List<CombatantTriggerComponent> triggers)
		{
			if (triggers.Count > 0)
			{
				for (int i = 0; i < triggers.Count; i++)
				{
					if (triggers[i] != null && triggers[i].IsActive && 
					    (this.tags.Length == 0 || triggers[i].CheckTags(this.tags, this.neededTags)) &&
					    triggers[i].Contains(combatant))
					{
						return true;
					}
				}
			}
			
			return false;
		}
		
		public override string GetNodeDetails()
		{
			return this.usedObject.GetInfoText() + ": " + this.triggerObject.GetInfoText();
		}
	}
	
	
	[ORKEditorHelp("Select Combatant Trigger", "Uses combatants that are currently within a combatant trigger " +
	               "as selected data.", ""),
	 ORKEventStep(typeof(BaseEvent)), ORKNodeInfo("Combatant/Trigger", "Event/Selected Data")]
	public class SelectCombatantTriggerStep : BaseEventStep
	{
		public EventSelectedData selectedData = new EventSelectedData();
		
		[ORKEditorHelp("Change Type", "Select how the selected data will be changed:" +
		               "\n- Add: The combatants will be added to the selected data." +
		               "\n- Remove: The combatants will be removed from the selected data." +
		               "\n- Clear: The selected data will be cleared." +
		               "\n- Set: The combatants will be set as selected data, removing previous data.", ""),
		 ORKEditorInfo(separator = true)]
		public ListChangeType changeType = ListChangeType.Set;
		/// <summary>
		/// This field through tags are hidden for Clear, which reads none of them; the group closes
		/// at the tags field.
		/// </summary>
		[ORKEditorInfo(separator = true, labelText = "Trigger Object"),
		 ORKEditorLayout("changeType", ListChangeType.Clear, elseCheckGroup = true)]
		public EventObjectSetting triggerObject  = new EventObjectSetting();
		
		[ORKEditorHelp("Check Time", "Check the time the combatant is within the combatant trigger.", ""),
		 ORKEditorInfo(separator = true)]
		public bool checkTime = false;
		[ORKEditorLayout("checkTime", true, endCheckGroup = true)]
		public EventValueCheck check = new EventValueCheck();
		
		[ORKEditorHelp("Needed", "Either all or only one tag must be added to the combatant trigger component.", ""),
		 ORKEditorInfo(separator = true, isEnumToolbar = true, toolbarWidth = 75, labelText = "Tags")]
		public Needed neededTags = Needed.All;

		[ORKEditorInfo(separator = true, hideName = true),
		 ORKEditorArray(false, "Add Tag", "Adds a tag that will be checked.", "",
		                "Remove", "Removes this tag.", "", isHorizontal = true), 
		 ORKEditorLayout(endCheckGroup = true)]
		public string[] tags = new string[0];
		
		public SelectCombatantTriggerStep()
		{
		}
		
		/// <summary>
		/// After base loading, runs the 'value' and 'value2' entries of the 'check' data through
		/// UpgradeEventFloat. If the data holds a 'selectedKey' file, it also loads that into the
		/// selected data key.
		/// </summary>
		public override void SetData(DataObject data)
		{
			base.SetData(data);
			
			this.check.UpgradeEventFloat(data, "check", "value", "value2");

			if (data.Contains<DataObject>("selectedKey"))
			{
				this.selectedData.key.SetData(data.GetFile("selectedKey"));
			}
		}
		
		public override void Execute(BaseEvent baseEvent)
		{
			// Clear empties the selected data under the key without looking at any trigger object.
			if (ListChangeType.Clear == this.changeType)
			{
				this.selectedData.Clear(baseEvent, this.selectedData.key.GetValue(baseEvent));
			}
			else
			{
				var list = ComponentHelper.GetAllInChildren<CombatantTriggerComponent>(
					this.triggerObject.GetObject(baseEvent));
				// If no trigger components are found, selected data is left as it was, even for
				// Set.
				if (list.Count > 0)
				{
					List<Combatant> combatants = new List<Combatant>();
					
					if (this.checkTime)
					{
						// Both bounds are read once before the loop. value2 falls back to 0 when
						// absent, and check.type goes with them so each component can test how
						// long a combatant has been inside.
						var value = this.check.value.GetValue(baseEvent);
						var value2 = this.check.value2 != null ? this.check.value2.GetValue(baseEvent) : 0;
						for (int i = 0; i < list.Count; i++)
						{
							if (list[i] != null && list[i].IsActive && (this.tags.Length == 0 ||
							                                            list[i].CheckTags(this.tags, this.neededTags)))
							{
								// Each matching component adds its combatants to the shared list
								// through ref.
								list[i].GetInTrigger(ref combatants, value, value2, this.check.type);
							}
						}
					}
					else
					{
						for (int i = 0; i < list.Count; i++)
						{
							if (list[i] != null && list[i].IsActive && (this.tags.Length == 0 ||
							                                            list[i].CheckTags(this.tags, this.neededTags)))
							{
								list[i].GetInTrigger(ref combatants);
							}
						}
					}
					
					// For each non-null selected data holder, one found combatant goes through the
					// single-combatant Change and several go through the list Change. If none are
					// found, nothing is changed, so Set does not empty the data in that case.
					var selected = this.selectedData.Get(baseEvent);
					for (int j = 0; j < selected.Count; j++)
					{
						if (selected[j] != null)
						{
							if (combatants.Count == 1)
							{
								selected[j].Change(this.selectedData.key.GetValue(baseEvent), 
								                   combatants[0], this.changeType);
							}
							else if (combatants.Count > 1)
							{
								selected[j].Change(this.selectedData.key.GetValue(baseEvent), 
								                   combatants, this.changeType);
							}
						}
					}
				}
			}
			
			baseEvent.StepFinished(this.next);
		}
		
		/// <summary>
		/// Clear has no trigger objects or time check to list, so the details show only the
		/// selected data.
		/// </summary>
		public override string GetNodeDetails()
		{
			return this.selectedData.GetInfoText() + 
				(ListChangeType.Clear == this.changeType ? "" : ": " + this.triggerObject.GetInfoText() + 
				 (this.checkTime ? ", " + this.check.GetInfoText() : ""));
		}
	}
}
