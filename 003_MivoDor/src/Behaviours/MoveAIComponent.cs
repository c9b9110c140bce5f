using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using MivoDor.AI;

namespace MivoDor.Behaviours
{
	/// <summary>
	/// Moves a combatant on its own using a move AI: towards or away from a target, along waypoints,
	/// to a point of interest or following its group leader.
	/// </summary>
	public class MoveAIComponent : MonoBehaviour
	{
		/// <summary>
		/// The ID of the used move AI.
		/// </summary>
		public int moveID = 0;

		/// <summary>
		/// The ID of the move AI the component started with.
		/// </summary>
		public int originalMoveID = 0;

		/// <summary>
		/// The settings of the used move AI.
		/// </summary>
		public MoveAISetting settings = null;

		/// <summary>
		/// A blocked move AI doesn't move (e.g. while a shop is open).
		/// </summary>
		public bool blocked = false;

		private MoveAIUseMode useMode = MoveAIUseMode.Auto;

		private Combatant combatant = null;

		private MoveAIMode mode = MoveAIMode.Idle;

		private Combatant targetCombatant = null;

		private GameObject targetObject = null;

		private List<GameObject> waypoints = new List<GameObject>();

		private int waypointIndex = 0;

		private bool randomOrder = false;

		private PointOfInterest pointOfInterest = null;

		private Vector3 targetPosition = Vector3.zero;

		private float checkTimeout = 0;


		/// <summary>
		/// Sets up the move AI.
		/// </summary>
		protected virtual void Start()
		{
			this.originalMoveID = this.moveID;
			if(this.settings == null)
			{
				this.ChangeMoveAI(this.moveID);
			}
		}

		/// <summary>
		/// Changes the used move AI.
		/// </summary>
		/// <param name="id">The ID of the move AI.</param>
		public void ChangeMoveAI(int id)
		{
			this.moveID = id;
			this.settings = ORK.MoveAIs.Get(id);
			if(this.settings != null)
			{
				this.useMode = this.settings.useMode;
			}
		}

		/// <summary>
		/// Gets or sets the use mode of the move AI.
		/// </summary>
		public MoveAIUseMode UseMode
		{
			get { return this.useMode; }
			set { this.useMode = value; }
		}

		/// <summary>
		/// Gets the combatant moved by the move AI.
		/// </summary>
		public Combatant Combatant
		{
			get
			{
				if(this.combatant == null)
				{
					this.combatant = ComponentHelper.GetCombatant(this.gameObject);
				}
				return this.combatant;
			}
		}

		/// <summary>
		/// Gets the current mode of the move AI.
		/// </summary>
		public MoveAIMode Mode
		{
			get { return this.mode; }
		}


		#region Targets
		/// <summary>
		/// Sets a combatant as target.
		/// </summary>
		/// <param name="target">The target combatant.</param>
		/// <param name="mode">How the target is used (e.g. hunt, flee, follow).</param>
		public void SetTarget(Combatant target, MoveAIMode mode)
		{
			this.targetCombatant = target;
			this.targetObject = target != null ? target.GameObject : null;
			this.mode = mode;
			this.checkTimeout = 0;
		}

		/// <summary>
		/// Sets a game object as target.
		/// </summary>
		/// <param name="target">The target object.</param>
		/// <param name="mode">How the target is used (e.g. hunt, flee, follow).</param>
		public void SetTarget(GameObject target, MoveAIMode mode)
		{
			this.targetCombatant = null;
			this.targetObject = target;
			this.mode = mode;
			this.checkTimeout = 0;
		}

		/// <summary>
		/// Removes the target.
		/// </summary>
		/// <param name="keepMode">Keeps the current mode, otherwise the move AI returns to waypoints or idle.</param>
		public void ClearTarget(bool keepMode)
		{
			this.targetCombatant = null;
			this.targetObject = null;
			if(!keepMode)
			{
				this.mode = this.waypoints.Count > 0 ? MoveAIMode.Waypoint : MoveAIMode.Idle;
			}
		}

		/// <summary>
		/// Sets the waypoints the move AI follows when it has no target.
		/// </summary>
		/// <param name="waypoints">The waypoints.</param>
		/// <param name="randomOrder">The waypoints are used in random order.</param>
		public void SetWaypoints(List<GameObject> waypoints, bool randomOrder)
		{
			this.waypoints = waypoints != null ? new List<GameObject>(waypoints) : new List<GameObject>();
			this.randomOrder = randomOrder;
			this.waypointIndex = 0;
			if(this.targetObject == null)
			{
				this.mode = this.waypoints.Count > 0 ? MoveAIMode.Waypoint : MoveAIMode.Idle;
			}
		}

		/// <summary>
		/// Removes the waypoints.
		/// </summary>
		public void ClearWaypoints()
		{
			this.waypoints.Clear();
			this.waypointIndex = 0;
			if(MoveAIMode.Waypoint == this.mode)
			{
				this.mode = MoveAIMode.Idle;
			}
		}

		/// <summary>
		/// Sets the point of interest the move AI moves to when it has no target, null removes it.
		/// </summary>
		/// <param name="poi">The point of interest.</param>
		public void SetPointOfInterest(PointOfInterest poi)
		{
			this.pointOfInterest = poi;
		}

		/// <summary>
		/// Stops the movement: targets, waypoints and the point of interest are removed.
		/// </summary>
		public void Stop()
		{
			this.targetCombatant = null;
			this.targetObject = null;
			this.pointOfInterest = null;
			this.waypoints.Clear();
			this.mode = MoveAIMode.Idle;
			this.StopMovement();
		}
		#endregion


