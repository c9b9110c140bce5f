/*
 * Resolves one configured event target into game objects or combatants while an event runs. The
 * type field picks the source: an actor, waypoint or spawned prefab by ID, a keyed list of found
 * or global objects, or selected data, and only the fields for that type are read. GetObject and
 * GetCombatant always return a non-null list, and their GetFirst counterparts scan that list for
 * the first non-null entry. SetData converts serialized data from an older layout, and GetInfoText
 * builds a short label from the same fields.
 */
namespace MivoDor.Events
{
	using System;
	using System.Collections.Generic;
	using System.Linq;
	using System.IO;
	using UnityEngine;
	using UnityEngine.UI;
	using UnityEngine.Events;

	/// <summary>
	/// Describes an object used in an event.
	/// </summary>
	public class EventObjectSetting : BaseData
	{
		/// <summary>
		/// Constructor.
		/// </summary>
		public EventObjectSetting()
		{
			// Defaults to actor 0; a pID2 of -1 stands for every spawned instance of the prefab
			// rather than one of them.
			this.type = EventObjectType.Actor;
			this.aID = 0;
			this.wID = 0;
			this.pID = 0;
			this.pID2 = -1;
			this.objectKey = new EventString();
			this.childName = "";
		}

		
		/// <summary>
		/// Object type.
		/// </summary>
		[ORKEditorHelp("Object", "Select the type of game object that will be used:" +
			"\n- Actor: An actor will be used." +
			"\n- Waypoint: A waypoint will be used." +
			"\n- Prefab: A prefab spawned by the event will be used." +
			"\n- Found Objects: Objects added to the event's 'Found Objects' list (e.g. using a 'Search Objects' step)." +
			"\n- Global Objects: Objects added to the 'Global Objects' list (e.g. using a 'Search Objects' step)." +
			"\n- Selected Data: Objects set as 'Selected Data'.")]
		public EventObjectType type;
		
		/// <summary>
		/// ID of the actor to use if type is set to Actor.
		/// </summary>
		[ORKEditorHelp("Actor", 
			"Select the actor that will be used.")]
		[ORKEditorInfo(
			isTabPopup = true,
			tabPopupID = 0)]
		[ORKEditorLayout("type", EventObjectType.Actor, endCheckGroup = true)]
		public int aID;
		
		/// <summary>
		/// ID of the waypoint to use if type is set to waypoint.
		/// </summary>
		[ORKEditorHelp("Waypoint",
			"Select the waypoint that will be used.")]
		[ORKEditorInfo(
			isTabPopup = true,
			tabPopupID = 1)]
		[ORKEditorLayout("type", EventObjectType.Waypoint, endCheckGroup = true)]
		public int wID;
		
		/// <summary>
		/// ID of the prefab to use if type is set to prefab.
		/// </summary>
		[ORKEditorHelp("Prefab",
			"Select the prefab that will be used.")]
		[ORKEditorInfo(
			isTabPopup = true,
			tabPopupID = 2)]
		[ORKEditorLayout("type", EventObjectType.Prefab)]
		public int pID;
		/// <summary>
		/// The id of the spawned prefab.
		/// </summary>
		[ORKEditorHelp("Spawned Prefab ID", 
			"Set the id of the spawned prefab.\n" +
			"Each prefab keeps track of it's spawned instances - the first spawned instance will have ID 0, the second ID 1, etc.\n" +
			"Use -1 for all spawned instances of the selected prefab.")]
		[ORKEditorLayout(endCheckGroup = true)]
		[ORKEditorLimit(-1, false)]
		public int pID2;

		/// <summary>
		/// Read only for the FoundObjects and GlobalObjects types, where GetValue evaluates it
		/// against the running event to get the list key.
		/// </summary>
		[ORKEditorInfo(
			separator = true,
			labelText = "Object Key")]
		public EventString objectKey;

		/// <summary>
		/// An empty string skips the child lookup; any other value replaces each object resolved by
		/// GetObject with its child at that path, while GetCombatant ignores it.
		/// </summary>
		[ORKEditorHelp("Child Object", 
			"A child object of the selected object will be used (e.g. Path/to/Child)." +
			"\nLeave empty if you don't want to use a child object.")]
		[ORKEditorInfo(
			expandWidth = true)]
		public string childName;

		/// <summary>
		/// Only laid out in the editor for the SelectedData type, with autoInit creating the
		/// instance there.
		/// </summary>
		[ORKEditorInfo(
			separator = true)]
		[ORKEditorLayout("type", EventObjectType.SelectedData, endCheckGroup = true, autoInit = true)]
		public EventSelectedData selectedData;


		/// <summary>
		/// Sets the specific data.
		/// </summary>
		/// <param name="data">Data.</param>
		public override void SetData(DataObject data)
		{
			// The base call runs first so that type is already loaded before the check below reads
			// it.
			base.SetData(data);
			// Data saved before selectedData existed has no such entry and stored its key under
			// objectKey, so that key is copied into a fresh selectedData.
			if(EventObjectType.SelectedData == this.type &&
				!data.Contains<DataObject>("selectedData"))
			{
                // load old structure
                this.selectedData = new EventSelectedData();
				this.selectedData.key.SetData(data.GetFile("objectKey"));
			}
		}

