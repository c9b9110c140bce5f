using System.Collections.Generic;
using UnityEngine;

namespace MivoDor.Events
{
	/// <summary>
	/// What the battle start and battle end events share.
	/// Actors: 0 player group, 1 ally group, 2 enemy group, 3 camera.
	/// Waypoints: 0 player spots, 1 ally spots, 2 enemy spots (the combatants' positions), 3 arena.
	/// </summary>
	public abstract class BaseBattleEvent : BaseEvent
	{
		/// <summary>
		/// Starts the battle event.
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
			return BaseBattleEvent.GetObjects(BaseBattleEvent.GetBattleGroup(index));
		}

		/// <summary>
		/// Gets the combatants of an actor.
		/// </summary>
		/// <param name="index">The index of the actor.</param>
		public override List<Combatant> GetActorCombatant(int index)
		{
			return BaseBattleEvent.GetBattleGroup(index);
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
			return BaseBattleEvent.GetObjects(BaseBattleEvent.GetBattleGroup(index));
		}

		/// <summary>
		/// Gets the combatants in battle of a group: 0 player group, 1 allies (not in the player group), 2 enemies.
		/// </summary>
		/// <param name="index">The index of the group.</param>
		public static List<Combatant> GetBattleGroup(int index)
		{
			List<Combatant> list = new List<Combatant>();
			Combatant leader = ORK.Game.ActiveGroup.Leader;
			if(index == 0)
			{
				list.AddRange(ORK.Game.ActiveGroup.GetBattle());
			}
			else if(index == 1 && leader != null)
			{
				list.AddRange(ORK.Game.Combatants.Get(leader, false, null,
					Consider.No, Consider.Ignore, Consider.Yes, null));
			}
			else if(index == 2 && leader != null)
			{
				list.AddRange(ORK.Game.Combatants.Get(leader, false, null,
					Consider.Yes, Consider.Ignore, Consider.Yes, null));
			}
			list.RemoveAll(delegate(Combatant c) { return c == null; });
			return list;
		}

		/// <summary>
		/// Gets the game objects of combatants.
		/// </summary>
		/// <param name="combatants">The combatants.</param>
		public static List<GameObject> GetObjects(List<Combatant> combatants)
		{
			List<GameObject> list = new List<GameObject>();
			for(int i = 0; i < combatants.Count; i++)
			{
				if(combatants[i].GameObject != null)
				{
					list.Add(combatants[i].GameObject);
				}
			}
			return list;
		}
	}
}
