using MivoDor.Events;
using System;
using System.Collections.Generic;
using UnityEngine;
using MivoDor.Behaviours;

namespace MivoDor.Events.Steps
{
	/// <summary>
	/// SearchCombatantsStep Event.
	/// </summary>
	/// <remarks>Class can be inherited.</remarks>
	[ORKEditorHelp("Search Combatants", "Finds game objects of combatants in the scene and uses them to change a 'Found Objects' or 'Global Objects' list.\n" +
		"Found objects can be used in this event by using the 'Found Objects' selection.\n" +
		"Global objects can be used in all events by using the 'Global Objects' selection.\n" +
		"You can store multiple lists of objects by using an object key (string) to identify them.", ""),
	ORKEventStep(typeof(BaseEvent)), ORKNodeInfo("Combatant/Combatant")]
	public class SearchCombatantsStep : BaseEventStep
	{
		/// <summary>
		/// Gets or sets the used range for filtering objects by distance.
		/// </summary>
		[ORKEditorLayout(autoInit = true)]
		public Range range = null;

		/// <summary>
		/// Gets or sets the position used for checking the range.
		/// </summary>
		[ORKEditorInfo(separator = true, labelText = "Search Position"),
		ORKEditorLayout("checkPosition", true, endCheckGroup = true, endGroups = 2, autoInit = true)]
		public EventVector3 position;

		/// <summary>
		/// Gets or sets the found object setting used for changing a list of found objects.
		/// </summary>
		public FoundObjectSetting foundObject = new FoundObjectSetting();

		/// <summary>
		/// Gets or sets the user object.
		/// </summary>
		[ORKEditorInfo(separator = true, labelText = "User Combatant"),
		ORKEditorLayout("foundObject.changeType", ListChangeType.Clear, elseCheckGroup = true)]
		public EventObjectSetting userObject = new EventObjectSetting();

		/// <summary>
		/// Gets or sets if all or only the first user will be used.
		/// </summary>
		[ORKEditorHelp("Needed", "Either all or only one of the combatants will be used.", ""),
		ORKEditorInfo(isEnumToolbar = true, toolbarWidth = 75)]
		public Needed userNeeded = Needed.One;

		/// <summary>
		/// Gets or sets if the found objects will be filtered by range.
		/// </summary>
		[ORKEditorHelp("Check Range", "Only search within a defined range of the user or a position.", ""),
		ORKEditorInfo(separator = true, labelText = "Range Settings")]
		public bool checkRange = false;

		/// <summary>
		/// Gets or sets if the range is checked from <see cref="position"/> instead of the user's position.
		/// </summary>
		[ORKEditorHelp("From Position", "Check the range from a defined position.\nIf disabled, the range will be checked from the user's position.", ""),
		ORKEditorLayout("checkRange", true)]
		public bool checkPosition = false;

		/// <summary>
		/// Gets or sets the search settings.
		/// </summary>
		[ORKEditorLayout(endCheckGroup = true)]
		public SearchCombatantSettings search = new SearchCombatantSettings();

		/// <summary>
		/// Sets the event data.
		/// </summary>
		/// <param name="data">The data object.</param>
		/// <remarks>Contains "changeType", "addPlayerGroup" and other fields.</remarks>
		public override void SetData(DataObject data)
		{
			base.SetData(data);
			// The same flat data object is forwarded to the nested settings only when their key is
			// present. Otherwise their current values stay unchanged.
			if (data.Contains<int>("changeType"))
			{
				foundObject.SetData(data);
			}
			if (data.Contains<bool>("addPlayerGroup"))
			{
				search.SetData(data);
			}
		}

