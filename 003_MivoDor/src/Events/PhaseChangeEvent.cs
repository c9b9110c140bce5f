using System.Collections.Generic;
using UnityEngine;

namespace MivoDor.Events
{
	/// <summary>
	/// A phase change event: runs when the phase of a faction starts in 'Phase' battles.
	/// Actors: 0 faction members, 1 camera.
	/// Waypoints: 0 faction member spots (the members' positions), 1 arena.
	/// </summary>
	public class PhaseChangeEvent : BaseEvent
	{
		private int factionID = -1;

		/// <summary>
		/// Creates a new phase change event.
		/// </summary>
		public PhaseChangeEvent()
		{
		}

		/// <summary>
		/// Starts the phase change event.
		/// </summary>
		/// <param name="factionID">The ID of the faction whose phase starts.</param>
		/// <param name="arena">The battle arena.</param>
		/// <param name="finishedCallback">Called when the event ended, can be null.</param>
		public void StartEvent(int factionID, GameObject arena, Notify finishedCallback)
		{
			this.factionID = factionID;
			this.Start(null, arena, null, null, null, false, finishedCallback);
		}

		/// <summary>
		/// Gets the game objects of an actor.
		/// </summary>
		/// <param name="index">The index of the actor.</param>
		public override List<GameObject> GetActorObject(int index)
		{
			if(index == 1)
			{
				List<GameObject> list = new List<GameObject>();
				if(ORK.Game.Camera != null)
				{
					list.Add(ORK.Game.Camera.gameObject);
				}
				return list;
			}
			return BaseBattleEvent.GetObjects(this.GetActorCombatant(index));
		}

		/// <summary>
		/// Gets the combatants of an actor: the faction's members in battle.
		/// </summary>
		/// <param name="index">The index of the actor.</param>
		public override List<Combatant> GetActorCombatant(int index)
		{
			List<Combatant> list = new List<Combatant>();
			if(index == 0)
			{
				List<Combatant> inBattle = ORK.Game.Combatants.GetInBattle();
				for(int i = 0; i < inBattle.Count; i++)
				{
					if(inBattle[i] != null && inBattle[i].Group.FactionID == this.factionID)
					{
						list.Add(inBattle[i]);
					}
				}
			}
			return list;
		}

		/// <summary>
		/// Gets the game objects of a waypoint.
		/// </summary>
		/// <param name="index">The index of the waypoint.</param>
		public override List<GameObject> GetWaypoint(int index)
		{
			if(index == 1)
			{
				List<GameObject> list = new List<GameObject>();
				if(this.eventObject != null)
				{
					list.Add(this.eventObject);
				}
				return list;
			}
			return BaseBattleEvent.GetObjects(this.GetActorCombatant(index));
		}
	}
}
