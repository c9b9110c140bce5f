using System.Collections.Generic;
using UnityEngine;

namespace MivoDor.Events
{
	/// <summary>
	/// A battle event: animates a battle action (ability, item, defend, escape, ...).
	/// Actors: 0 user, 1 target, 2 camera, 3 user group, 4 target groups, 5 all allies, 6 all enemies, 7 all combatants.
	/// Waypoints: 0 user base, 1 target center, 2 battle center, 3 target base, 4 target base center.
	/// </summary>
	public class BattleEvent : BaseEvent
	{
		private BaseAction action = null;

		/// <summary>
		/// Creates a new battle event.
		/// </summary>
		public BattleEvent()
		{
		}

		/// <summary>
		/// Gets the action the event animates.
		/// </summary>
		public BaseAction Action
		{
			get { return this.action; }
		}

		/// <summary>
		/// Starts the battle event for an action.
		/// The event uses the action's selected data and variables.
		/// </summary>
		/// <param name="action">The action.</param>
		/// <param name="finishedCallback">Called when the event ended, can be null.</param>
		public void StartEvent(BaseAction action, Notify finishedCallback)
		{
			this.action = action;
			this.Start(null, action.User != null ? action.User.GameObject : null, null,
				action.SelectedData, action.Variables, false, finishedCallback);
		}

		/// <summary>
		/// Gets the game objects of an actor.
		/// </summary>
		/// <param name="index">The index of the actor.</param>
		public override List<GameObject> GetActorObject(int index)
		{
			List<GameObject> list = new List<GameObject>();
			if(index == 2)
			{
				if(ORK.Game.Camera != null)
				{
					list.Add(ORK.Game.Camera.gameObject);
				}
			}
			else
			{
				List<Combatant> combatants = this.GetActorCombatant(index);
				for(int i = 0; i < combatants.Count; i++)
				{
					if(combatants[i] != null && combatants[i].GameObject != null)
					{
						list.Add(combatants[i].GameObject);
					}
				}
			}
			return list;
		}

		/// <summary>
		/// Gets the combatants of an actor.
		/// </summary>
		/// <param name="index">The index of the actor.</param>
		public override List<Combatant> GetActorCombatant(int index)
		{
			List<Combatant> list = new List<Combatant>();
			if(this.action != null)
			{
				Combatant user = this.action.User;
				// user
				if(index == 0)
				{
					list.Add(user);
				}
				// target
				else if(index == 1)
				{
					list.AddRange(this.action.target);
				}
				// user group
				else if(index == 3)
				{
					if(user != null)
					{
						list.AddRange(user.Group.GetBattle());
					}
				}
				// target groups
				else if(index == 4)
				{
					for(int i = 0; i < this.action.target.Count; i++)
					{
						if(this.action.target[i] != null)
						{
							List<Combatant> group = this.action.target[i].Group.GetBattle();
							for(int j = 0; j < group.Count; j++)
							{
								if(!list.Contains(group[j]))
								{
									list.Add(group[j]);
								}
							}
						}
					}
				}
				// all allies
				else if(index == 5)
				{
					if(user != null)
					{
						list.AddRange(ORK.Game.Combatants.Get(user, true, null,
							Consider.No, Consider.Ignore, Consider.Yes, null));
					}
				}
				// all enemies
				else if(index == 6)
				{
					if(user != null)
					{
						list.AddRange(ORK.Game.Combatants.Get(user, true, null,
							Consider.Yes, Consider.Ignore, Consider.Yes, null));
					}
				}
				// all combatants
				else if(index == 7)
				{
					list.AddRange(ORK.Game.Combatants.GetInBattle());
				}
			}
			list.RemoveAll(delegate(Combatant c) { return c == null; });
			return list;
		}

		/// <summary>
		/// Gets the game objects of a waypoint.
		/// The user base and target base are the combatants' objects, the centers are objects placed at the center.
		/// </summary>
		/// <param name="index">The index of the waypoint.</param>
		public override List<GameObject> GetWaypoint(int index)
		{
			List<GameObject> list = new List<GameObject>();
			if(this.action != null)
			{
				// user base
				if(index == 0)
				{
					list = this.GetActorObject(0);
				}
				// target center
				else if(index == 1)
				{
					list.Add(this.GetCenterObject(this.GetActorObject(1)));
				}
				// battle center
				else if(index == 2)
				{
					list.Add(this.GetCenterObject(this.GetActorObject(7)));
				}
				// target base
				else if(index == 3)
				{
					list = this.GetActorObject(1);
				}
				// target base center
				else if(index == 4)
				{
					list.Add(this.GetCenterObject(this.GetActorObject(1)));
				}
			}
			list.RemoveAll(delegate(GameObject g) { return g == null; });
			return list;
		}

		private GameObject centerObject = null;

		private GameObject GetCenterObject(List<GameObject> list)
		{
			if(list.Count == 0)
			{
				return null;
			}
			Vector3 center = Vector3.zero;
			for(int i = 0; i < list.Count; i++)
			{
				center += list[i].transform.position;
			}
			if(this.centerObject == null)
			{
				this.centerObject = new GameObject("Battle Event Center");
			}
			this.centerObject.transform.position = center / list.Count;
			return this.centerObject;
		}

		/// <summary>
		/// Called when the last step finished: removes the center object.
		/// </summary>
		protected override void Ended()
		{
			if(this.centerObject != null)
			{
				GameObject.Destroy(this.centerObject);
				this.centerObject = null;
			}
			base.Ended();
		}
	}
}