		/// <summary>
		/// Executes the step.
		/// </summary>
		/// <param name="baseEvent">The event.</param>
		public override void Execute(BaseEvent baseEvent)
		{
			// When IsClear reports true, no search runs and Store is never called from this step,
			// which matches the editor hiding the user settings for the Clear change type.
			if (!foundObject.IsClear(baseEvent))
			{
				List<Combatant> users = null;
				if (this.userNeeded == Needed.All)
				{
					users = userObject.GetCombatant(baseEvent);
				}
				else if (Needed.One == this.userNeeded)
				{
					// One yields a list of at most one combatant, so both modes share the loop
					// below.
					users = new List<Combatant>();
					Combatant user = userObject.GetFirstCombatant(baseEvent);
					if (user != null)
					{
						users.Add(user);
					}
				}
				// users stays null only for a Needed value other than All or One, and then
				// nothing is stored.
				if (users != null)
				{
					List<GameObject> gameObjects = new List<GameObject>();
					// The position is only evaluated when both range flags are set. Otherwise
					// Vector3.zero is a placeholder that the search call below never receives.
					Vector3 pos = (this.checkRange && this.checkPosition) ? this.position.GetValue(baseEvent) : Vector3.zero;
					for (int i = 0; i < users.Count; i++)
					{
						if (users[i] != null)
						{
							// Inside the position branch checkRange is already true, so the range
							// is always passed there. Without a range check, null is passed and no
							// distance filter is applied.
							List<Combatant> val = (this.checkRange && this.checkPosition) ? this.search.Search(pos, users[i], (this.checkRange ? this.range : null)) : this.search.Search(users[i], (this.checkRange ? this.range : null));
							for (int j = 0; j < val.Count; j++)
							{
								// A combatant found near several users is added only once, and
								// combatants without a game object are skipped, so the list holds
								// unique scene objects.
								if (val[j] != null && val[j].GameObject != null && !gameObjects.Contains(val[j].GameObject))
								{
									gameObjects.Add(val[j].GameObject);
								}
							}
						}
					}
					// Store is called even with an empty list, for example when no user was found
					// or nothing matched.
					foundObject.Store(gameObjects, baseEvent);
				}
			}
			// The step always continues with next, whether or not anything was found.
			baseEvent.StepFinished(next);
		}

		/// <summary>
		/// Gets the information text for the step node.
		/// </summary>
		/// <returns>The information text for the step node.</returns>
		public override string GetNodeDetails()
		{
			return foundObject.GetInfoText();
		}
	}

	/// <summary>
	/// SetCombatantNameStep Event.
	/// </summary>
	/// <remarks>Class can be inherited.</remarks>
	[ORKEditorHelp("Set Combatant Name", "Changes the name of a combatant of the active player group or an actor.\n" +
			"Use an empty name field to reset to the default combatant name.", ""),
		ORKEventStep(typeof(BaseEvent)), ORKNodeInfo("Combatant/Combatant")]
	public class SetCombatantNameStep : BaseEventStep
	{
		/// <summary>
		/// Gets or sets if an actor is used.
		/// </summary>
		[ORKEditorHelp("Use Actor", "The combatant of an actor is used.\n" +
				"If disabled, a member (active or inactive) of the active player group is used.", "")]
		public bool actor = false;

		/// <summary>
		/// Gets or sets the object that will be used when <see cref="actor"/> is active.
		/// </summary>
		[ORKEditorInfo(labelText = "Combatant"), ORKEditorLayout("actor", true)]
		public EventObjectSetting usedObject = new EventObjectSetting();

		/// <summary>
		/// Gets or sets the combatant that will be used when <see cref="actor"/> is inactive.
		/// </summary>
		[ORKEditorHelp("Combatant", "Select the combatant that will be renamed.", ""),
		ORKEditorInfo(ORKDataType.Combatant), ORKEditorLayout(elseCheckGroup = true, endCheckGroup = true)]
		public int combatant = 0;

		/// <summary>
		/// Gets or sets the name.
		/// </summary>
		/// <remarks>Combatants will be reset to their default name when no name is defined.</remarks>
		public EventString value = new EventString();

