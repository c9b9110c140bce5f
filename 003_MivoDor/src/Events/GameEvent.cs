using System.Collections.Generic;
using UnityEngine;

namespace MivoDor.Events
{
	/// <summary>
	/// A game event: runs its steps in the game world, using actors, waypoints, prefabs and audio clips.
	/// </summary>
	public class GameEvent : BaseEvent
	{
		[ORKEditorArray(false, "Add Actor", "Adds an actor to the event.", "",
			"Remove", "Removes this actor from the event.", "", isCopy = true, isMove = true,
			foldout = true, foldoutText = new string[] {"Actor", "Define the actor that will be used.", ""})]
		[ORKEditorInfo(labelText = "Actors")]
		public EventActor[] actor = new EventActor[0];

		[ORKEditorArray(false, "Add Waypoint", "Adds a waypoint to the event.", "",
			"Remove", "Removes this waypoint from the event.", "", isCopy = true, isMove = true,
			foldout = true, foldoutText = new string[] {"Waypoint", "Define the waypoint that will be used.", ""})]
		[ORKEditorInfo(separator = true, labelText = "Waypoints")]
		public EventWaypoint[] waypoint = new EventWaypoint[0];


		// runtime
		private GameObject[] actorObject = new GameObject[0];

		private GameObject[] waypointObject = new GameObject[0];

		private GameObject[] prefabObject = new GameObject[0];

		private AudioClip[] audioClipObject = new AudioClip[0];

		private int teleportID = -1;


		/// <summary>
		/// Creates a new game event.
		/// </summary>
		public GameEvent()
		{
		}


		#region Start
		/// <summary>
		/// Sets the scene objects a starter uses for the event's actors, waypoints, prefabs and audio clips.
		/// Actors of type 'Object' that are neither the event object nor searched use the actor object at their index,
		/// waypoints that aren't searched use the waypoint object at their index.
		/// Prefabs and audio clip objects replace the event's own (null keeps the event's own).
		/// </summary>
		/// <param name="actors">The actor objects, can be null.</param>
		/// <param name="waypoints">The waypoint objects, can be null.</param>
		/// <param name="prefabs">The prefabs, can be null.</param>
		/// <param name="audioClips">The audio clips, can be null.</param>
		public void SetSceneObjects(GameObject[] actors, GameObject[] waypoints, GameObject[] prefabs, AudioClip[] audioClips)
		{
			this.actorObject = actors != null ? actors : new GameObject[0];
			this.waypointObject = waypoints != null ? waypoints : new GameObject[0];
			this.prefabObject = prefabs != null ? prefabs : new GameObject[0];
			this.audioClipObject = audioClips != null ? audioClips : new AudioClip[0];
		}

		/// <summary>
		/// Starts the game event.
		/// </summary>
		/// <param name="starter">The starter that is notified when the event ended, can be null.</param>
		/// <param name="eventObject">The object the event runs on: a game object, component or combatant, can be null.</param>
		/// <param name="startingObject">The object that started the event: a game object, component or combatant, can be null.</param>
		/// <param name="selectedData">The selected data, null creates new selected data.</param>
		/// <param name="localVariables">The local variables, null creates new local variables.</param>
		/// <param name="inPause">Waiting times also pass while the game is paused.</param>
		/// <param name="finishedCallback">Called when the event ended, can be null.</param>
		/// <returns><c>true</c> if the event started, <c>false</c> if it's already running.</returns>
		public bool StartEvent(IEventStarter starter, object eventObject, object startingObject,
			SelectedDataHandler selectedData, VariableHandler localVariables, bool inPause, Notify finishedCallback)
		{
			if(!this.executing)
			{
				this.teleportID = -1;
				this.Start(starter, GameEvent.GetGameObject(eventObject), GameEvent.GetGameObject(startingObject),
					selectedData, localVariables, inPause, finishedCallback);
				return true;
			}
			return false;
		}

