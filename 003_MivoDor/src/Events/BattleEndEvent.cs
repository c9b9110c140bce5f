using System.Collections.Generic;
using UnityEngine;

namespace MivoDor.Events
{
	/// <summary>
	/// A battle end event: runs when a battle ends.
	/// Actors: 0 player group, 1 ally group, 2 enemy group, 3 camera.
	/// Waypoints: 0 player spots, 1 ally spots, 2 enemy spots (the combatants' positions), 3 arena.
	/// </summary>
	public class BattleEndEvent : BaseEvent
	{
		/// <summary>
		/// Creates a new battle end event.
		/// </summary>
		public BattleEndEvent()
		{
		}

		/// <summary>
		/// Starts the battle end event.
		/// </summary>
		/// <param name="arena">The battle arena.</param>
		/// <param name="finishedCallback">Called when the event ended, can be null.</param>
		public void StartEvent(GameObject arena, Notify finishedCallback)
		{
			this.Start(null, arena, null, null, null, false, finishedCallback);
		}

		/// <summary>
		/// Gets the game objects of an actor.
		/// </summary>
		/// <param name="index">The index of the actor.</param>
		public override List<GameObject> GetActorObject(int index)
		{
			if(index == 3)
			{
				List<GameObject> list = new List<GameObject>();
				if(ORK.Game.Camera != null)
				{
					list.Add(ORK.Game.Camera.gameObject);
				}
				return list;
			}
			return BattleStartEvent.GetObjects(BattleStartEvent.GetBattleGroup(index));
		}

		/// <summary>
		/// Gets the combatants of an actor.
		/// </summary>
		/// <param name="index">The index of the actor.</param>
		public override List<Combatant> GetActorCombatant(int index)
		{
			return BattleStartEvent.GetBattleGroup(index);
		}

		/// <summary>
		/// Gets the game objects of a waypoint.
		/// </summary>
		/// <param name="index">The index of the waypoint.</param>
		public override List<GameObject> GetWaypoint(int index)
		{
			if(index == 3)
			{
				List<GameObject> list = new List<GameObject>();
				if(this.eventObject != null)
				{
					list.Add(this.eventObject);
				}
				return list;
			}
			return BattleStartEvent.GetObjects(BattleStartEvent.GetBattleGroup(index));
		}
	}
}