		/// <summary>
		/// Gets the object.
		/// </summary>
		/// <returns>The object.</returns>
		/// <param name="baseEvent">Base event.</param>
		public List<GameObject> GetObject(BaseEvent baseEvent)
		{
			// Stays null if type matches none of the branches; the check after them covers that
			// case.
			List<GameObject> objects = null;
			if(this.type == EventObjectType.Actor)
			{
				// RemoveAllNull strips null entries from the lookup result, as in the next three
				// branches.
				objects = ArrayHelper.RemoveAllNull(baseEvent.GetActorObject(this.aID));
			}
			else if(EventObjectType.Waypoint == this.type)
			{
				objects = ArrayHelper.RemoveAllNull(baseEvent.GetWaypoint(this.wID));
			}
			else if(EventObjectType.Prefab == this.type)
			{
				objects = ArrayHelper.RemoveAllNull(baseEvent.GetSpawnedPrefab(this.pID, this.pID2));
			}
			else if(EventObjectType.FoundObjects == this.type)
			{
				objects = ArrayHelper.RemoveAllNull(baseEvent.GetFoundObjects(
					this.objectKey.GetValue(baseEvent)));
			}
			else if(EventObjectType.GlobalObjects == this.type)
			{
				objects = ArrayHelper.RemoveAllNull(ORK.Game.GetGlobalObjects(
					this.objectKey.GetValue(baseEvent)));
			}
			else if(EventObjectType.SelectedData == this.type)
			{
				// This branch is not passed through RemoveAllNull, so it may contain null entries.
				objects = SelectedDataHelper.GetGameObjects(
					this.selectedData.GetSelectedData(baseEvent));
			}
			// Guarantees callers a list they can iterate without a null check, even for an
			// unmatched type.
			if(objects == null)
			{
				objects = new List<GameObject>();
			}
			// using child name?
			if(this.childName != "")
			{
				// Entries are replaced in place, so the count is unchanged: two actors with
				// childName "Hand/Sword" give a list of two child objects.
				for (int n = 0; n < objects.Count; n++) 
				{
					objects[n] = TransformHelper.GetChildObject(this.childName, objects[n]);
				}
			}
			return objects;
		}
		/// <summary>
		/// Gets the first object.
		/// </summary>
		/// <returns>The first object.</returns>
		/// <param name="baseEvent">Base event.</param>
		public GameObject GetFirstObject(BaseEvent baseEvent)
		{
			// Returns the first non-null entry in source order; an empty list, or one holding only
			// nulls, yields null.
			List<GameObject> objects = this.GetObject(baseEvent);
			for(int n = 0; n < objects.Count; n++)
			{
				if(objects[n] != null)
				{
					return objects[n];
				}
			}
			return null;
		}
		/// <summary>
		/// Gets the combatant.
		/// </summary>
		/// <returns>The combatant.</returns>
		/// <param name="baseEvent">Base event.</param>
		public List<Combatant> GetCombatant(BaseEvent baseEvent)
		{
			List<Combatant> combatants = null;
			if(this.type == EventObjectType.Actor)
			{
				// Actors supply their combatants directly, while every other source resolves game
				// objects first and then collects the combatants on them through ComponentHelper.
				combatants = ArrayHelper.RemoveAllNull(
					baseEvent.GetActorCombatant(this.aID));
			}
			else if(EventObjectType.Waypoint == this.type)
			{
				combatants = ComponentHelper.GetCombatants(
					baseEvent.GetWaypoint(this.wID));
			}
			else if(EventObjectType.Prefab == this.type)
			{
				combatants = ComponentHelper.GetCombatants(
					baseEvent.GetSpawnedPrefab(this.pID, this.pID2));
			}
			else if(EventObjectType.FoundObjects == this.type)
			{
				combatants = ComponentHelper.GetCombatants(baseEvent.GetFoundObjects(
					this.objectKey.GetValue(baseEvent)));
			}
			else if(EventObjectType.GlobalObjects == this.type)
			{
				combatants = ComponentHelper.GetCombatants(ORK.Game.GetGlobalObjects(
					this.objectKey.GetValue(baseEvent)));
			}
			else if(EventObjectType.SelectedData == this.type)
			{
				combatants = SelectedDataHelper.GetCombatants(
					this.selectedData.GetSelectedData(baseEvent));
			}
			// Same fallback as in GetObject, so the result is never null.
			if(combatants == null)
			{
				combatants = new List<Combatant>();
			}
			return combatants;
		}
		/// <summary>
		/// Gets the first combatant.
		/// </summary>
		/// <returns>The first combatant.</returns>
		/// <param name="baseEvent">Base event.</param>
		public Combatant GetFirstCombatant(BaseEvent baseEvent)
		{
			// Same scan as GetFirstObject, returning null when no combatant is found.
			List<Combatant> combatants = this.GetCombatant(baseEvent);
			for(int n = 0; n < combatants.Count; n++)
			{
				if(combatants[n] != null)
				{
					return combatants[n];
				}
			}
			return null;
		}

		/// <summary>
		/// Gets the information text.
		/// </summary>
		/// <returns>The information text.</returns>
		public string GetInfoText()
		{
			// Builds a label from the fields of the active type, e.g. a prefab with pID 3 and pID2
			// -1 gives "Prefab 3 (ID -1)".
			if (this.type == EventObjectType.Actor)
			{
				return "Actor " + this.aID;
			}
			else if (EventObjectType.Waypoint == this.type)
			{
				return "Waypoint " + this.wID;
			}
			else if (EventObjectType.Prefab == this.type)
			{
				return "Prefab " + this.pID + " (ID " + this.pID2 + ")";
			}
			else if (EventObjectType.FoundObjects == this.type)
			{
				return "Found Objects(" + this.objectKey.GetInfoText() + ")";
			}
			else if (EventObjectType.GlobalObjects == this.type)
			{
				return "Global Objects(" + this.objectKey.GetInfoText() + ")";
			}
			else if (EventObjectType.SelectedData == this.type)
			{
				return "Selected Data(" + this.selectedData.GetInfoText() + ")";
			}
			// Reached only when type matches none of the six cases.
			return "";
		}
	}
}
