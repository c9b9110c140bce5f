using System.Collections;
using UnityEngine;
using MivoDor.Events;

namespace MivoDor.Behaviours
{
	/// <summary>
	/// Base of the interactions: how they are started (interacting, automatically, by key, click,
	/// entering or leaving the trigger) and what they check before starting.
	/// </summary>
	public abstract class BaseInteraction : BaseConditionComponent, IEventStarter
	{
		/// <summary>
		/// How the interaction is started.
		/// </summary>
		public EventStartType startType = EventStartType.Interact;

		/// <summary>
		/// The interaction can also start while the player's control is blocked.
		/// </summary>
		public bool inBlockedControl = false;

		/// <summary>
		/// The time in seconds after which an automatic interaction starts.
		/// </summary>
		public float autoStartAfter = 0;

		/// <summary>
		/// The maximum click distance of the interaction controls is overridden.
		/// </summary>
		public bool overrideClickDistance = false;

		/// <summary>
		/// The maximum distance between player and interaction for clicking (0 = no click, -1 = no limit).
		/// </summary>
		public float maxClickDistance = -1;

		/// <summary>
		/// The player moves to the interaction before it starts (click).
		/// </summary>
		public bool useMoveToInteraction = false;

		/// <summary>
		/// The object the player moves to.
		/// </summary>
		public GameObject destinationObject;

		/// <summary>
		/// The interaction radius is overridden.
		/// </summary>
		public bool overrideInteractionRadius = false;

		/// <summary>
		/// The radius around the interaction the player moves into.
		/// </summary>
		public float interactionRadius = 1;

		/// <summary>
		/// The stop distance is overridden.
		/// </summary>
		public bool overrideStopDistance = false;

		/// <summary>
		/// The distance to the destination at which the player stops.
		/// </summary>
		public float stopDistance = 0.1f;

		/// <summary>
		/// The move speed is overridden.
		/// </summary>
		public bool overrideMoveToSpeed = false;

		/// <summary>
		/// The speed the player moves to the interaction with.
		/// </summary>
		public MoveSpeed moveToSpeed;

		/// <summary>
		/// The input key that starts the interaction (action key).
		/// </summary>
		public int keyToPress = 0;

		/// <summary>
		/// The key only starts the interaction while the starting object is within the trigger.
		/// </summary>
		public bool keyPressInTrigger = true;

		/// <summary>
		/// The key also starts the interaction while the starting object collides with the object.
		/// </summary>
		public bool keyPressWhileColliding = false;

		/// <summary>
		/// The interaction can be started by colliders (not triggers) of the starting object.
		/// </summary>
		public bool startByCollider = true;

		/// <summary>
		/// The interaction can be started by triggers of the starting object.
		/// </summary>
		public bool startByTrigger = true;

		/// <summary>
		/// The root object of a colliding object is used as starting object.
		/// </summary>
		public bool startByRootObject = false;

		/// <summary>
		/// The type of the dropped shortcut that starts the interaction.
		/// </summary>
		public EventDropType dropType = EventDropType.Item;

		/// <summary>
		/// The item that starts the interaction when dropped on it.
		/// </summary>
		public ItemGainSimple dropItem = new ItemGainSimple();

		/// <summary>
		/// The dropped item is consumed.
		/// </summary>
		public bool consumeDrop = true;

		/// <summary>
		/// The ability that starts the interaction when dropped on it.
		/// </summary>
		public AbilitySelection dropAbility = new AbilitySelection();

		/// <summary>
		/// The interaction is started by other objects instead of the player.
		/// </summary>
		public bool useOtherObject = false;

		/// <summary>
		/// The check of other starting objects.
		/// </summary>
		public EventStartObject startObjectCheck;

		/// <summary>
		/// The horizontal plane used for the orientation check.
		/// </summary>
		public HorizontalPlaneOverride horizontalPlane = new HorizontalPlaneOverride();

		/// <summary>
		/// The interaction can be started from the front.
		/// </summary>
		public bool useFront = true;

		/// <summary>
		/// The interaction can be started from the back.
		/// </summary>
		public bool useBack = true;

		/// <summary>
		/// The interaction can be started from the left side.
		/// </summary>
		public bool useLeft = true;

