using System.Collections.Generic;
using UnityEngine;
using MivoDor.Behaviours;

namespace MivoDor
{
	/// <summary>
	/// The battle handler: the running battle, its combatants, the active battle system, the
	/// actions queued and performed, and the end of the battle with its gains.
	/// </summary>
	public class Battle
	{
		private BattleSettings settings;

		private BattleSystemSettings systemSettings;

		private BattleTargetSettings targetSettings;

		private BattleCameraSettings cameraSettings;

		private BattleLoot loot = new BattleLoot();

		private BaseBattleSystem system;

		private BattleSystemType type = BattleSystemType.TurnBased;

		private bool running = false;

		private bool realTimeArea = false;

		private bool canEscape = true;

		private bool cancelEnd = false;

		private BattleOutcome outcome = BattleOutcome.None;

		private List<Combatant> combatants = new List<Combatant>();

		private List<BaseAction> actions = new List<BaseAction>();

		private List<Combatant> deadHandled = new List<Combatant>();

		private BaseAction performing;

		private List<Combatant> menuUsers = new List<Combatant>();

		private int menuUserIndex = 0;

		private int turn = 0;

		private int playerActionsBlock = 0;

		private int playerMaxBattleGroupSize = 3;

		private int playerMaxBattleReserveSize = 0;

		private BattleGridComponent grid;

		private GameObject cameraLook;

		private Combatant cursorOverCombatant;

		/// <summary>
		/// The combatant the cursor is over (target selection). Hovering a combatant in battle
		/// resets the preview blinking to start with the current values, if the preview settings say so.
		/// </summary>
		public Combatant CursorOverCombatant
		{
			get { return this.cursorOverCombatant; }
			set
			{
				if(this.cursorOverCombatant != value)
				{
					this.cursorOverCombatant = value;
					if(value != null && value.Battle.InBattle && ORK.GUI.Settings.preview.blinkPreview &&
						ORK.GUI.Settings.preview.blinkTargetCursorOverReset)
					{
						ORK.GUI.Tooltip.PreviewBlinkVisible = false;
					}
				}
			}
		}

		/// <summary>
		/// Called when a battle starts.
		/// </summary>
		public event Notify BattleStarted;

		/// <summary>
		/// Called when a battle ends.
		/// </summary>
		public event Notify BattleEnded;

		/// <summary>
		/// Called when the battle system changes.
		/// </summary>
		public event Notify SystemChanged;

		/// <summary>
		/// Called when a combatant joins the battle.
		/// </summary>
		public event NotifyCombatant CombatantJoined;

		/// <summary>
		/// Called when a combatant leaves the battle.
		/// </summary>
		public event NotifyCombatant CombatantRemoved;

		/// <summary>
		/// Called when a combatant's turn starts.
		/// </summary>
		public event NotifyCombatant LatestTurn;

		/// <summary>
		/// Called when an enemy of the player group is killed.
		/// </summary>
		public event NotifyCombatant EnemyKilled;

		private Battle()
		{
		}

		/// <summary>
		/// Creates the battle handler with the project's settings.
		/// </summary>
		/// <returns>The battle handler.</returns>
		public static Battle Instance()
		{
			Battle battle = new Battle();
			battle.SetSettings();
			battle.ClearBattle();
			return battle;
		}

		/// <summary>
		/// Takes the battle settings of the loaded project.
		/// </summary>
		public void SetSettings()
		{
			this.settings = ORK.BattleSettings;
			this.systemSettings = ORK.BattleSystem;
			this.targetSettings = ORK.TargetSettings;
			this.cameraSettings = ORK.BattleCamera;
			if(ORK.GameSettings != null && ORK.GameSettings.playerGroup != null)
			{
				this.playerMaxBattleGroupSize = ORK.GameSettings.playerGroup.maxBattleGroup;
				this.playerMaxBattleReserveSize = ORK.GameSettings.playerGroup.maxBattleReserve;
			}
		}


