using System.Collections.Generic;
using UnityEngine;
using MivoDor.Combatants;

namespace MivoDor
{
	/// <summary>
	/// The battle state of a combatant: in battle, action bar, action time, grid move range,
	/// delay and reuse blocks, defending, last targets, statistic and battle menu.
	/// </summary>
	public class CombatantBattle : ISaveData
	{
		private Combatant owner;

		private bool inBattle = false;

		private bool inTurn = false;

		private float actionBar = 0;

		private float usedActionBar = 0;

		private float actionTime = 0;

		private float actionTimeMax = 0;

		private float gridMoveRange = 0;

		private float gridMoveRangeMax = 0;

		private float delayTime = 0;

		private List<UseBlock> useBlocks = new List<UseBlock>();

		private List<Combatant> lastTargets = new List<Combatant>();

		private BattleStatistic statistic = new BattleStatistic();

		private BattleMenuCall battleMenu;

		private Notify gridOrientationNotify;

		private Notify actionBarChangedHandler;

		private Notify actionTimeChangedHandler;

		private Notify gridMoveRangeChangedHandler;

		/// <summary>
		/// Occurs when the action bar or the used action bar changed.
		/// </summary>
		public event Notify SimpleActionBarChanged
		{
			add { this.actionBarChangedHandler += value; }
			remove { this.actionBarChangedHandler -= value; }
		}

		/// <summary>
		/// Occurs when the action time changed.
		/// </summary>
		public event Notify ActionTimeChanged
		{
			add { this.actionTimeChangedHandler += value; }
			remove { this.actionTimeChangedHandler -= value; }
		}

		/// <summary>
		/// Occurs when the grid move range changed.
		/// </summary>
		public event Notify SimpleGridMoveRangeChanged
		{
			add { this.gridMoveRangeChangedHandler += value; }
			remove { this.gridMoveRangeChangedHandler -= value; }
		}

		/// <summary>
		/// Creates the battle state of the combatant.
		/// </summary>
		/// <param name="owner">The combatant.</param>
		public CombatantBattle(Combatant owner)
		{
			this.owner = owner;
		}

		/// <summary>
		/// True while the combatant takes part in a battle.
		/// </summary>
		public bool InBattle
		{
			get { return this.inBattle; }
		}

		/// <summary>
		/// True while the combatant's turn runs (from its turn start to its turn end).
		/// </summary>
		public bool InTurn
		{
			get { return this.inTurn; }
		}

		/// <summary>
		/// The combatant joins the battle: action bar and grid move range are reset, the statistic
		/// if the battle statistic settings reset it.
		/// </summary>
		public void StartBattle()
		{
			this.inBattle = true;
			this.Defending = false;
			this.ActionBar = 0;
			this.UsedActionBar = 0;
			this.GridMoveRangeMax = this.owner.Status.GetGridMoveRangeBonus();
			this.GridMoveRange = this.gridMoveRangeMax;
			this.lastTargets.Clear();
			if(ORK.Battle.Settings.battleStatistics.battleReset)
			{
				this.statistic.Clear();
			}
			this.owner.Abilities.ResetUseCounts(UseCountResetType.BattleStart);
			ORK.Game.Combatants.AddInBattle(this.owner);
			this.owner.FireChanged();
		}

		/// <summary>
		/// The combatant leaves the battle: the battle menu closes, its actions are cleared, status
		/// effects ending with the battle are removed and the statistic is reset if set so.
		/// </summary>
		public void EndBattle()
		{
			this.inBattle = false;
			this.inTurn = false;
			this.Defending = false;
			this.EndBattleMenu(true);
			this.owner.Actions.Clear();
			this.ActionBar = 0;
			this.UsedActionBar = 0;
			this.ActionTime = 0;
			this.lastTargets.Clear();
			if(ORK.Battle.Settings.battleStatistics.battleReset)
			{
				this.statistic.Clear();
			}
			this.owner.Status.Effects.RemoveOnBattleEnd();
			this.owner.Abilities.ResetUseCounts(UseCountResetType.BattleEnd);
			this.owner.FireChanged();
		}

		/// <summary>
		/// The combatant that caused the last death, or <c>null</c>.
		/// </summary>
		public Combatant KilledBy
		{
			get;
			private set;
		}