		/// <summary>
		/// The interaction can be started from the right side.
		/// </summary>
		public bool useRight = true;

		/// <summary>
		/// The custom interaction type.
		/// </summary>
		public string customType = "";

		/// <summary>
		/// The scene ID is used to remember the interaction's state in the scene.
		/// </summary>
		public bool useSceneID = true;

		/// <summary>
		/// The scene ID (-1 if not set).
		/// </summary>
		public int sceneID = -1;


		// in-game
		protected GameObject inTrigger;

		protected GameObject colliding;

		protected bool dontDestroy = false;

		/// <summary>
		/// The item or ability dropped on the interaction that starts it (drop start type).
		/// </summary>
		protected IShortcut droppedShortcut;


		/// <summary>
		/// The type of the interaction.
		/// </summary>
		public abstract InteractionType Type
		{
			get;
		}

		/// <summary>
		/// Starts the interaction.
		/// </summary>
		/// <returns><c>true</c> if the interaction started.</returns>
		/// <param name="startingObject">The object that started the interaction (the player if null).</param>
		public abstract bool StartEvent(GameObject startingObject);


		#region Registration
		/// <summary>
		/// Registers the interaction.
		/// </summary>
		protected virtual void OnEnable()
		{
			ORK.Game.Interactions.Add(this);
		}

		/// <summary>
		/// Removes the interaction.
		/// </summary>
		protected virtual void OnDisable()
		{
			this.inTrigger = null;
			this.colliding = null;
			ORK.Game.Interactions.Remove(this);
		}
		#endregion


		#region Start checks
		/// <summary>
		/// Starts auto and instant interactions.
		/// </summary>
		protected override void Start()
		{
			base.Start();
			if(EventStartType.Auto == this.startType ||
				EventStartType.Timed == this.startType)
			{
				this.StartCoroutine(this.AutoStart());
			}
			else if(EventStartType.Instant == this.startType)
			{
				this.CheckStart(ORK.Game.GetPlayer());
			}
		}

		/// <summary>
		/// Starts the interaction after a running scene change and the auto start time.
		/// </summary>
		protected virtual IEnumerator AutoStart()
		{
			while(ORK.Control.ChangingScene)
			{
				yield return null;
			}
			if(this.autoStartAfter > 0)
			{
				yield return new WaitForSeconds(this.autoStartAfter);
			}
			this.CheckStart(ORK.Game.GetPlayer());
		}

		/// <summary>
		/// Starts key press interactions (anywhere, or while the starting object is within the
		/// trigger or collides with the object).
		/// </summary>
		protected virtual void Update()
		{
			if(EventStartType.ActionKey == this.startType &&
				((!this.keyPressInTrigger && !this.keyPressWhileColliding) ||
					(this.keyPressInTrigger && this.inTrigger != null) ||
					(this.keyPressWhileColliding && this.colliding != null)) &&
				ORK.InputKeys.Get(this.keyToPress).GetButton())
			{
				this.CheckStart(this.inTrigger != null ? this.inTrigger :
					(this.colliding != null ? this.colliding : ORK.Game.GetPlayer()));
			}
		}

		/// <summary>
		/// Checks if the interaction can be started by the starting object and starts it.
		/// </summary>
		/// <returns><c>true</c> if the interaction started.</returns>
		/// <param name="startingObject">The starting object.</param>
		public virtual bool CheckStart(GameObject startingObject)
		{
			return this.CanInteract(startingObject) && this.StartEvent(startingObject);
		}

		/// <summary>
		/// Checks if the interaction can be started: enabled, control not blocked, conditions and orientation valid.
		/// </summary>
		/// <returns><c>true</c> if the interaction can be started.</returns>
		/// <param name="startingObject">The starting object.</param>
		public virtual bool CanInteract(GameObject startingObject)
		{
			return this.isActiveAndEnabled &&
				(this.inBlockedControl || (!ORK.Control.Blocked && !ORK.Control.InEvent)) &&
				this.CheckConditions() && this.CheckOrientation(startingObject);
		}