		#region Movement
		/// <summary>
		/// Moves the combatant each frame.
		/// </summary>
		protected virtual void Update()
		{
			if(this.blocked || this.settings == null || !ORK.Game.Running || ORK.Game.Paused ||
				MoveAIUseMode.Idle == this.useMode || ORK.Control.MoveAIBlocked ||
				(this.Combatant != null && (this.Combatant == ORK.Game.ActiveGroup.Leader ||
					!ORK.Battle.CanUseMoveAI(this.Combatant))))
			{
				return;
			}
			float delta = ORK.Game.DeltaMovementTime;
			Vector3 position = this.transform.position;

			// without a target, enemies are detected: hunted, or fled from in flee mode, in caution
			// mode fled from when they're stronger (higher level); in protect mode the enemies
			// detected by the leader are hunted
			if(this.targetObject == null && this.settings.useDetection && this.Combatant != null &&
				MoveAIUseMode.Idle != this.useMode)
			{
				Combatant detecting = MoveAIUseMode.Protect == this.useMode ? this.Combatant.Group.Leader : this.Combatant;
				Combatant detected = detecting != null ? ORK.Game.Combatants.GetNearest(detecting, true, null,
					Consider.Yes, Consider.No, Consider.Ignore, this.settings.Detect) : null;
				if(detected != null)
				{
					this.SetTarget(detected, MoveAIUseMode.Flee == this.useMode ? MoveAIMode.Flee :
						MoveAIUseMode.Protect == this.useMode ? MoveAIMode.Protect :
						MoveAIUseMode.Caution != this.useMode ? MoveAIMode.Hunt :
						this.Combatant.Status.Level < detected.Status.Level ? MoveAIMode.CautionFlee : MoveAIMode.CautionHunt);
				}
			}

			// target position is checked in intervals depending on the distance
			if(this.targetObject != null)
			{
				this.checkTimeout -= delta;
				if(this.checkTimeout <= 0)
				{
					this.targetPosition = this.targetObject.transform.position;
					this.checkTimeout = this.settings.targetPositionCheck.GetInterval(
						Vector3.Distance(position, this.targetPosition));
				}
				if(MoveAIMode.Flee == this.mode || MoveAIMode.CautionFlee == this.mode)
				{
					Vector3 away = position - this.targetPosition;
					this.MoveTo(position + away.normalized * this.settings.runSpeed, this.settings.runSpeed, delta);
				}
				else if(MoveAIMode.Idle != this.mode)
				{
					this.MoveTo(this.targetPosition, this.settings.runSpeed, delta);
				}
			}
			else if(MoveAIMode.Waypoint == this.mode && this.waypoints.Count > 0)
			{
				GameObject waypoint = this.waypoints[this.waypointIndex];
				if(waypoint == null || Vector3.Distance(position, waypoint.transform.position) <= this.settings.stopDistance)
				{
					this.waypointIndex = this.randomOrder ?
						(int)UnityWrapper.Range(0, this.waypoints.Count - 0.001f) :
						(this.waypointIndex + 1) % this.waypoints.Count;
				}
				else
				{
					this.MoveTo(waypoint.transform.position, this.settings.walkSpeed, delta);
				}
			}
			else if(this.pointOfInterest != null)
			{
				this.MoveTo(this.pointOfInterest.transform.position, this.settings.walkSpeed, delta);
			}
			else if(this.settings.followLeader && this.Combatant != null)
			{
				Combatant leader = this.Combatant.Group.Leader;
				if(leader != null && leader != this.Combatant && leader.GameObject != null &&
					Vector3.Distance(position, leader.GameObject.transform.position) > this.settings.followDistance)
				{
					this.MoveTo(leader.GameObject.transform.position, this.settings.runSpeed, delta);
				}
			}
		}

		/// <summary>
		/// Moves towards a position until the stop distance is reached.
		/// </summary>
		/// <param name="destination">The position.</param>
		/// <param name="speed">The speed.</param>
		/// <param name="delta">The movement time of this frame.</param>
		private void MoveTo(Vector3 destination, float speed, float delta)
		{
			Vector3 direction = destination - this.transform.position;
			float distance = direction.magnitude;
			if(distance <= this.settings.stopDistance)
			{
				this.StopMovement();
			}
			else if(MoveComponentType.Default == this.settings.compType)
			{
				float step = Mathf.Min(speed * delta, distance - this.settings.stopDistance);
				this.transform.position = this.transform.position + direction.normalized * step;
			}
			else
			{
				this.CallComponent(this.settings.compSpeedMethod, speed);
				this.CallComponent(this.settings.compPositionMethod, destination);
			}
		}

		private void StopMovement()
		{
			if(this.settings != null && MoveComponentType.Default != this.settings.compType)
			{
				this.CallComponent(this.settings.compStopMethod, null);
			}
		}

		private void CallComponent(string method, object value)
		{
			Component component = ComponentHelper.Get(this.gameObject,
				MoveComponentType.Custom == this.settings.compType ? this.settings.compName : this.settings.compType.ToString());
			if(component != null && method != "")
			{
				MethodInfo info = component.GetType().GetMethod(method);
				if(info != null)
				{
					info.Invoke(component, value != null ? new object[] {value} : new object[0]);
				}
			}
		}
		#endregion
	}
}