		/// <summary>
		/// Called when the combatant died: the battle checks its deaths and end.
		/// </summary>
		/// <param name="killedBy">The combatant that caused the death, or <c>null</c>.</param>
		public void Died(Combatant killedBy)
		{
			this.KilledBy = killedBy;
			this.EndBattleMenu(true);
			this.owner.Group.GridFormation.RemoveCombatant(this.owner);
			if(this.inBattle && ORK.Battle.IsBattleRunning())
			{
				ORK.Battle.CheckDeaths();
				ORK.Battle.CheckBattleEnd();
			}
		}

		/// <summary>
		/// The combatant escapes: the player group escapes the battle, other combatants leave it.
		/// </summary>
		public void Escape()
		{
			if(this.owner.Group == ORK.Game.ActiveGroup)
			{
				ORK.Battle.Escape();
			}
			else
			{
				ORK.Battle.RemoveCombatant(this.owner);
			}
		}

		/// <summary>
		/// True once an item was stolen from the combatant.
		/// </summary>
		public bool ItemStolen
		{
			get;
			set;
		}

		/// <summary>
		/// True once money was stolen from the combatant.
		/// </summary>
		public bool MoneyStolen
		{
			get;
			set;
		}

		/// <summary>
		/// True while the combatant defends.
		/// </summary>
		public bool Defending
		{
			get;
			set;
		}

		#region Action bar and time
		/// <summary>
		/// The action bar (actions per turn or the timebar).
		/// </summary>
		public float ActionBar
		{
			get { return this.actionBar; }
			set
			{
				if(this.actionBar != value)
				{
					this.actionBar = value;
					this.FireActionBarChanged();
				}
			}
		}

		/// <summary>
		/// The used part of the action bar.
		/// </summary>
		public float UsedActionBar
		{
			get { return this.usedActionBar; }
			set
			{
				if(this.usedActionBar != value)
				{
					this.usedActionBar = value;
					this.FireActionBarChanged();
				}
			}
		}

		/// <summary>
		/// The maximum of the action bar (what the combatant got for the turn).
		/// </summary>
		public float MaxActionBar
		{
			get { return this.actionBar; }
		}

		private void FireActionBarChanged()
		{
			if(this.actionBarChangedHandler != null)
			{
				this.actionBarChangedHandler();
			}
		}

		/// <summary>
		/// True if the action cost fits into the remaining action bar (always outside battles).
		/// </summary>
		/// <param name="actionCost">The action cost.</param>
		public bool CanUse(float actionCost)
		{
			return !this.inBattle || this.actionBar - this.usedActionBar >= actionCost;
		}

		/// <summary>
		/// The remaining action time of the combatant's turn (0 without action time).
		/// </summary>
		public float ActionTime
		{
			get { return this.actionTime; }
			set
			{
				if(this.actionTime != value)
				{
					this.actionTime = value;
					if(this.actionTimeChangedHandler != null)
					{
						this.actionTimeChangedHandler();
					}
				}
			}
		}

		/// <summary>
		/// The action time at the start of the turn.
		/// </summary>
		public float ActionTimeMax
		{
			get { return this.actionTimeMax; }
			set { this.actionTimeMax = value; }
		}

		/// <summary>
		/// Ends the combatant's turn by command: the rest of the action bar is used.
		/// </summary>
		/// <param name="useAction">If set to <c>true</c> the end counts as an action.</param>
		public void EndTurnCommand(bool useAction)
		{
			this.EndBattleMenu(true);
			this.UsedActionBar = this.actionBar;
			if(useAction)
			{
				ORK.Battle.ActionSkipped(this.owner);
			}
		}
		#endregion

		#region Grid
		/// <summary>
		/// The remaining grid move range.
		/// </summary>
		public float GridMoveRange
		{
			get { return this.gridMoveRange; }
			set
			{
				if(this.gridMoveRange != value)
				{
					this.gridMoveRange = value;
					if(this.gridMoveRangeChangedHandler != null)
					{
						this.gridMoveRangeChangedHandler();
					}
				}
			}
		}

		/// <summary>
		/// The maximum grid move range.
		/// </summary>
		public float GridMoveRangeMax
		{
			get { return this.gridMoveRangeMax; }
			set
			{
				if(this.gridMoveRangeMax != value)
				{
					this.gridMoveRangeMax = value;
					if(this.gridMoveRangeChangedHandler != null)
					{
						this.gridMoveRangeChangedHandler();
					}
				}
			}
		}

		/// <summary>
		/// Whether the combatant can move on the grid in this turn.
		/// </summary>
		public GridMoveState GridMoveState
		{
			get;
			set;
		}

