using System.Collections.Generic;
using UnityEngine;

namespace MivoDor.Events
{
	/// <summary>
	/// A move event: moves an object, the moving object is the only actor and waypoint.
	/// </summary>
	public class MoveEvent : BaseEvent
	{
		/// <summary>
		/// Creates a new move event.
		/// </summary>
		public MoveEvent()
		{
		}

		/// <summary>
		/// Starts the move event for a moving object.
		/// </summary>
		/// <param name="movingObject">The moving object.</param>
		/// <param name="finishedCallback">Called when the event ended, can be null.</param>
		public void StartEvent(GameObject movingObject, Notify finishedCallback)
		{
			this.Start(null, movingObject, movingObject, null, null, false, finishedCallback);
		}

		/// <summary>
		/// Gets the game objects of an actor: the moving object.
		/// </summary>
		/// <param name="index">The index of the actor.</param>
		public override List<GameObject> GetActorObject(int index)
		{
			List<GameObject> list = new List<GameObject>();
			if(index == 0 && this.eventObject != null)
			{
				list.Add(this.eventObject);
			}
			return list;
		}

		/// <summary>
		/// Gets the game objects of a waypoint: the moving object.
		/// </summary>
		/// <param name="index">The index of the waypoint.</param>
		public override List<GameObject> GetWaypoint(int index)
		{
			return this.GetActorObject(index);
		}
	}
}