		/************************************************************************************************
		============================================ Settings ============================================
		************************************************************************************************/

		/// <summary>
		/// Gets the battle settings.
		/// </summary>
		public BattleSettings Settings
		{
			get { return this.settings; }
		}

		/// <summary>
		/// Gets the battle system settings.
		/// </summary>
		public BattleSystemSettings SystemSettings
		{
			get { return this.systemSettings; }
		}

		/// <summary>
		/// Gets the target settings.
		/// </summary>
		public BattleTargetSettings TargetSettings
		{
			get { return this.targetSettings; }
		}

		/// <summary>
		/// Gets the battle camera settings.
		/// </summary>
		public BattleCameraSettings CameraSettings
		{
			get { return this.cameraSettings; }
		}

		/// <summary>
		/// Gets the gains (loot, experience) collected in battle.
		/// </summary>
		public BattleLoot Loot
		{
			get { return this.loot; }
		}

		/// <summary>
		/// Gets or sets the battle grid of the running battle.
		/// </summary>
		public BattleGridComponent Grid
		{
			get { return this.grid; }
			set { this.grid = value; }
		}


		/************************************************************************************************
		============================================ State ===============================================
		************************************************************************************************/

		/// <summary>
		/// Gets the running battle system, <c>null</c> if no battle runs.
		/// </summary>
		public BaseBattleSystem System
		{
			get { return this.system; }
		}

		/// <summary>
		/// Gets the battle system type of the running (or last) battle.
		/// </summary>
		public BattleSystemType Type
		{
			get { return this.type; }
		}

		/// <summary>
		/// Gets the outcome of the last battle.
		/// </summary>
		public BattleOutcome Outcome
		{
			get { return this.outcome; }
		}

		/// <summary>
		/// Gets the current turn of the battle; passed turns count down the temporary grid cell events.
		/// </summary>
		public int Turn
		{
			get { return this.turn; }
			set
			{
				if(this.turn > 0 && value > this.turn)
				{
					this.TickCellEvents(EndAfter.Turn, value - this.turn);
				}
				this.turn = value;
			}
		}

		/// <summary>
		/// Gets or sets if the player group can escape the battle.
		/// </summary>
		public bool CanEscape
		{
			get { return this.canEscape; }
			set { this.canEscape = value; }
		}

		/// <summary>
		/// Gets or sets the maximum size of the player's battle group.
		/// </summary>
		public int PlayerMaxBattleGroupSize
		{
			get { return this.playerMaxBattleGroupSize; }
			set { this.playerMaxBattleGroupSize = value; }
		}

		/// <summary>
		/// Gets or sets the maximum size of the player's battle reserve.
		/// </summary>
		public int PlayerMaxBattleReserveSize
		{
			get { return this.playerMaxBattleReserveSize; }
			set { this.playerMaxBattleReserveSize = value; }
		}

		/// <summary>
		/// Gets the combatants in the battle.
		/// </summary>
		public List<Combatant> Combatants
		{
			get { return this.combatants; }
		}

		/// <summary>
		/// Gets the action that is performed.
		/// </summary>
		public BaseAction PerformingAction
		{
			get { return this.performing; }
		}

		/// <summary>
		/// Gets the combatant that is choosing an action in the battle menu.
		/// </summary>
		public Combatant SelectingCombatant
		{
			get { return this.GetMenuUser(); }
		}

		/// <summary>
		/// Gets if a battle menu is open.
		/// </summary>
		public bool MenuActive
		{
			get
			{
				Combatant user = this.GetMenuUser();
				return user != null && user.Battle.BattleMenu != null && user.Battle.BattleMenu.IsOpen;
			}
		}

		/// <summary>
		/// Gets the number of combatants waiting in a battle menu.
		/// </summary>
		public int MenuCount
		{
			get { return this.menuUsers.Count; }
		}

		/// <summary>
		/// Checks if a battle is running.
		/// </summary>
		/// <returns><c>true</c> if a battle is running.</returns>
		public bool IsBattleRunning()
		{
			return this.running;
		}