		/// <summary>
		/// The interaction is started by interacting (interact and the 'action or ...' start types).
		/// </summary>
		public bool StartByInteract
		{
			get
			{
				return EventStartType.Interact == this.startType ||
					EventStartType.ActionOrAttack == this.startType ||
					EventStartType.ActionOrAbility == this.startType ||
					EventStartType.ActionOrSkill == this.startType ||
					EventStartType.ActionOrSpellItem == this.startType;
			}
		}

		/// <summary>
		/// Starts the interaction by interacting (interaction controller).
		/// </summary>
		/// <returns><c>true</c> if the interaction started.</returns>
		public virtual bool Interact()
		{
			return this.StartByInteract && this.CheckStart(ORK.Game.GetPlayer());
		}

		/// <summary>
		/// Starts the interaction with an item or ability dropped on it (drop start type), if it's
		/// the item or ability of the drop settings; the dropped item is consumed if set.
		/// </summary>
		/// <returns><c>true</c> if the interaction started.</returns>
		/// <param name="shortcut">The dropped item or ability.</param>
		public virtual bool DropInteract(IShortcut shortcut)
		{
			if(EventStartType.DropItemAbility == this.startType && shortcut != null &&
				(EventDropType.Item == this.dropType ? this.dropItem.CheckDropInteract(shortcut) :
					this.dropAbility.CheckDropInteract(shortcut)))
			{
				this.droppedShortcut = shortcut;
				if(this.CheckStart(ORK.Game.GetPlayer()))
				{
					if(EventDropType.Item == this.dropType && this.consumeDrop)
					{
						this.dropItem.Remove(ORK.Game.ActiveGroup.Leader.Inventory, false, true, true);
					}
					return true;
				}
				this.droppedShortcut = null;
			}
			return false;
		}

		/// <summary>
		/// Checks if an action reaching the interaction (by an active damage dealer) starts it:
		/// attacks (base and counter attacks), abilities (not used as attacks), skills (abilities
		/// and attacks), spells and items (abilities not used as attacks and items), or any of them
		/// (different action).
		/// </summary>
		/// <returns><c>true</c> if the action starts the interaction.</returns>
		/// <param name="action">The action.</param>
		public virtual bool IsStartAction(BaseAction action)
		{
			AbilityAction ability = action as AbilityAction;
			bool attack = ability != null && (ability.Ability.IsBaseAttack || ability.Ability.IsCounterAttack);
			if(EventStartType.ActionOrAttack == this.startType)
			{
				return attack;
			}
			else if(EventStartType.ActionOrAbility == this.startType)
			{
				return ability != null && !attack;
			}
			else if(EventStartType.ActionOrSkill == this.startType)
			{
				return ability != null;
			}
			else if(EventStartType.ActionOrSpellItem == this.startType)
			{
				return (ability != null && !attack) || action is ItemAction;
			}
			return EventStartType.DifferentAction == this.startType &&
				(ability != null || action is ItemAction);
		}

		/// <summary>
		/// Starts the interaction by clicking or touching it (click start type), if the player is within the click distance.
		/// </summary>
		/// <returns><c>true</c> if the interaction started.</returns>
		public virtual bool TouchInteract()
		{
			if(EventStartType.OnClick == this.startType)
			{
				GameObject player = ORK.Game.GetPlayer();
				float distance = this.overrideClickDistance ? this.maxClickDistance : -1;
				if(distance != 0 &&
					(distance < 0 || (player != null &&
						Vector3.Distance(player.transform.position, this.transform.position) <= distance)))
				{
					if(this.useMoveToInteraction && player != null && this.CanInteract(player))
					{
						this.StartCoroutine(this.MoveToInteraction(player));
						return true;
					}
					return this.CheckStart(player);
				}
			}
			return false;
		}