		/// <summary>
		/// Starts choosing the grid orientation of the combatant through its battle menu; an AI
		/// controlled combatant turns with its grid orientation shortcut toward its enemies
		/// (nearest first).
		/// </summary>
		/// <param name="notify">Called when the orientation was chosen.</param>
		/// <param name="canCancel">If set to <c>true</c> the selection can be canceled.</param>
		public void ChooseGridOrientation(Notify notify, bool canCancel)
		{
			if(this.owner.IsPlayerControlled() && !this.owner.IsAIControlled())
			{
				this.gridOrientationNotify = notify;
				if(this.owner.Shortcuts.GridOrientationShortcut == null)
				{
					this.owner.Shortcuts.GridOrientationShortcut = new GridOrientationShortcut(false);
				}
				this.BattleMenu.StartGridOrientationSelection(this.owner.Shortcuts.GridOrientationShortcut, this.BattleMenu.IsOpen);
			}
			else
			{
				if(this.inBattle)
				{
					List<Combatant> enemies = ORK.Battle.Combatants.FindAll(c => !c.Status.IsDead && this.owner.IsEnemy(c));
					enemies.Sort(new CombatantDistanceSorter(this.owner, false, false, false));
					(this.owner.Shortcuts.GridOrientationShortcut != null ? this.owner.Shortcuts.GridOrientationShortcut :
						new GridOrientationShortcut(false)).Use(this.owner, enemies, true);
				}
				if(notify != null)
				{
					notify();
				}
			}
		}

		/// <summary>
		/// Called when the grid orientation was chosen: notifies the caller of
		/// <see cref="ChooseGridOrientation"/>.
		/// </summary>
		public void GridOrientationChosen()
		{
			Notify notify = this.gridOrientationNotify;
			this.gridOrientationNotify = null;
			if(notify != null)
			{
				notify();
			}
		}
		#endregion

		#region Delay and reuse
		/// <summary>
		/// The time the combatant has to wait before using an action.
		/// </summary>
		public float DelayTime
		{
			get { return this.delayTime; }
			set { this.delayTime = value; }
		}

		/// <summary>
		/// Adds a reuse block of an ability or item.
		/// </summary>
		/// <param name="block">The use block.</param>
		public void AddUseBlock(UseBlock block)
		{
			this.useBlocks.Add(block);
			this.owner.UI.MarkChangeReuseTime();
		}

		/// <summary>
		/// Removes the reuse blocks of abilities or items.
		/// </summary>
		/// <param name="type">The use block type.</param>
		public void ClearUseBlock(UseBlockType type)
		{
			this.useBlocks.RemoveAll(b => b.Type == type);
			this.owner.UI.MarkChangeReuseTime();
		}

		/// <summary>
		/// True if the ability or item can't be used again yet.
		/// </summary>
		/// <param name="type">The use block type.</param>
		/// <param name="id">The ability or item ID.</param>
		public bool IsReuseBlocked(UseBlockType type, int id)
		{
			return this.GetReuseTime(type, id) > 0;
		}

		/// <summary>
		/// The remaining reuse time (or turns) of the ability or item, 0 if not blocked.
		/// </summary>
		/// <param name="type">The use block type.</param>
		/// <param name="id">The ability or item ID.</param>
		public float GetReuseTime(UseBlockType type, int id)
		{
			float time = 0;
			for(int i = 0; i < this.useBlocks.Count; i++)
			{
				if(this.useBlocks[i].Blocks(type, id) && this.useBlocks[i].Time > time)
				{
					time = this.useBlocks[i].Time;
				}
			}
			return time;
		}

		/// <summary>
		/// The remaining reuse time (or turns) as text, empty if not blocked.
		/// </summary>
		/// <param name="type">The use block type.</param>
		/// <param name="id">The ability or item ID.</param>
		/// <param name="decimals">The number of decimals.</param>
		public string GetReuseTimeText(UseBlockType type, int id, int decimals)
		{
			float time = this.GetReuseTime(type, id);
			return time > 0 ? time.ToString("F" + decimals) : "";
		}

		/// <summary>
		/// Ends the combatant's turn: turn based reuse blocks count down by one turn, status effects
		/// and use counts are updated and the turn end events start.
		/// </summary>
		public void TurnEnd()
		{
			this.inTurn = false;
			this.ActionTime = 0;
			for(int i = this.useBlocks.Count - 1; i >= 0; i--)
			{
				if(EndAfter.Turn == this.useBlocks[i].EndAfter && this.useBlocks[i].Reduce(1))
				{
					this.useBlocks.RemoveAt(i);
				}
			}
			this.owner.Status.Effects.TurnCheck(false);
			this.owner.Abilities.ResetUseCounts(UseCountResetType.TurnEnd);
			this.owner.UI.MarkChangeReuseTime();
			FactionEventSetting events = this.owner.Setting.eventSettings.TurnEndEvents;
			if(events != null)
			{
				events.StartEvent(this.owner, null);
			}
		}