		/// <summary>
		/// Checks if the running battle is turn based.
		/// </summary>
		/// <returns><c>true</c> if turn based.</returns>
		public bool IsTurnBased()
		{
			return this.system != null && BattleSystemType.TurnBased == this.type;
		}

		/// <summary>
		/// Checks if the running battle is active time.
		/// </summary>
		/// <returns><c>true</c> if active time.</returns>
		public bool IsActiveTime()
		{
			return this.system != null && BattleSystemType.ActiveTime == this.type;
		}

		/// <summary>
		/// Checks if the running battle is real time.
		/// </summary>
		/// <returns><c>true</c> if real time.</returns>
		public bool IsRealTime()
		{
			return this.system != null && BattleSystemType.RealTime == this.type;
		}

		/// <summary>
		/// Checks if the running battle is a phase battle.
		/// </summary>
		/// <returns><c>true</c> if phase.</returns>
		public bool IsPhase()
		{
			return this.system != null && BattleSystemType.Phase == this.type;
		}

		/// <summary>
		/// Checks if the running battle is a real time battle area (combatants join when they come near).
		/// </summary>
		/// <returns><c>true</c> if a real time battle area is running.</returns>
		public bool IsRealTimeArea()
		{
			return this.running && this.realTimeArea;
		}

		/// <summary>
		/// Checks if the move AI can be used by a combatant.
		/// </summary>
		/// <returns><c>true</c> if the combatant can use the move AI.</returns>
		/// <param name="combatant">The combatant.</param>
		public bool CanUseMoveAI(Combatant combatant)
		{
			return combatant != null && !combatant.Status.IsDead && this.grid == null &&
				((!combatant.Battle.InBattle && ORK.BattleSystem.fieldMode.useMoveAI) || this.IsRealTime() ||
				(this.system != null && this.system.UseMoveAI()));
		}


		/************************************************************************************************
		============================================ Start ===============================================
		************************************************************************************************/

		/// <summary>
		/// Starts a battle of the player's battle group against combatants.
		/// </summary>
		/// <param name="battleType">The battle system.</param>
		/// <param name="enemies">The combatants fighting the player group.</param>
		public void StartBattle(BattleSystemType battleType, List<Combatant> enemies)
		{
			this.StartBattle(battleType, enemies, false);
		}

		/// <summary>
		/// Starts a battle of the player's battle group against combatants.
		/// </summary>
		/// <param name="battleType">The battle system.</param>
		/// <param name="enemies">The combatants fighting the player group.</param>
		/// <param name="isRealTimeArea">The battle is a real time battle area.</param>
		public void StartBattle(BattleSystemType battleType, List<Combatant> enemies, bool isRealTimeArea)
		{
			if(this.running)
			{
				if(enemies != null)
				{
					for(int i = 0; i < enemies.Count; i++)
					{
						this.Join(enemies[i]);
					}
				}
				return;
			}
			this.ClearBattle();
			this.type = battleType;
			this.system = this.systemSettings.GetSystem(battleType);
			this.realTimeArea = isRealTimeArea;
			this.running = true;
			this.outcome = BattleOutcome.None;
			this.turn = 0;

			List<Combatant> players = ORK.Game.ActiveGroup.GetBattle();
			for(int i = 0; i < players.Count; i++)
			{
				this.AddCombatant(players[i]);
			}
			if(enemies != null)
			{
				for(int i = 0; i < enemies.Count; i++)
				{
					this.AddCombatant(enemies[i]);
				}
			}

			if(this.SystemChanged != null)
			{
				this.SystemChanged();
			}
			if(this.BattleStarted != null)
			{
				this.BattleStarted();
			}
			this.system.StartBattle(this.combatants);
		}

		private void AddCombatant(Combatant combatant)
		{
			if(combatant != null && !this.combatants.Contains(combatant))
			{
				this.combatants.Add(combatant);
				combatant.Battle.StartBattle();
				ORK.Game.Bestiary.Encounter(combatant);
				if(this.CombatantJoined != null)
				{
					this.CombatantJoined(combatant);
				}
			}
		}