		/// <summary>
		/// Moves the player to the destination object, or into the interaction radius around the
		/// interaction (until the stop distance), as the move to interaction settings say, then
		/// starts the interaction.
		/// </summary>
		/// <param name="player">The player.</param>
		protected virtual IEnumerator MoveToInteraction(GameObject player)
		{
			MoveToInteractionSettings settings = ORK.GameControls.interaction.moveToInteraction;
			float speed = (this.overrideMoveToSpeed && this.moveToSpeed != null ? this.moveToSpeed :
				new MoveSpeed()).GetSpeed(ComponentHelper.GetCombatant(player));
			Vector3 destination = this.destinationObject != null ?
				this.destinationObject.transform.position : this.transform.position;
			float stop = settings.stopDistance;
			if(HorizontalPlaneType.XZ == ORK.GameSettings.horizontalPlane)
			{
				destination.y = player.transform.position.y;
			}
			else
			{
				destination.z = player.transform.position.z;
			}
			if(this.destinationObject == null)
			{
				Vector3 offset = player.transform.position - destination;
				float radius = this.overrideInteractionRadius ? this.interactionRadius : settings.interactionRadius;
				destination += offset.magnitude > radius ? offset.normalized * radius : offset;
				stop = this.overrideStopDistance ? this.stopDistance : settings.stopDistance;
			}
			Component mover = MoveComponentType.Default == settings.compType ? null :
				ComponentHelper.Get(player, MoveComponentType.Custom == settings.compType ?
					settings.compName : settings.compType.ToString());
			while(player != null && Vector3.Distance(player.transform.position, destination) > stop)
			{
				if(mover != null)
				{
					BaseInteraction.Call(mover, settings.compSpeedMethod, speed);
					BaseInteraction.Call(mover, settings.compPositionMethod, destination);
				}
				else
				{
					Vector3 direction = destination - player.transform.position;
					player.transform.position += direction.normalized *
						Mathf.Min(speed * Time.deltaTime, direction.magnitude);
				}
				yield return null;
			}
			if(mover != null)
			{
				BaseInteraction.Call(mover, settings.compStopMethod, null);
			}
			this.CheckStart(player);
		}

		private static void Call(Component component, string method, object value)
		{
			System.Reflection.MethodInfo info = method != "" ? component.GetType().GetMethod(method) : null;
			if(info != null)
			{
				info.Invoke(component, value != null ? new object[] { value } : new object[0]);
			}
		}

		/// <summary>
		/// Checks if the starting object is at an allowed side (front, back, left, right) of the interaction.
		/// </summary>
		/// <returns><c>true</c> if the side is allowed.</returns>
		/// <param name="startingObject">The starting object.</param>
		protected virtual bool CheckOrientation(GameObject startingObject)
		{
			if(startingObject == null ||
				(this.useFront && this.useBack && this.useLeft && this.useRight))
			{
				return true;
			}
			Vector3 local = this.transform.InverseTransformPoint(startingObject.transform.position);
			float forward = HorizontalPlaneType.XY == this.horizontalPlane.Plane ? local.y : local.z;
			if(Mathf.Abs(forward) >= Mathf.Abs(local.x))
			{
				return forward >= 0 ? this.useFront : this.useBack;
			}
			return local.x >= 0 ? this.useRight : this.useLeft;
		}

		/// <summary>
		/// Checks if a colliding object can start the interaction and returns the starting object.
		/// </summary>
		/// <returns>The starting object, or null.</returns>
		/// <param name="other">The colliding object.</param>
		/// <param name="isTrigger">The colliding object is a trigger.</param>
		protected virtual GameObject GetStartingObject(GameObject other, bool isTrigger)
		{
			if((isTrigger && !this.startByTrigger) || (!isTrigger && !this.startByCollider))
			{
				return null;
			}
			GameObject startingObject = this.startByRootObject ? other.transform.root.gameObject : other;
			if(this.useOtherObject)
			{
				return this.startObjectCheck == null || this.startObjectCheck.CheckObject(startingObject) ?
					startingObject : null;
			}
			GameObject player = ORK.Game.GetPlayer();
			return player != null &&
				(startingObject == player || startingObject.transform.root == player.transform.root) ?
				player : null;
		}

		/// <summary>
		/// Turns the starting object to the interaction and/or the interaction to the starting object
		/// (on the horizontal plane).
		/// </summary>
		/// <param name="startingObject">The starting object.</param>
		/// <param name="toEvent">The starting object looks at the interaction.</param>
		/// <param name="toStarter">The interaction looks at the starting object.</param>
		protected void Turn(GameObject startingObject, bool toEvent, bool toStarter)
		{
			if(startingObject != null)
			{
				Vector3 position = this.transform.position;
				Vector3 startPosition = startingObject.transform.position;
				if(toEvent)
				{
					startingObject.transform.LookAt(new Vector3(position.x, startPosition.y, position.z));
				}
				if(toStarter)
				{
					this.transform.LookAt(new Vector3(startPosition.x, position.y, startPosition.z));
				}
			}
		}
		#endregion