		/// <summary>
		/// Sets the event data.
		/// </summary>
		/// <param name="data">The data object.</param>
		/// <remarks>Contains "id" and "id2" fields.</remarks>
		public override void SetData(DataObject data)
		{
			base.SetData(data);
			// compability
			if (data.Contains<int>("id2"))
			{
				// A stored "id2" selects the actor object type and reads the actor ID into aID.
				this.usedObject.type = EventObjectType.Actor;
				data.Get("id2", ref this.usedObject.aID);
			}
			if (data.Contains<int>("id"))
			{
				data.Get("id", ref this.combatant);
			}
		}

		/// <summary>
		/// Executes the step.
		/// </summary>
		/// <param name="baseEvent">The event.</param>
		public override void Execute(BaseEvent baseEvent)
		{
			if (this.actor)
			{
				var users = this.usedObject.GetCombatant(baseEvent);
				// Only the first non-null combatant of the actor is renamed, because the loop
				// breaks after one rename.
				for (int i = 0; i < users.Count; i++)
				{
					if (users[i] != null)
					{
						users[i].RenameableName = this.value.GetValue(baseEvent);
						break;
					}
				}
			}
			else
			{
				// The combatant ID is looked up in the active player group. If no member matches,
				// no combatant is renamed.
				var user = ORK.Game.ActiveGroup.GetMember(this.combatant);
				if (user != null)
				{
					user.RenameableName = this.value.GetValue(baseEvent);
				}
			}
			baseEvent.StepFinished(next);
		}

		/// <summary>
		/// Gets the information text for the step node.
		/// </summary>
		/// <returns>The information text for the step node.</returns>
		public override string GetNodeDetails()
		{
			// An actor shows its object info, while a group member shows the name of the selected
			// combatant.
			return (this.actor ? this.usedObject.GetInfoText() : ORK.Combatants.GetName(this.combatant)) + ": " + this.value.GetInfoText();
		}
	}

	/// <summary>
	/// CheckCombatantStep Event.
	/// </summary>
	/// <remarks>Class can be inherited.</remarks>
	[ORKEditorHelp("Check Combatant","Checks if an object is a selected combatant.\n" +
		"If the object is the selected combatant, 'Success' will be executed, otherwise 'Failed'.",""),
		ORKEventStep(typeof(BaseEvent)), ORKNodeInfo("Combatant/Combatant", "Check/Combatant")]
	public class CheckCombatantStep : BaseEventCheckStep
	{
		/// <summary>
		/// Gets or sets the combatant that will be checked.
		/// </summary>
		[ORKEditorHelp("Combatant", "Select the combatant that will be checked.", ""),
		ORKEditorInfo(ORKDataType.Combatant)]
		public int combatant = 0;

		/// <summary>
		/// Gets or sets the used object.
		/// </summary>
		[ORKEditorInfo(separator = true, labelText = "Check Object")]
		public EventObjectSetting useObject = new EventObjectSetting();
		
		/// <summary>
		/// Sets the event data.
		/// </summary>
		/// <param name="data">The data object.</param>
		/// <remarks>Contains "id" field.</remarks>
		public override void SetData(DataObject data)
		{
			base.SetData(data);
			// compability
			if (data.Contains<int>("id"))
			{
				data.Get("id", ref this.combatant);
			}
		}

		/// <summary>
		/// Executes the step.
		/// </summary>
		/// <param name="baseEvent">The event.</param>
		public override void Execute(BaseEvent baseEvent)
		{
			bool result = false;
			var users = this.useObject.GetCombatant(baseEvent);
			for (int i = 0; i < users.Count; i++)
			{
				// Success means any one of the object's combatants has a matching RealID. An empty
				// list leads to Failed.
				if (users[i] != null && users[i].RealID == this.combatant)
				{
					result = true;
					break;
				}
			}
			if (result)
			{
				baseEvent.StepFinished(next);
			}
			else
			{
				// Failure routes to nextFail rather than next.
				baseEvent.StepFinished(this.nextFail);
			}
		}

		/// <summary>
		/// Gets the information text for the step node.
		/// </summary>
		/// <returns>The information text for the step node.</returns>
		public override string GetNodeDetails()
		{
			return ORK.Combatants.GetName(this.combatant);
		}
	}
}