		/// <summary>
		/// A combatant joins the running battle.
		/// </summary>
		/// <param name="combatant">The combatant.</param>
		public void Join(Combatant combatant)
		{
			if(this.running && combatant != null && !this.combatants.Contains(combatant))
			{
				this.AddCombatant(combatant);
				if(this.system != null)
				{
					this.system.CombatantJoined(combatant);
				}
			}
		}

		/// <summary>
		/// A combatant leaves the running battle.
		/// </summary>
		/// <param name="combatant">The combatant.</param>
		public void RemoveCombatant(Combatant combatant)
		{
			if(combatant != null && this.combatants.Remove(combatant))
			{
				this.menuUsers.Remove(combatant);
				for(int i = 0; i < this.actions.Count; i++)
				{
					if(this.actions[i].User == combatant)
					{
						this.actions.RemoveAt(i--);
					}
				}
				if(this.system != null)
				{
					this.system.RemoveFromOrder(combatant);
				}
				ORK.Game.Combatants.RemoveInBattle(combatant);
				combatant.Battle.EndBattle();
				if(this.CombatantRemoved != null)
				{
					this.CombatantRemoved(combatant);
				}
			}
		}


		/************************************************************************************************
		============================================ Actions =============================================
		************************************************************************************************/

		/// <summary>
		/// Adds an action of a combatant to the battle; the battle system performs it.
		/// </summary>
		/// <param name="action">The action.</param>
		/// <param name="first">The action is performed before other queued actions.</param>
		public void AddAction(BaseAction action, bool first)
		{
			if(action != null && this.running)
			{
				this.menuUsers.Remove(action.User);
				if(first)
				{
					this.actions.Insert(0, action);
				}
				else
				{
					this.actions.Add(action);
				}
				this.system.ActionAdded(action);
			}
		}

		/// <summary>
		/// A combatant didn't choose an action; the battle system goes on.
		/// </summary>
		/// <param name="combatant">The combatant.</param>
		public void ActionSkipped(Combatant combatant)
		{
			this.menuUsers.Remove(combatant);
			if(this.running && this.system != null)
			{
				this.system.ActionSkipped(combatant);
			}
		}

		/// <summary>
		/// Checks if an action is queued or performed.
		/// </summary>
		/// <returns><c>true</c> if an action is queued or performed.</returns>
		public bool HasActions()
		{
			return this.actions.Count > 0 || this.performing != null;
		}

		/// <summary>
		/// Performs the next queued action, if no action is performed.
		/// </summary>
		/// <returns><c>true</c> if an action was started.</returns>
		public bool PerformNextAction()
		{
			while(this.running && this.performing == null && this.actions.Count > 0)
			{
				BaseAction action = this.actions[0];
				this.actions.RemoveAt(0);
				if(action.User != null && this.combatants.Contains(action.User) && action.CanUse())
				{
					if(!action.TargetNone() && !action.InRange())
					{
						action.SetRandomTarget();
					}
					this.performing = action;
					action.User.Actions.Perform(action, () => this.ActionFinished(action));
					return true;
				}
				else if(action.User != null)
				{
					action.User.Actions.ActionState = CombatantActions.ActionStateType.None;
					this.system.ActionFinished(action);
				}
			}
			return false;
		}

		private void ActionFinished(BaseAction action)
		{
			if(this.performing == action)
			{
				this.performing = null;
			}
			this.CheckDeaths();
			if(this.running)
			{
				if(!this.CheckBattleEnd())
				{
					this.system.ActionFinished(action);
				}
			}
		}