		/// <summary>
		/// Starts the combatant's turn: the action time of the battle system starts, status effects
		/// and use counts are updated, then the turn start events run.
		/// </summary>
		/// <param name="finished">Called when the turn start events finished (at once without events).</param>
		public void TurnStart(Notify finished)
		{
			this.inTurn = true;
			this.actionTimeMax = ORK.Battle.System != null ? ORK.Battle.System.GetActionTime(this.owner) : 0;
			this.ActionTime = this.actionTimeMax;
			this.owner.Status.Effects.TurnCheck(true);
			this.owner.Abilities.ResetUseCounts(UseCountResetType.TurnStart);
			FactionEventSetting events = this.owner.Setting.eventSettings.TurnStartEvents;
			if((events == null || !events.StartEvent(this.owner, finished)) && finished != null)
			{
				finished();
			}
		}
		#endregion

		/// <summary>
		/// The combatant's last targets.
		/// </summary>
		public List<Combatant> LastTargets
		{
			get { return this.lastTargets; }
		}

		/// <summary>
		/// The combatant's battle statistic.
		/// </summary>
		public BattleStatistic Statistic
		{
			get { return this.statistic; }
		}

		#region Battle menu
		/// <summary>
		/// The combatant's battle menu.
		/// </summary>
		public BattleMenuCall BattleMenu
		{
			get
			{
				if(this.battleMenu == null)
				{
					this.battleMenu = new BattleMenuCall(this.owner, this.owner.Setting.battleMenuID);
				}
				return this.battleMenu;
			}
		}

		/// <summary>
		/// Closes the battle menu.
		/// </summary>
		/// <param name="closeAll">If set to <c>true</c> a running grid orientation selection ends, too.</param>
		public void EndBattleMenu(bool closeAll)
		{
			if(this.battleMenu != null && this.battleMenu.IsOpen)
			{
				this.battleMenu.Close();
			}
			if(closeAll)
			{
				this.gridOrientationNotify = null;
			}
		}
		#endregion

		/// <summary>
		/// Updates the delay time, time based reuse blocks and the action time: when it's up, the
		/// turn ends (after the action in use).
		/// </summary>
		/// <param name="time">The game time since the last tick.</param>
		/// <param name="battleTime">The battle time since the last tick.</param>
		public void Tick(float time, float battleTime)
		{
			float t = this.inBattle ? battleTime : time;
			this.owner.Actions.TickCast(t);
			if(this.delayTime > 0)
			{
				this.delayTime -= t;
			}
			if(this.inBattle && this.actionTime > 0)
			{
				this.ActionTime = Mathf.Max(this.actionTime - battleTime, 0);
				if(this.actionTime <= 0)
				{
					if(CombatantActions.ActionStateType.None == this.owner.Actions.ActionState ||
						CombatantActions.ActionStateType.Choosing == this.owner.Actions.ActionState)
					{
						this.EndTurnCommand(true);
					}
					else
					{
						this.UsedActionBar = this.actionBar;
					}
				}
			}
			bool changed = false;
			for(int i = this.useBlocks.Count - 1; i >= 0; i--)
			{
				if(EndAfter.Time == this.useBlocks[i].EndAfter)
				{
					changed = true;
					if(this.useBlocks[i].Reduce(t))
					{
						this.useBlocks.RemoveAt(i);
					}
				}
			}
			if(changed)
			{
				this.owner.UI.MarkChangeReuseTime();
			}
		}

		#region Save game
		/// <summary>
		/// Saves the battle state kept outside of battles (grid move range and statistic).
		/// </summary>
		public DataObject SaveGame()
		{
			DataObject data = new DataObject();
			data.Set("gridMoveRange", this.gridMoveRange);
			data.Set("gridMoveRangeMax", this.gridMoveRangeMax);
			data.Set("statistic", this.statistic.SaveGame());
			return data;
		}

		/// <summary>
		/// Loads the battle state.
		/// </summary>
		/// <param name="data">The save data.</param>
		public void LoadGame(DataObject data)
		{
			if(data != null)
			{
				data.Get("gridMoveRange", ref this.gridMoveRange);
				data.Get("gridMoveRangeMax", ref this.gridMoveRangeMax);
				this.statistic.LoadGame(data.GetFile("statistic"));
			}
		}
		#endregion
	}
}