		#region Triggers
		/// <summary>
		/// Starts enter interactions and action interactions reached by an active damage dealer,
		/// remembers the starting object for key press interactions.
		/// </summary>
		/// <param name="other">The colliding object.</param>
		protected virtual void TriggerEnter(GameObject other, bool isTrigger)
		{
			GameObject startingObject = this.GetStartingObject(other, isTrigger);
			if(startingObject != null)
			{
				DamageDealer dealer = other.GetComponent<DamageDealer>();
				if(EventStartType.OnEnter == this.startType ||
					(dealer != null && dealer.DamageActive && dealer.Action != null &&
					this.IsStartAction(dealer.Action)))
				{
					this.CheckStart(startingObject);
				}
				else if(EventStartType.ActionKey == this.startType)
				{
					this.inTrigger = startingObject;
				}
			}
		}

		/// <summary>
		/// Starts exit interactions, forgets the starting object for key press interactions.
		/// </summary>
		/// <param name="other">The colliding object.</param>
		protected virtual void TriggerExit(GameObject other, bool isTrigger)
		{
			GameObject startingObject = this.GetStartingObject(other, isTrigger);
			if(startingObject != null)
			{
				if(EventStartType.OnExit == this.startType)
				{
					this.CheckStart(startingObject);
				}
				else if(this.inTrigger == startingObject)
				{
					this.inTrigger = null;
				}
			}
		}

		/// <summary>
		/// Remembers or forgets the starting object colliding with the object for key press interactions.
		/// </summary>
		/// <param name="other">The colliding object.</param>
		/// <param name="enter">The object starts colliding.</param>
		protected virtual void Collide(GameObject other, bool enter)
		{
			GameObject startingObject = this.GetStartingObject(other, false);
			if(startingObject != null && EventStartType.ActionKey == this.startType)
			{
				if(enter)
				{
					this.colliding = startingObject;
				}
				else if(this.colliding == startingObject)
				{
					this.colliding = null;
				}
			}
		}

		void OnCollisionEnter(Collision collision)
		{
			this.Collide(collision.gameObject, true);
		}

		void OnCollisionExit(Collision collision)
		{
			this.Collide(collision.gameObject, false);
		}

		void OnCollisionEnter2D(Collision2D collision)
		{
			this.Collide(collision.gameObject, true);
		}

		void OnCollisionExit2D(Collision2D collision)
		{
			this.Collide(collision.gameObject, false);
		}

		void OnTriggerEnter(Collider other)
		{
			this.TriggerEnter(other.gameObject, other.isTrigger);
		}

		void OnTriggerExit(Collider other)
		{
			this.TriggerExit(other.gameObject, other.isTrigger);
		}

		void OnTriggerEnter2D(Collider2D other)
		{
			this.TriggerEnter(other.gameObject, other.isTrigger);
		}

		void OnTriggerExit2D(Collider2D other)
		{
			this.TriggerExit(other.gameObject, other.isTrigger);
		}
		#endregion


		#region IEventStarter
		/// <summary>
		/// Called when the started event ended.
		/// </summary>
		public virtual void EventEnded()
		{
		}

		/// <summary>
		/// Keeps the game object when a new scene is loaded (while its event runs).
		/// </summary>
		public virtual void DontDestroy()
		{
			this.dontDestroy = true;
			GameObject.DontDestroyOnLoad(this.gameObject);
		}

		/// <summary>
		/// Called when a scene was loaded while the event runs: a kept game object is destroyed
		/// after the event ended.
		/// </summary>
		public virtual void OnSceneLoaded()
		{
		}

		/// <summary>
		/// The game object of the interaction.
		/// </summary>
		public GameObject GameObject
		{
			get { return this.gameObject; }
		}
		#endregion
	}
}