		/// <summary>
		/// A combatant in battle chooses its action through its AI: the battle AIs of its equipped
		/// AI behaviours, then its own battle AIs, else its base attack on a random enemy (unless its
		/// AI rulesets block it).
		/// </summary>
		/// <returns><c>true</c> if an action was added.</returns>
		/// <param name="combatant">The combatant.</param>
		public bool ChooseAIAction(Combatant combatant)
		{
			List<Combatant> allies = new List<Combatant>();
			List<Combatant> enemies = new List<Combatant>();
			for(int i = 0; i < this.combatants.Count; i++)
			{
				if(!this.combatants[i].Status.IsDead)
				{
					if(combatant.IsEnemy(this.combatants[i]))
					{
						enemies.Add(this.combatants[i]);
					}
					else
					{
						allies.Add(this.combatants[i]);
					}
				}
			}
			MivoDor.AI.BattleAICall call = new MivoDor.AI.BattleAICall(combatant, allies, enemies);
			for(int i = 0; i < combatant.AI.AIBehaviourSlot.Length; i++)
			{
				if(combatant.AI.AIBehaviourSlot[i].Equipped)
				{
					BaseAction aiAction = combatant.AI.AIBehaviourSlot[i].AIBehaviour.Setting.GetAction(call);
					if(aiAction != null)
					{
						combatant.Actions.AddAccess(aiAction);
						return true;
					}
				}
			}
			for(int i = 0; i < combatant.Setting.battleAIID.Length; i++)
			{
				BaseAction aiAction = ORK.BattleAIs.Get(combatant.Setting.battleAIID[i]).GetAction(call);
				if(aiAction != null)
				{
					combatant.Actions.AddAccess(aiAction);
					return true;
				}
			}
			AbilityShortcut attack = combatant.Abilities.GetCurrentBaseAttack();
			if(attack != null)
			{
				AbilityAction action = new AbilityAction(combatant, attack);
				if(combatant.AI.CanUseAction(action) &&
					action.AutoTarget(null, allies, enemies) && action.target.Count > 0)
				{
					combatant.Actions.AddAccess(action);
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Opens the battle menu of a combatant controlled by the player.
		/// </summary>
		/// <param name="combatant">The combatant.</param>
		public void AddMenuUser(Combatant combatant)
		{
			if(!this.menuUsers.Contains(combatant))
			{
				this.menuUsers.Add(combatant);
			}
			if(this.LatestTurn != null)
			{
				this.LatestTurn(combatant);
			}
		}

		/// <summary>
		/// Gets the combatant that chooses in the battle menu.
		/// </summary>
		/// <returns>The combatant, or <c>null</c>.</returns>
		public Combatant GetMenuUser()
		{
			if(this.menuUsers.Count > 0)
			{
				if(this.menuUserIndex < 0 || this.menuUserIndex >= this.menuUsers.Count)
				{
					this.menuUserIndex = 0;
				}
				return this.menuUsers[this.menuUserIndex];
			}
			return null;
		}

		/// <summary>
		/// Switches the battle menu to another waiting combatant.
		/// </summary>
		/// <param name="change">The index change.</param>
		public void ChangeMenuUserIndex(int change)
		{
			if(this.menuUsers.Count > 1)
			{
				Combatant old = this.GetMenuUser();
				if(old != null)
				{
					old.Battle.EndBattleMenu(false);
				}
				this.menuUserIndex = (this.menuUserIndex + change + this.menuUsers.Count) % this.menuUsers.Count;
				Combatant user = this.GetMenuUser();
				if(user != null && user.Battle.BattleMenu != null)
				{
					user.Battle.BattleMenu.Show(true);
				}
			}
		}

		/// <summary>
		/// Changes the level of the ability selected in the battle menu.
		/// </summary>
		/// <param name="change">The level change.</param>
		public void ChangeMenuAbilityLevel(int change)
		{
			Combatant user = this.GetMenuUser();
			if(user != null && user.Battle.BattleMenu != null)
			{
				user.Battle.BattleMenu.ChangeAbilityLevel(change);
			}
		}

		/// <summary>
		/// Handles a click on a combatant (e.g. a HUD): selects it as target in the open battle menu.
		/// </summary>
		/// <returns><c>true</c> if the click was used.</returns>
		/// <param name="combatant">The clicked combatant.</param>
		public bool CombatantClicked(Combatant combatant)
		{
			Combatant user = this.GetMenuUser();
			if(user != null && user.Battle.BattleMenu != null && user.Battle.BattleMenu.IsOpen)
			{
				return user.Battle.BattleMenu.CombatantClicked(combatant);
			}
			else if(this.IsPhase())
			{
				return this.systemSettings.phase.CombatantClicked(combatant);
			}
			return false;
		}

		/// <summary>
		/// Counts how many player combatants are in action; while any is, others wait (active time).
		/// </summary>
		/// <param name="change">The count change.</param>
		public void DoPlayerActionsBlock(int change)
		{
			this.playerActionsBlock += change;
			if(this.playerActionsBlock < 0)
			{
				this.playerActionsBlock = 0;
			}
		}

		/// <summary>
		/// Gets if player combatants are in action.
		/// </summary>
		public bool PlayerActionsBlocked
		{
			get { return this.playerActionsBlock > 0; }
		}


		/************************************************************************************************
		============================================ Action costs ========================================
		************************************************************************************************/

		/// <summary>
		/// Gets the action cost of defending.
		/// </summary>
		/// <returns>The action cost.</returns>
		/// <param name="combatant">The combatant.</param>
		public float GetDefendActionCost(Combatant combatant)
		{
			return this.system != null ? this.system.GetDefendActionCost(combatant) : 0;
		}

		/// <summary>
		/// Gets the action cost of escaping.
		/// </summary>
		/// <returns>The action cost.</returns>
		/// <param name="combatant">The combatant.</param>
		public float GetEscapeActionCost(Combatant combatant)
		{
			return this.system != null ? this.system.GetEscapeActionCost(combatant) : 0;
		}

		/// <summary>
		/// Gets the action cost of doing nothing (ending the turn).
		/// </summary>
		/// <returns>The action cost.</returns>
		/// <param name="combatant">The combatant.</param>
		public float GetNoneActionCost(Combatant combatant)
		{
			return this.system != null ? this.system.GetNoneActionCost(combatant) : 0;
		}

		/// <summary>
		/// Gets the action cost of a grid move.
		/// </summary>
		/// <returns>The action cost.</returns>
		/// <param name="combatant">The combatant.</param>
		public float GetGridMoveActionCost(Combatant combatant)
		{
			return this.system != null ? this.system.GetGridMoveActionCost(combatant) : 0;
		}

		/// <summary>
		/// Gets the action cost of changing a member with the battle reserve.
		/// </summary>
		/// <returns>The action cost.</returns>
		/// <param name="combatant">The combatant.</param>
		public float GetChangeMemberActionCost(Combatant combatant)
		{
			return this.system != null ? this.system.GetChangeMemberActionCost(combatant) : 0;
		}


		/************************************************************************************************
		============================================ Gains ===============================================
		************************************************************************************************/

		/// <summary>
		/// Adds a normal status value gain that is handed out at the end of the battle.
		/// </summary>
		/// <param name="statusID">The status value.</param>
		/// <param name="value">The value.</param>
		public void AddNormalStatusValue(int statusID, int value)
		{
			this.loot.AddNormalStatusValue(statusID, value);
		}

		/// <summary>
		/// Revives a dead member of the player group after battle, if the battle settings revive:
		/// its status values at their death value are set one off it.
		/// </summary>
		/// <param name="combatant">The combatant.</param>
		public void ReviveBonus(Combatant combatant)
		{
			if(combatant != null && this.settings != null && this.settings.reviveAfterBattle &&
				combatant.Group == ORK.Game.ActiveGroup && combatant.Status.IsDead)
			{
				combatant.Status.DeathState = CombatantDeathState.Alive;
				for(int i = 0; i < combatant.Status.Count; i++)
				{
					StatusValue value = combatant.Status[i];
					if(value.IsDead())
					{
						value.SetValue(StatusValueDeathType.OnMaximum == value.Setting.deathOn ?
							value.GetMaxValue() - 1 : value.GetMinValue() + 1, false, true, false, false, null);
					}
				}
			}
		}

		/// <summary>
		/// Applies the battle end bonus of the battle settings to a living member of the player group.
		/// </summary>
		/// <param name="combatant">The combatant.</param>
		public void EndBonus(Combatant combatant)
		{
			if(combatant != null && this.settings != null && this.settings.endBonus != null &&
				combatant.Group == ORK.Game.ActiveGroup && !combatant.Status.IsDead)
			{
				this.settings.endBonus.Use(combatant, combatant, null, 1, 1, null, null, false, null, null, null);
			}
		}

		/// <summary>
		/// Gets the center of combatants (their average position) as a game object.
		/// </summary>
		/// <returns>The center object.</returns>
		/// <param name="list">The combatants.</param>
		public GameObject GetGroupCenter(List<Combatant> list)
		{
			GameObject center = new GameObject("GroupCenter");
			center.transform.position = TransformHelper.GetCenterPosition(list);
			return center;
		}


		/************************************************************************************************
		============================================ Tick, end ==========================================
		************************************************************************************************/

		/// <summary>
		/// Runs the battle each frame; the passed time counts down the temporary grid cell events.
		/// </summary>
		public void Tick()
		{
			if(this.running && this.system != null)
			{
				this.system.Tick(Time.deltaTime);
				this.TickCellEvents(EndAfter.Time, Time.deltaTime);
				this.LookAtLatestDamage();
			}
		}

		// the battle camera: the camera controls follow the center of the latest damage's user and target
		private void LookAtLatestDamage()
		{
			Transform target = this.cameraSettings.LatestDamageTarget;
			if(!this.cameraSettings.IsNone && target != null)
			{
				Transform user = this.cameraSettings.LatestDamageUser;
				if(this.cameraLook == null)
				{
					this.cameraLook = new GameObject("BattleCamera");
				}
				this.cameraLook.transform.position = user != null ? (user.position + target.position) / 2 : target.position;
				ORK.Control.SetCameraControlTarget(this.cameraLook, null);
			}
		}

		private void TickCellEvents(EndAfter type, float value)
		{
			for(int i = 0; this.grid != null && i < this.grid.Cells.Count; i++)
			{
				this.grid.Cells[i].TickTemporaryCellEvents(type, value);
			}
		}

		/// <summary>
		/// Checks dead combatants, counts killed enemies and collects their gains.
		/// </summary>
		public void CheckDeaths()
		{
			for(int i = 0; i < this.combatants.Count; i++)
			{
				Combatant c = this.combatants[i];
				if(c.Status.IsDead && !this.deadHandled.Contains(c))
				{
					this.deadHandled.Add(c);
					if(this.system != null)
					{
						this.system.RemoveFromOrder(c);
					}
					if(c.Group != ORK.Game.ActiveGroup && c.IsEnemy(ORK.Game.ActiveGroup.Leader))
					{
						this.loot.GetGainsFrom(c);
						if(this.EnemyKilled != null)
						{
							this.EnemyKilled(c);
						}
					}
				}
			}
		}

		/// <summary>
		/// Checks if the battle ended (all enemies or all players dead) and ends it.
		/// </summary>
		/// <returns><c>true</c> if the battle ended.</returns>
		public bool CheckBattleEnd()
		{
			if(!this.running)
			{
				return true;
			}
			bool playersAlive = false;
			bool enemiesAlive = false;
			Combatant leader = ORK.Game.ActiveGroup.Leader;
			for(int i = 0; i < this.combatants.Count; i++)
			{
				if(!this.combatants[i].Status.IsDead)
				{
					if(this.combatants[i].Group == ORK.Game.ActiveGroup ||
						!this.combatants[i].IsEnemy(leader))
					{
						playersAlive = true;
					}
					else
					{
						enemiesAlive = true;
					}
				}
			}
			if(!playersAlive)
			{
				this.EndBattle(BattleOutcome.Defeat);
				return true;
			}
			else if(!enemiesAlive && !this.realTimeArea)
			{
				this.EndBattle(BattleOutcome.Victory);
				return true;
			}
			return false;
		}

		/// <summary>
		/// Keeps the running battle from ending at its next end check.
		/// </summary>
		public void CancelBattleEnd()
		{
			this.cancelEnd = true;
		}

		/// <summary>
		/// The player group escapes the battle.
		/// </summary>
		public void Escape()
		{
			if(this.running && this.canEscape)
			{
				this.EndBattle(BattleOutcome.Escape);
			}
		}

		/// <summary>
		/// Ends the running battle: the gains are collected on victory and the combatants leave it.
		/// </summary>
		/// <param name="battleOutcome">The outcome.</param>
		public void EndBattle(BattleOutcome battleOutcome)
		{
			if(!this.running)
			{
				return;
			}
			if(this.cancelEnd)
			{
				this.cancelEnd = false;
				return;
			}
			this.outcome = battleOutcome;
			this.running = false;
			if(this.performing != null)
			{
				this.performing.Stop();
				this.performing = null;
			}
			this.actions.Clear();
			this.menuUsers.Clear();

			if(BattleOutcome.Victory == battleOutcome)
			{
				for(int i = 0; i < this.combatants.Count; i++)
				{
					if(this.combatants[i].Status.IsDead && !this.deadHandled.Contains(this.combatants[i]) &&
						this.combatants[i].IsEnemy(ORK.Game.ActiveGroup.Leader))
					{
						this.deadHandled.Add(this.combatants[i]);
						this.loot.GetGainsFrom(this.combatants[i]);
					}
				}
			}
			if(this.system != null)
			{
				this.system.EndBattle();
			}
			this.combatants.Clear();
			ORK.Game.Combatants.EndBattle();
			if(BattleOutcome.Victory == battleOutcome)
			{
				ORK.BattleEnd.CollectGains(false);
			}
			this.system = null;
			this.grid = null;
			this.cameraSettings.SetLatestDamage(null, null);
			if(this.cameraLook != null)
			{
				if(ORK.Control.CameraControlTarget == this.cameraLook)
				{
					ORK.Control.SetCameraControlTarget(null, null);
				}
				UnityWrapper.Destroy(this.cameraLook);
				this.cameraLook = null;
			}
			if(this.BattleEnded != null)
			{
				this.BattleEnded();
			}
		}

		/// <summary>
		/// Clears the battle data without ending a battle.
		/// </summary>
		public void ClearBattle()
		{
			this.running = false;
			this.realTimeArea = false;
			this.cancelEnd = false;
			this.canEscape = true;
			this.system = null;
			this.grid = null;
			this.performing = null;
			this.combatants.Clear();
			this.deadHandled.Clear();
			this.actions.Clear();
			this.menuUsers.Clear();
			this.menuUserIndex = 0;
			this.playerActionsBlock = 0;
			this.turn = 0;
			this.CursorOverCombatant = null;
		}


		/************************************************************************************************
		============================================ Save game ===========================================
		************************************************************************************************/

		/// <summary>
		/// Gets the battle data that is saved with the game.
		/// </summary>
		/// <returns>The data.</returns>
		public DataObject SaveGame()
		{
			DataObject data = new DataObject();
			data.Set("maxBattleGroup", this.playerMaxBattleGroupSize);
			data.Set("maxBattleReserve", this.playerMaxBattleReserveSize);
			data.Set("canEscape", this.canEscape);
			return data;
		}

		/// <summary>
		/// Loads the saved battle data.
		/// </summary>
		/// <param name="data">The data.</param>
		public void LoadGame(DataObject data)
		{
			if(data != null)
			{
				data.Get("maxBattleGroup", ref this.playerMaxBattleGroupSize);
				data.Get("maxBattleReserve", ref this.playerMaxBattleReserveSize);
				data.Get("canEscape", ref this.canEscape);
			}
		}
	}
}
