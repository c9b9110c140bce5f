/*
 * Resolves one actor setting into the game objects an event step acts on. The type picks one
 * source: the event object, a scene search, the object the starter supplied, the player, an active
 * group member, the camera, the starting object, or objects stored under a key in found objects,
 * global objects or selected data. GameEvent.GetActorObject calls GetObjects, passing the
 * starter's object for the actor's index or null. Null entries are removed from the result before
 * it is returned.
 */
using System.Collections.Generic;
using UnityEngine;

namespace MivoDor.Events
{
	/// <summary>
	/// An actor of a game event: a game object or combatant the event's steps use.
	/// </summary>
	public class EventActor : BaseData
	{
		/// <summary>
		/// Only this field picks the branch in GetObjects; the other fields are read only for the
		/// type they are laid out under.
		/// </summary>
		[ORKEditorHelp("Actor Type", "Select what will be used as actor:\n" +
			"- Object: A game object in the scene (the event object, a found object or an object set in the event interaction).\n" +
			"- Player: The player.\n" +
			"- Member: A member of the player group.\n" +
			"- Camera: The camera.\n" +
			"- Starting Object: The object that started the event.\n" +
			"- Found Objects: Objects stored in the event's found objects.\n" +
			"- Global Objects: Objects stored in the global objects.\n" +
			"- Selected Data: Objects stored in the event's selected data.", "")]
		public ActorType type = ActorType.Object;

		/// <summary>
		/// GetObjects checks this before isFindObject, so if both are set the event object is used
		/// and no search runs.
		/// </summary>
		[ORKEditorHelp("Is Event Object", "The object the event runs on is used as actor.", "")]
		[ORKEditorLayout("type", ActorType.Object)]
		public bool isEventObject = false;

		[ORKEditorHelp("Find Object", "The actor is searched in the scene when the event starts.", "")]
		[ORKEditorLayout("isEventObject", false)]
		public bool isFindObject = false;

		/// <summary>
		/// If this is null, an Object actor set to search returns an empty list.
		/// </summary>
		[ORKEditorLayout("isFindObject", true, endCheckGroup = true, endGroups = 3, autoInit = true)]
		public FindObjectSetting findObject;

		/// <summary>
		/// If MemberAt returns null for this index, nothing is added and the actor resolves to an
		/// empty list.
		/// </summary>
		[ORKEditorHelp("Member Index", "The index of the player group member (0 is the leader).", "")]
		[ORKEditorLayout("type", ActorType.Member, endCheckGroup = true)]
		[ORKEditorLimit(0, false)]
		public int memberIndex = 0;

		/// <summary>
		/// Read only by the Found Objects, Global Objects and Selected Data types, and evaluated
		/// against the event on every GetObjects call.
		/// </summary>
		[ORKEditorInfo(labelText = "Object Key")]
		[ORKEditorLayout(new string[] {"type", "type", "type"},
			new object[] {ActorType.FoundObjects, ActorType.GlobalObjects, ActorType.SelectedData},
			needed = Needed.One, endCheckGroup = true, autoInit = true)]
		public EventString objectKey;

		[ORKEditorHelp("Set Name", "Use a defined name for the actor.\n" +
			"If disabled, the combatant's or game object's name is used.", "")]
		[ORKEditorInfo(separator = true)]
		public bool setName = false;

		/// <summary>
		/// GameEvent.GetActorName reads this at the current language index and falls back to the
		/// base name when the array is too short.
		/// </summary>
		[ORKEditorHelp("Name", "The name of the actor.", "")]
		[ORKEditorInfo(isTextArea = false, expandWidth = true)]
		[ORKEditorLayout("setName", true, endCheckGroup = true, autoInit = true)]
		public string[] actorName;


		/// <summary>
		/// Gets the actor's game objects.
		/// </summary>
		/// <param name="gameEvent">The game event.</param>
		/// <param name="sceneObject">The object set for this actor by the starter, used by 'Object' actors.</param>
		public List<GameObject> GetObjects(GameEvent gameEvent, GameObject sceneObject)
		{
			List<GameObject> list = new List<GameObject>();
			if(ActorType.Object == this.type)
			{
				if(this.isEventObject)
				{
					list.Add(gameEvent.EventObject);
				}
				else if(this.isFindObject)
				{
					if(this.findObject != null)
					{
						list.AddRange(this.findObject.Find(gameEvent.EventObject));
					}
				}
				else
				{
					// The caller passes null when it has no object at the actor's index; the null
					// filter at the end drops it.
					list.Add(sceneObject);
				}
			}
			else if(ActorType.Player == this.type)
			{
				list.Add(ORK.Game.GetPlayer());
			}
			else if(ActorType.Member == this.type)
			{
				Combatant member = ORK.Game.ActiveGroup.MemberAt(this.memberIndex);
				if(member != null)
				{
					list.Add(member.GameObject);
				}
			}
			else if(ActorType.Camera == this.type)
			{
				if(ORK.Game.Camera != null)
				{
					list.Add(ORK.Game.Camera.gameObject);
				}
			}
			else if(ActorType.StartingObject == this.type)
			{
				list.Add(gameEvent.StartingObject);
			}
			else if(ActorType.FoundObjects == this.type)
			{
				list.AddRange(gameEvent.GetFoundObjects(this.objectKey.GetValue(gameEvent)));
			}
			else if(ActorType.GlobalObjects == this.type)
			{
				list.AddRange(ORK.Game.GetGlobalObjects(this.objectKey.GetValue(gameEvent)));
			}
			else if(ActorType.SelectedData == this.type)
			{
				list.AddRange(SelectedDataHelper.GetGameObjects(
					gameEvent.SelectedData.Get(this.objectKey.GetValue(gameEvent))));
			}
			// Unity's overloaded == also matches destroyed objects, so both unset and destroyed
			// entries are removed. When nothing resolves, callers get an empty list, never null.
			list.RemoveAll(delegate(GameObject g) { return g == null; });
			return list;
		}
	}
}
