using System.Collections;
using UnityEngine;
using MivoDor.Events;

namespace MivoDor.Behaviours
{
	/// <summary>
	/// Starts a game event (from a game event asset) when the interaction starts.
	/// The game object is the event object, the starting object (usually the player) the starting object.
	/// </summary>
	public class EventInteraction : BaseInteraction
	{
		/// <summary>
		/// The game event asset.
		/// </summary>
		public ORKGameEvent eventAsset;

		/// <summary>
		/// The objects used for the event's actors.
		/// </summary>
		public Transform[] actor = new Transform[0];

		/// <summary>
		/// The objects used for the event's waypoints.
		/// </summary>
		public Transform[] waypoint = new Transform[0];

		/// <summary>
		/// The prefabs used for the event's prefabs.
		/// </summary>
		public GameObject[] prefab = new GameObject[0];

		/// <summary>
		/// The audio clips used for the event's audio clips.
		/// </summary>
		public AudioClip[] audioClip = new AudioClip[0];

		/// <summary>
		/// An automatically started event is started again after it ended.
		/// </summary>
		public bool repeatExecution = false;

		/// <summary>
		/// The interaction is disabled after the event ended.
		/// </summary>
		public bool deactivateAfter = false;

		/// <summary>
		/// The running event is stopped when the game object is destroyed.
		/// </summary>
		public bool stopOnDestroy = false;

		/// <summary>
		/// The time in seconds before the event starts.
		/// </summary>
		public float timeBefore = 0;

		/// <summary>
		/// The time in seconds after the event ended before the interaction can be used again.
		/// </summary>
		public float timeAfter = 0;

		/// <summary>
		/// The starting object is turned to the event object.
		/// </summary>
		public bool turnToEvent = false;

		/// <summary>
		/// The event object is turned to the starting object.
		/// </summary>
		public bool turnToPlayer = false;

		/// <summary>
		/// The interaction type of the event.
		/// </summary>
		public InteractionType interactionType = InteractionType.Event;


		/// <summary>
		/// The loaded game event.
		/// </summary>
		public GameEvent gameEvent;

		// in-game
		private bool starting = false;

		private float reenableTime = 0;


		/// <summary>
		/// The type of the interaction.
		/// </summary>
		public override InteractionType Type
		{
			get { return this.interactionType; }
		}

		/// <summary>
		/// Loads the game event from the event asset; the scene object lists are fitted to the event.
		/// </summary>
		public void LoadEvent()
		{
			if(this.eventAsset != null)
			{
				this.gameEvent = new GameEvent();
				this.gameEvent.LoadEvent(this.eventAsset);
				System.Array.Resize(ref this.actor, this.gameEvent.actor.Length);
				System.Array.Resize(ref this.waypoint, this.gameEvent.waypoint.Length);
				System.Array.Resize(ref this.prefab, this.gameEvent.prefab.Length);
				System.Array.Resize(ref this.audioClip, this.gameEvent.audioClip.Length);
			}
			else
			{
				this.gameEvent = null;
			}
		}

		/// <summary>
		/// The game event was loaded.
		/// </summary>
		public bool EventFound
		{
			get { return this.gameEvent != null; }
		}

		/// <summary>
		/// Checks if the event can be started (not running or waiting to be used again).
		/// </summary>
		/// <returns><c>true</c> if the event can be started.</returns>
		/// <param name="startingObject">The starting object.</param>
		public override bool CanInteract(GameObject startingObject)
		{
			return !this.starting && Time.time >= this.reenableTime &&
				(this.gameEvent == null || !this.gameEvent.Executing) &&
				base.CanInteract(startingObject);
		}

		/// <summary>
		/// Starts the game event (after the time before).
		/// </summary>
		/// <returns><c>true</c> if the event is started.</returns>
		/// <param name="startingObject">The starting object (the player if null).</param>
		public override bool StartEvent(GameObject startingObject)
		{
			if(this.gameEvent == null)
			{
				this.LoadEvent();
			}
			if(this.gameEvent == null || this.gameEvent.Executing || this.starting)
			{
				return false;
			}
			if(startingObject == null)
			{
				startingObject = ORK.Game.GetPlayer();
			}
			this.starting = true;
			this.Turn(startingObject, this.turnToEvent, this.turnToPlayer);
			if(this.timeBefore > 0)
			{
				this.StartCoroutine(this.StartAfter(startingObject));
			}
			else
			{
				this.DoStart(startingObject);
			}
			return true;
		}

		private IEnumerator StartAfter(GameObject startingObject)
		{
			yield return new WaitForSeconds(this.timeBefore);
			this.DoStart(startingObject);
		}

		private void DoStart(GameObject startingObject)
		{
			this.starting = false;
			this.gameEvent.SetSceneObjects(EventInteraction.GetObjects(this.actor),
				EventInteraction.GetObjects(this.waypoint), this.prefab, this.audioClip);
			SelectedDataHandler selectedData = this.droppedShortcut != null ?
				new SelectedDataHandler(SelectedDataHelper.Action, this.droppedShortcut) : null;
			this.droppedShortcut = null;
			ORK.Control.SetEventBlock(1);
			if(!this.gameEvent.StartEvent(this, this.gameObject, startingObject, selectedData, null, false, null))
			{
				ORK.Control.SetEventBlock(-1);
			}
		}

		private static GameObject[] GetObjects(Transform[] list)
		{
			GameObject[] objects = new GameObject[list.Length];
			for(int i = 0; i < list.Length; i++)
			{
				objects[i] = list[i] != null ? list[i].gameObject : null;
			}
			return objects;
		}

		/// <summary>
		/// Called when the event ended: sets the variables, then repeats, deactivates or waits before the next use.
		/// </summary>
		public override void EventEnded()
		{
			ORK.Control.SetEventBlock(-1);
			this.SetVariables();
			if(this.dontDestroy)
			{
				GameObject.Destroy(this.gameObject);
			}
			else if(EventStartType.Auto == this.startType && this.repeatExecution)
			{
				if(this.isActiveAndEnabled)
				{
					this.StartCoroutine(this.AutoStart());
				}
			}
			else if(this.deactivateAfter)
			{
				this.enabled = false;
			}
			else
			{
				this.reenableTime = Time.time + this.timeAfter;
			}
		}

		/// <summary>
		/// Stops the running event when the game object is destroyed.
		/// </summary>
		protected virtual void OnDestroy()
		{
			if(this.stopOnDestroy && this.gameEvent != null && this.gameEvent.Executing)
			{
				this.gameEvent.StopEvent();
			}
		}
	}
}