		/// <summary>
		/// Gets the game object of a game object, component or combatant.
		/// </summary>
		/// <param name="value">The object.</param>
		public static GameObject GetGameObject(object value)
		{
			if(value is GameObject)
			{
				return (GameObject)value;
			}
			else if(value is Component)
			{
				return ((Component)value).gameObject;
			}
			else if(value is Combatant)
			{
				return ((Combatant)value).GameObject;
			}
			return null;
		}

		/// <summary>
		/// Gets the object the event runs on.
		/// </summary>
		public GameObject EventObject
		{
			get { return this.eventObject; }
		}

		/// <summary>
		/// Gets the object that started the event.
		/// </summary>
		public GameObject StartingObject
		{
			get { return this.startingObject; }
		}

		/// <summary>
		/// Sets the teleport that is used after the event ended.
		/// </summary>
		/// <param name="id">The ID of the teleport.</param>
		public void SetTeleportID(int id)
		{
			this.teleportID = id;
		}

		/// <summary>
		/// Called when a shop the event opened was closed: the event continues.
		/// </summary>
		/// <param name="transactionHappened">Whether anything was bought or sold.</param>
		public void CloseShop(bool transactionHappened)
		{
			this.EventEnded();
		}

		/// <summary>
		/// Called when the last step finished: uses the teleport set by the event.
		/// </summary>
		protected override void Ended()
		{
			int teleport = this.teleportID;
			this.teleportID = -1;
			base.Ended();
			if(teleport >= 0 && teleport < ORK.Teleports.Count)
			{
				ORK.Teleports.Get(teleport).Use();
			}
		}
		#endregion


		#region Actors and objects
		/// <summary>
		/// Gets the game objects of an actor.
		/// </summary>
		/// <param name="index">The index of the actor.</param>
		public override List<GameObject> GetActorObject(int index)
		{
			if(index >= 0 && index < this.actor.Length)
			{
				return this.actor[index].GetObjects(this,
					index < this.actorObject.Length ? this.actorObject[index] : null);
			}
			return new List<GameObject>();
		}

		/// <summary>
		/// Gets the name of an actor: the actor's defined name or the first combatant's or object's name.
		/// </summary>
		/// <param name="index">The index of the actor.</param>
		public override string GetActorName(int index)
		{
			if(index >= 0 && index < this.actor.Length &&
				this.actor[index].setName && this.actor[index].actorName != null &&
				ORK.Game.Language < this.actor[index].actorName.Length)
			{
				return this.actor[index].actorName[ORK.Game.Language];
			}
			return base.GetActorName(index);
		}

		/// <summary>
		/// Gets the game objects of a waypoint.
		/// </summary>
		/// <param name="index">The index of the waypoint.</param>
		public override List<GameObject> GetWaypoint(int index)
		{
			if(index >= 0 && index < this.waypoint.Length)
			{
				return this.waypoint[index].GetObjects(this,
					index < this.waypointObject.Length ? this.waypointObject[index] : null);
			}
			return new List<GameObject>();
		}

		/// <summary>
		/// Gets a prefab of the event: the starter's prefab or the event's own.
		/// </summary>
		/// <param name="index">The index of the prefab.</param>
		public override GameObject GetPrefab(int index)
		{
			if(index >= 0 && index < this.prefabObject.Length &&
				this.prefabObject[index] != null)
			{
				return this.prefabObject[index];
			}
			return base.GetPrefab(index);
		}

		/// <summary>
		/// Gets an audio clip of the event: the starter's audio clip or the event's own.
		/// </summary>
		/// <param name="index">The index of the audio clip.</param>
		public override AudioClip GetAudioClip(int index)
		{
			if(index >= 0 && index < this.audioClipObject.Length &&
				this.audioClipObject[index] != null)
			{
				return this.audioClipObject[index];
			}
			return base.GetAudioClip(index);
		}
		#endregion
	}
}
