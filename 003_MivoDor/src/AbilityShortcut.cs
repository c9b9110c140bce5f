using System;
using System.Collections.Generic;
using UnityEngine;
using MivoDor.Behaviours;
using MivoDor.Events;

#pragma warning disable 618

namespace MivoDor
{
	/// <summary>
	/// Ability shortcut.
	/// </summary>
	public class AbilityShortcut : IShortcut, IContent, IContentSimple, ISaveData, CoreIShortcut, IPreviewable, IPortraitContent, IGUID, IMarkNewContent, ITargetRange, ICastTime, IRenameable, IVariableSource, IUseCostDisplay, IReuseTime, ITimestamp, ICallCombatantSelection, ILevelUpSpend, ILevelUpCostText, IStatusValueChangeSource, IKeyEventStarter
	{
		// ability
		protected Ability ability;

		// variables
		protected VariableHandler variableHandler;

		// the guid for identification
		protected string guid = "";

		// general data
		protected int id = 0;
		protected int level = 1;
		protected int useLevel = 1;
		// experience
		protected int lvlPoints = 0;

		// type
		protected AbilityState state = AbilityState.None;

		// use count
		protected float timestamp = 0;
		protected int useCount = -1;
		protected int maxUseCount = -1;

		protected bool isNewContent = false;
		
		// target toggle
		protected bool targetRangeToggle = false;

		// names and description
		protected string name = "";
		string description = "";
		
		
		/// <summary>
		/// Initializes a new instance of the shortcut.
		/// </summary>
		public AbilityShortcut ()
		{
			
		}
		
		/// <summary>
		/// Initializes a new instance of the shortcut.
		/// </summary>
		/// <param name="id">ID.</param>
		/// <param name="level">Level.</param>
		/// <param name="state">State.</param>
		public AbilityShortcut (int id, int level, AbilityState state)
		{
			this.id = id;
			this.level = level;
			this.useLevel = level;
			
			this.state = state;
			if (this.Setting != null)
			{
				if (this.level > this.Setting.level.Length)
				{
					this.level = this.Setting.level.Length;
				}
				// Sets the points to the threshold of the current level, so progress toward the
				// next level starts at zero. The level is capped to the number of defined levels
				// first so that this index stays in range.
				this.lvlPoints = this.Setting.level[this.level-1].lvlPoints;
				
				this.InitVariables();
				this.RegisterUpdateVariables();
				
				// Use counts are first filled from the current active level's settings, using the
				// active group leader as the user.
				this.ResetUseCount(ORK.Game.ActiveGroup.Leader, UseCountResetType.All);
			}
		}


		/// <summary>
		/// Gets the ability shortcut of the shortcut.
		/// </summary>
		/// <returns>The ability shortcut.</returns>
		/// <param name="shortcut">Shortcut.</param>
		public static AbilityShortcut GetAbilityShortcut(object shortcut)
		{
			// Shop and leaf wrappers are unwrapped to the ability shortcut they hold. Any other
			// object gives null.
			if (shortcut is AbilityShortcut)
			{
				return (AbilityShortcut) shortcut;
			}
			if (shortcut is ShopAbilityShortcut)
			{
				return ((ShopAbilityShortcut) shortcut).Shortcut;
			}
			if (shortcut is AbilityLeafShortcut)
			{
				return ((AbilityLeafShortcut) shortcut).Shortcut;
			}
			return null;
		}


		#region IShortcut

		/// <summary>
		/// Gets or sets the GUID.
		/// </summary>
		/// <value>The GUID.</value>
		public virtual string GUID
		{
			get
			{
				return this.guid;
			}
			set
			{
				this.guid = value;
			}
		}
		
		/// <summary>
		/// Gets a copy of this shortcut.
		/// </summary>
		/// <returns>The copy.</returns>
		/// <param name="quantity">Quantity.</param>
		public IShortcut GetCopy(int quantity)
		{
			var copy = new AbilityShortcut();
			// The copy is made through a save and load round trip. The variables are then copied
			// separately, because SaveGame writes them only when the level has variableSave set.
			copy.LoadGame(this.SaveGame());
			if (this.variableHandler != null)
			{
				copy.variableHandler = new VariableHandler(false);
				copy.variableHandler.LoadGame(this.variableHandler.GetCopyData());
			}
			copy.RegisterUpdateVariables();
			return copy;
		}

		/// <summary>
		/// Determines whether this instance is equal to the specified shortcut.
		/// </summary>
		/// <param name="shortcut">Shortcut.</param>
		public bool IsEqual(IShortcut shortcut)
		{
			var aShortcut = shortcut as AbilityShortcut;
			if (aShortcut == null)
			{
				return false;
			}
			if (this.id != aShortcut.id)
			{
				return false;
			}
			if (this.state != aShortcut.state)
			{
				return false;
			}
			if (this.level != aShortcut.level)
			{
				return false;
			}
			if (this.lvlPoints != aShortcut.lvlPoints)
			{
				return false;
			}
			if (this.useLevel != aShortcut.useLevel)
			{
				return false;
			}
			if (this.lvlPoints != aShortcut.lvlPoints)
			{
				return false;
			}
			if (this.name != aShortcut.name)
			{
				return false;
			}
			if (this.description != aShortcut.description)
			{
				return false;
			}
			// Variables count as different only if at least one side holds non-empty variables. A
			// null handler and an empty handler are treated as equal.
			if ((this.variableHandler != null && !this.variableHandler.IsEmpty || aShortcut.variableHandler != null && !aShortcut.variableHandler.IsEmpty) &&
			    (this.variableHandler == null || aShortcut.variableHandler == null || !this.variableHandler.IsEqual(aShortcut.variableHandler)))
			{
				return false;
			}
			return true;
		}
		#endregion

		
		#region Content

		/// <summary>
		/// Gets a value indicating whether this instance is temporary.
		/// </summary>
		/// <value><c>true</c> if this instance is temporary; otherwise, <c>false</c>.</value>
		public bool IsTemporary
		{
			get
			{
				return AbilityState.Temporary == this.state;
			}
		}

		/// <summary>
		/// Gets or sets the type of the content in this shortcut.
		/// </summary>
		/// <value>The type.</value>
		public AbilityState State
		{
			get
			{
				return this.state;
			}
			set
			{
				this.state = value;
			}
		}
		#endregion
		
		
		#region ISellable

		/// <summary>
		/// Gets or sets the quantity.
		/// </summary>
		/// <value>The quantity.</value>
		public int Quantity
		{
			get
			{
				// Abilities carry no quantity, so this always reads 0 and setting it has no
				// effect.
				return 0;
			}
			set
			{
				
			}
		}

		/// <summary>
		/// Gets the formatted quantity.
		/// </summary>
		/// <value>The quantity formatted.</value>
		public string QuantityFormatted
		{
			get
			{
				return this.FormatQuantity(this.Quantity);
			}
		}
		
		/// <summary>
		/// Formats the quantity.
		/// </summary>
		/// <returns>The quantity.</returns>
		/// <param name="quantity">Quantity.</param>
		public string FormatQuantity(int quantity)
		{
			return quantity.ToString(ORK.TextDisplaySettings.numberFormatting.itemQuantityFormat);
		}

		/// <summary>
		/// Gets the buy price.
		/// </summary>
		/// <returns>The price.</returns>
		/// <param name="user">User.</param>
		public int BuyPrice(Combatant user)
		{
			var abLvl = this.Setting.GetLevel(this.GetLevel());
			if (abLvl != null)
			{
				return abLvl.GetBuyPrice(user, null, this.GetSelectedData());
			}
			return 0;
		}

		/// <summary>
		/// Gets the sell price.
		/// </summary>
		/// <returns>The price.</returns>
		/// <param name="user">User.</param>
		public int SellPrice(Combatant user)
		{
			// Abilities can always be bought but never sold, so the sell price is always 0.
			return 0;
		}
		#endregion

		#region ILevel

		/// <summary>
		/// Gets or sets the level.
		/// </summary>
		/// <value>The level.</value>
		public int Level
		{
			get
			{
				return this.level;
			}
			set
			{
				if (this.level != value)
				{
					this.level = value;
					
					if (this.Setting != null)
					{
						if (this.level > this.Setting.level.Length)
						{
							this.level = this.Setting.level.Length;
						}
						this.lvlPoints = this.Setting.level[this.level-1].lvlPoints;
						this.InitVariables();
					}
					// Any level change also resets the use level to the new level, even when no
					// Setting was found.
					this.useLevel = this.level;
				}
			}
		}

		/// <summary>
		/// Gets the formatted level.
		/// </summary>
		/// <value>The level formatted.</value>
		public string LevelFormatted
		{
			get
			{
				if (this.Setting != null)
				{
					return this.Setting.FormatLevel(this.level);
				}
				return this.level.ToString(ORK.TextDisplaySettings.numberFormatting.abilityLevelFormat);
			}
		}
		
		/// <summary>
		/// Formats the level points.
		/// </summary>
		/// <returns>The points.</returns>
		/// <param name="value">Value.</param>
		public string FormatLevelPoints(int value)
		{
			return this.Setting != null ? this.Setting.FormatLevelPoints(value) : value.ToString();
		}
		
		/// <summary>
		/// Gets or sets the level points.
		/// </summary>
		/// <value>The level points.</value>
		public virtual int LevelPoints
		{
			get
			{
				return this.lvlPoints;
			}
			set
			{
				this.lvlPoints = value;
			}
		}
		
		/// <summary>
		/// Gets the minimum level points.
		/// </summary>
		/// <value>The minimum level points.</value>
		public virtual int MinLevelPoints
		{
			get
			{
				if (this.CanLevelUp())
				{
					// The current level's threshold, which is the lower bound of the progress
					// shown. Both properties return 0 when no further level-up is possible.
					return this.Setting.level[this.level-1].lvlPoints;
				}
				return 0;
			}
		}
		
		/// <summary>
		/// Gets the maximum level points.
		/// </summary>
		/// <value>The maximum level points.</value>
		public virtual int MaxLevelPoints
		{
			get
			{
				if (this.CanLevelUp())
				{
					// The next level's threshold, which is the points needed to reach the next
					// level. The CanLevelUp check guarantees that this index exists.
					return this.Setting.level[this.level].lvlPoints;
				}
				return 0;
			}
		}
		#endregion

		
		#region ISetting

		/// <summary>
		/// Gets the setting.
		/// </summary>
		/// <value>The setting.</value>
		public Ability Setting
		{
			get
			{
				if (this.ability == null)
				{
					// The ability settings are looked up once by id and kept. Loading a different
					// id does not clear the kept lookup.
					this.ability = ORK.Abilities.Get(this.id);
				}
				return this.ability;
			}
		}
		
		/// <summary>
		/// Gets the selected data for the shortcut.
		/// </summary>
		/// <returns>The selected data.</returns>
		public virtual SelectedDataHandler GetSelectedData()
		{
			return SelectedDataHelper.CreateSelectedData(SelectedDataHelper.Action, this);
		}
		#endregion
		
		
		#region AbilityShortcut

		#region AbilityState
		/// <summary>
		/// Gets a value indicating whether this instance is base attacking.
		/// </summary>
		/// <value><c>true</c> if this instance is base attacking; otherwise, <c>false</c>.</value>
		public bool IsBaseAttack
		{
			get
			{
				return AbilityState.BaseAttack == this.state;
			}
		}
		/// <summary>
		/// Gets a value indicating whether this instance is counter attacking.
		/// </summary>
		/// <value><c>true</c> if this instance is counter attacking; otherwise, <c>false</c>.</value>
		public bool IsCounterAttack
		{
			get
			{
				return AbilityState.CounterAttack == this.state;
			}
		}
		/// <summary>
		/// Gets a value indicating whether this instance is an ability.
		/// </summary>
		/// <value><c>true</c> if this instance is an ability; otherwise, <c>false</c>.</value>
		public bool IsAbility
		{
			get
			{
				return AbilityState.BaseAttack != this.state && AbilityState.CounterAttack != this.state;
			}
		}
		#endregion
		

		#region Timestamp
		/// <summary>
		/// Gets or sets the timestamp.
		/// </summary>
		/// <value>The timestamp.</value>
		public float Timestamp
		{
			get
			{
				return this.timestamp;
			}
			set
			{
				this.timestamp = value;
			}
		}
		#endregion


		#region IKeyEventStarter
		/// <summary>
		/// Starts the key event on the then calls the finished notify.
		/// </summary>
		/// <param name="eventKey">Event key.</param>
		/// <param name="eventObject">Event object.</param>
		/// <param name="startingObject">Starting object.</param>
		/// <param name="localVariables">Local variable source.</param>
		public void StartKeyEvent(string eventKey, object eventObject, object startingObject, VariableHandler localVariables, Notify finishedCallback)
		{
			var setting = this.Setting.GetCustomEvent(eventKey);
			if (setting != null)
			{
				setting.StartEvent(eventObject, startingObject, this.GetSelectedData(), localVariables, finishedCallback);
			}
			else if (finishedCallback != null)
			{
				// When no custom event is found for the key, the callback still runs, so callers
				// waiting on it are never left waiting.
				finishedCallback();
			}
		}
		#endregion


		#region Variables

		/// <summary>
		/// Gets a value indicating whether this shortcut has <see cref="MivoDor.VariableHandler"/> instance.
		/// </summary>
		/// <value><c>true</c> if has variables; otherwise, <c>false</c>.</value>
		public bool HasVariables
		{
			get
			{
				return this.variableHandler != null;
			}
		}

		/// <summary>
		/// Gets the variables of the ability.
		/// </summary>
		/// <value>The variables.</value>
		public VariableHandler Variables
		{
			get
			{
				if (this.variableHandler == null)
				{
					this.variableHandler = new VariableHandler(false);
				}
				return this.variableHandler;
			}
		}
		
		/// <summary>
		/// Inits the variables.
		/// </summary>
		public void InitVariables()
		{
			AbilityLevel level = this.Setting.GetLevel(this.GetLevel());
			if (level != null)
			{
				// With variableUsePrevious set, the variable changes of every level up to the
				// current one are applied in ascending order. Otherwise only the current level's
				// changes are applied.
				if (level.variableUsePrevious)
				{
					for (int i = 0; i < this.level; i++)
					{
						if (i < this.Setting.level.Length)
						{
							if (this.Setting.level[i].variableSettings.variableChanges.HasChanges)
							{
								this.Setting.level[i].variableSettings.variableChanges.SetVariables(this.Variables, null, GetSelectedData());
							}
						}
					}
				}
				else if (level.variableSettings.variableChanges.HasChanges)
				{
					level.variableSettings.variableChanges.SetVariables(this.Variables, null, GetSelectedData());
				}
				// Update changes are applied once here. RegisterUpdateVariables keeps them applied
				// whenever the variables change later.
				if (level.variableSettings.HasUpdateChanges)
				{
					level.variableSettings.updateVariableChanges.SetVariables(this.Variables, null, GetSelectedData());
				}
			}
		}

		/// <summary>
		/// Registers an update variable on changed event if needed.
		/// </summary>
		protected void RegisterUpdateVariables()
		{
			AbilityLevel level = this.Setting.GetLevel(this.GetLevel());
			if (level != null && level.variableSettings.HasUpdateChanges)
			{
				this.Variables.Changed += this.UpdateVariableChanges;
			}
		}
		
		/// <summary>
		/// Calls the on variable changed update event.
		/// </summary>
		public void UpdateVariableChanges()
		{
			AbilityLevel level = this.Setting.GetLevel(this.GetLevel());
			if (level != null && level.variableSettings.HasUpdateChanges)
			{
				// Unhooks the handler before applying the update changes and hooks it again
				// afterwards. Otherwise those changes would raise Changed and call this method
				// again without end.
				this.Variables.Changed -= this.UpdateVariableChanges;
				level.variableSettings.updateVariableChanges.SetVariables(this.Variables, null, GetSelectedData());
				this.Variables.Changed += this.UpdateVariableChanges;
			}
		}
		#endregion

	
		#region Experience
		/// <summary>
		/// Uses the experience.
		/// </summary>
		/// <param name="combatant">Combatant.</param>
		/// <param name="points">Points.</param>
		public virtual void UsesExperience(Combatant combatant, int points)
		{
			// Temporary abilities never gain experience or level up. The same guard is repeated in
			// every experience path.
			if (this.IsTemporary)
			{
				return;
			}
			if (this.Setting != null && LevelUpType.Uses == this.Setting.lvlType)
			{
				this.CheckLevelUp(combatant, points);
			}
		}
		
		/// <summary>
		/// Checks the level up.
		/// </summary>
		/// <param name="combatant">Combatant.</param>
		/// <param name="points">Points.</param>
		public virtual void CheckLevelUp(Combatant combatant, int points)
		{
			if (this.IsTemporary)
			{
				return;
			}
			if (this.Setting != null && this.level < this.Setting.level.Length)
			{
				this.lvlPoints += points;
				// Repeats so that one large gain can cross several thresholds. For example, with
				// level thresholds 0, 100 and 250, a level 1 ability at 0 points that gains 300
				// rises to level 3 in a single call, and each step runs its own add event and
				// console text.
				while (this.level < this.Setting.level.Length && this.lvlPoints >= this.Setting.level[this.level].lvlPoints)
				{
					//level up
					this.level++;
					this.useLevel = this.level;
					
					// init variables
					this.InitVariables();
					
					// add event
					this.UseAddEvent(combatant);

					// reset status values
					combatant.Status.MarkResetStatus();
					
					if (ORK.ConsoleSettings.displayLevelUp)
					{
						if (this.Setting.ownConsoleLevelUp)
						{
							this.Setting.consoleLevelUp.Print(combatant, this, this.LevelFormatted);
						}
						else
						{
							ORK.ConsoleSettings.levelUpAbility.Print(combatant, this, this.LevelFormatted);
						}
					}
					// when at max, set points to level
					if (this.level == this.Setting.level.Length)
					{
						// At the last level there is no next threshold, so extra points are
						// dropped and the points are pinned to the final level's value.
						// MinLevelPoints and MaxLevelPoints rely on this.
						this.lvlPoints = this.Setting.level[this.level-1].lvlPoints;
					}
				}
			}
		}
		
		/// <summary>
		/// Determines whether this instance can level up.
		/// </summary>
		/// <returns><c>true</c> if this instance can level up; otherwise, <c>false</c>.</returns>
		public virtual bool CanLevelUp()
		{
			if (this.IsTemporary)
			{
				return false;
			}
			return LevelUpType.None != this.Setting.lvlType && this.level < this.Setting.level.Length;
		}
		
		/// <summary>
		/// Determines whether this instance can level up spend.
		/// </summary>
		/// <returns><c>true</c> if this instance can level up spend; otherwise, <c>false</c>.</returns>
		/// <param name="combatant">Combatant.</param>
		public virtual bool CanLevelUpSpend(Combatant combatant)
		{
			if (this.IsTemporary)
			{
				return false;
			}
			// The combatant's experience status value must cover only the remaining gap to the
			// next threshold, not the full threshold.
			return LevelUpType.Spend == this.Setting.lvlType && this.level < this.Setting.level.Length && 
				combatant.Status[this.Setting.expID].GetValue() >= (this.Setting.level[this.level].lvlPoints - this.lvlPoints);
		}
		
		/// <summary>
		/// Spends the experience.
		/// </summary>
		/// <param name="combatant">Combatant.</param>
		public virtual void SpendExperience(Combatant combatant)
		{
			if (this.CanLevelUpSpend(combatant))
			{
				// The cost is the gap to the next threshold, not the full threshold. For example,
				// with next threshold 250 and 180 points held, the cost is 70. The gap is stored
				// before CheckLevelUp runs, because the level and points change during that call.
				int diff = this.Setting.level[this.level].lvlPoints - this.lvlPoints;
				this.CheckLevelUp(combatant, diff);
				combatant.Status[this.Setting.expID].AddValueAccess(-diff, false, false, false, false, false, false, null);
			}
		}
		
		/// <summary>
		/// Gets the level up cost string.
		/// </summary>
		/// <returns>The level up cost string.</returns>
		/// <param name="combatant">Combatant.</param>
		public virtual string GetLevelUpCostString(Combatant combatant)
		{
			if (this.CanLevelUp())
			{
				int diff = this.Setting.level[this.level].lvlPoints - this.lvlPoints;
				var builder = new System.Text.StringBuilder();
				ORK.TextDisplaySettings.useCostDisplay.AddStatusValue(ref builder,
					LevelUpType.Uses == this.Setting.lvlType ? -1 : this.Setting.expID, diff, false);
				return builder.ToString();
			}
			return "";
		}
		#endregion
		
		
		/// <summary>
		/// Sets the start effects of the active passive ability.
		/// </summary>
		/// <param name="owner">Owner.</param>
		public void SetStartEffects(Combatant owner)
		{
			var passive = this.GetPassiveLevel();
			if (passive != null)
			{
				passive.autoEffects.ChangeEffects(owner, owner,	this,
					passive.effectUseAbilityVariables ? this.Variables : null, this.Variables, this.GetSelectedData());
			}
		}

		/// <summary>
		/// Removes the start effects of the active passive ability.
		/// </summary>
		/// <param name="owner">Owner.</param>
		public void RemoveStartEffects(Combatant owner)
		{
			var passive = this.GetPassiveLevel();
			if (passive != null)
			{
				passive.autoEffects.RemoveEffects(owner, this);
			}
		}


		/// <summary>
		/// Gets a value indicating whether this instance is passive.
		/// </summary>
		/// <value><c>true</c> if this instance is passive; otherwise, <c>false</c>.</value>
		public bool IsPassive
		{
			get
			{
				return this.Setting.IsUseable(UseableIn.None);
			}
		}

		/// <summary>
		/// Determines whether this is useable in the stated way.
		/// </summary>
		/// <returns><c>true</c> if this instance is useable in the specified useIn; otherwise, <c>false</c>.</returns>
		/// <param name="useIn">Use in.</param>
		public bool IsUseable(UseableIn useIn)
		{
			return this.Setting.IsUseable(useIn);
		}
	
		
		#region Use
		/// <summary>
		/// Gets the ability level setting for the active ability.
		/// </summary>
		/// <returns>The active level.</returns>
		public ActiveAbility GetActiveLevel()
		{
			return this.Setting.GetLevel(this.GetLevel()).active;
		}

		/// <summary>
		/// Gets the ability level setting of the current level.
		/// </summary>
		/// <returns>The passive level.</returns>
		public PassiveAbility GetPassiveLevel()
		{
			return this.Setting.GetLevel(this.GetLevel()).passive;
		}
		
		/// <summary>
		/// Determines whether this instance is in range of the specified user and target.
		/// </summary>
		/// <param name="user">User.</param>
		/// <param name="target">Target.</param>
		public bool InRange(Combatant user, Combatant target)
		{
			var level = this.GetActiveLevel();
			if (level != null)
			{
				return level.targetSettings.InUseRange(user, target, this);
			}
			return false;
		}
		
		/// <summary>
		/// Gets the time the ability is available.
		/// </summary>
		/// <returns>The available time.</returns>
		public float GetAvailableTime()
		{
			var level = this.GetActiveLevel();
			if (level != null)
			{
				return level.availableTime;
			}
			return 0.0f;
		}
		
		/// <summary>
		/// Gets the time to use the ability.
		/// </summary>
		/// <returns>The time use.</returns>
		public float GetTimeUse()
		{
			var level = this.GetActiveLevel();
			if (level != null)
			{
				if (level.endTurn)
				{
					//return end-value of the action-bar
					return ORK.Battle.SystemSettings.activeTime.actionBorder;
				}
				else
				{
					return level.timebarUse;
				}
			}
			return 0.0f;
		}
		#endregion

		#region GameEvents

		/// <summary>
		/// If an event called adding the ability is used, the method executes it.
		/// </summary>
		/// <param name="combatant">Combatant.</param>
		public void UseAddEvent(Combatant combatant)
		{
			var abLvl = this.Setting.GetLevel(this.GetLevel());
			if (abLvl != null)
			{
				var gEvent = abLvl.addGameEvent;
				// Add and remove events start only while the application is playing, so level
				// changes made outside play mode do not start events.
				if (gEvent != null && Application.isPlaying)
				{
					ORK.GameEventTicker.StartEvent(gEvent, null, combatant, this.GetSelectedData(), true);
				}
			}
		}
		/// <summary>
		/// If an event called removing the ability is used, the method executes it.
		/// </summary>
		/// <param name="combatant">Combatant.</param>
		public void UseRemoveEvent(Combatant combatant)
		{
			var abLvl = this.Setting.GetLevel(this.GetLevel());
			if (abLvl != null)
			{
				var gEvent = abLvl.removeGameEvent;
				if (gEvent != null && Application.isPlaying)
				{
					ORK.GameEventTicker.StartEvent(gEvent, null, combatant, this.GetSelectedData(), true);
				}
			}
		}
		#endregion


		#region Cast Time

		/// <summary>
		/// Gets the cast time settings of the ability.
		/// </summary>
		/// <value>The cast time settings.</value>
		public CastTimeSettings CastTimeSettings
		{
			get
			{
				var level = this.GetActiveLevel();
				if (level != null)
				{
					// A level without its own cast time settings falls back to the battle's
					// default ability cast time.
					return level.ownCastTime ? level.castTime : ORK.Battle.Settings.abilityCastTime;
				}
				return null;
			}
		}
		
		/// <summary>
		/// Gets the cast time.
		/// </summary>
		/// <returns>The cast time.</returns>
		/// <param name="user">User.</param>
		public float GetCastTime(Combatant user)
		{
			var settings = this.CastTimeSettings;
			if (settings != null && settings.useCastTime)
			{
				return settings.castTimeValue.GetValue(user, user, null, this.GetSelectedData());
			}
			return 0;
		}
		
		/// <summary>
		/// Plays the cast audio.
		/// </summary>
		/// <param name="user">User.</param>
		public void PlayCastAudio(Combatant user)
		{
			var settings = this.CastTimeSettings;
			if (settings != null && settings.useCastTime && settings.castPlaySound)
			{
				settings.castAudioSettings.Play(user);
			}
		}

		/// <summary>
		/// Determines whether this instance can cancel casting.
		/// </summary>
		/// <returns><c>true</c> if this instance can cancel casting; otherwise, <c>false</c>.</returns>
		public bool CanCancelCasting()
		{
			var settings = this.CastTimeSettings;
			if (settings != null && settings.useCastTime)
			{
				return settings.cancelable;
			}
			return false;
		}

		/// <summary>
		/// Determines whether this instance can move while casting.
		/// </summary>
		/// <returns><c>true</c> if this instance can cast move; otherwise, <c>false</c>.</returns>
		public bool CanCastMove()
		{
			var settings = this.CastTimeSettings;
			if (settings != null && settings.useCastTime)
			{
				return settings.castMove;
			}
			return false;
		}

		/// <summary>
		/// Shows the casting console text.
		/// </summary>
		/// <param name="user">User.</param>
		/// <param name="target">Target.</param>
		/// <param name="statusChangesTarget">Status changes target.</param>
		public void ShowCastingConsoleText(Combatant user, List<Combatant> target, Dictionary<Combatant, StatusChangeInformation> statusChangesTarget)
		{
			if (this.Setting.ownConsoleCast)
			{
				this.Setting.consoleCast.Print(user, target, statusChangesTarget, this);
			}
			else
			{
				ORK.ConsoleSettings.actionCast.Print(user, target, statusChangesTarget, this);
			}
		}

		/// <summary>
		/// Shows the cancel casting console text.
		/// </summary>
		/// <param name="user">User.</param>
		/// <param name="target">Target.</param>
		/// <param name="statusChangesTarget">Status changes target.</param>
		public void ShowCancelCastingConsoleText(Combatant user, List<Combatant> target, Dictionary<Combatant, StatusChangeInformation> statusChangesTarget)
		{
			if (this.Setting.ownConsoleCastCancel)
			{
				this.Setting.consoleCastCancel.Print(user, target, statusChangesTarget, this);
			}
			else
			{
				ORK.ConsoleSettings.actionCastCancel.Print(user, target, statusChangesTarget, this);
			}
		}
		#endregion


		#region Targeting
		/// <summary>
		/// Checks if the given user can use the abilitys on the given target.
		/// </summary>
		/// <returns><c>true</c> if this can target the specified user target; otherwise, <c>false</c>.</returns>
		/// <param name="user">User.</param>
		/// <param name="target">Target.</param>
		public bool CanTarget(Combatant user, Combatant target)
		{
			var level = this.GetActiveLevel();
			return level != null && level.targetSettings.CanTarget(user, target);
		}

		/// <summary>
		/// Returns if a abilitytarget is possible from the given combatants list.
		/// </summary>
		/// <returns><c>true</c>, if possible targets was hased.</returns>
		/// <param name="user">User.</param>
		/// <param name="available">Available.</param>
		public bool HasPossibleTargets(Combatant user, List<Combatant> available)
		{
			var level = this.GetActiveLevel();
			if (level != null)
			{
				return level.targetSettings.HasPossibleTargets(user, available, this);
			}
			return false;
		}
		
		/// <summary>
		/// Returns a list of possible targets.
		/// </summary>
		/// <returns>The abilitytarget.</returns>
		/// <param name="user">User.</param>
		/// <param name="available">Available.</param>
		public List<Combatant> GetPossibleTargets(Combatant user, List<Combatant> available)
		{
			var level = this.GetActiveLevel();
			if (level != null)
			{
				return level.targetSettings.GetPossibleTargets(user, available, this);
			}
			return new List<Combatant>();
		}
		
		
		/// <summary>
		/// Determines whether this instance is a none target ability.
		/// </summary>
		/// <returns><c>true</c> if this instance is none target; otherwise, <c>false</c>.</returns>
		public bool IsNoneTarget()
		{
			var level = this.GetActiveLevel();
			return level != null && level.targetSettings.IsNoneTarget();
		}
		
		/// <summary>
		/// Determines whether this instance is a none target ability that uses target selection.
		/// </summary>
		/// <returns><c>true</c> if this instance is none target select; otherwise, <c>false</c>.</returns>
		public bool IsNoneTargetSelection()
		{
			var level = this.GetActiveLevel();
			return level != null && level.targetSettings.IsNoneTarget() && (
				ORK.Battle.Grid != null && level.targetSettings.noneSelectGridCell || level.targetSettings.targetRaycast != null && 
					level.targetSettings.targetRaycast.NeedInteraction());
		}
		
		/// <summary>
		/// Determines whether this is a single target skill.
		/// </summary>
		/// <returns><c>true</c> if this instance is single target; otherwise, <c>false</c>.</returns>
		public bool IsSingleTarget()
		{
			var level = this.GetActiveLevel();
			if (level != null)
			{
				// When the level allows range toggling and the toggle is on, single and group
				// targeting swap places. IsGroupTarget mirrors this.
				if (level.targetSettings.targetRangeToggle && this.targetRangeToggle)
				{
					return level.targetSettings.IsGroupTarget();
				}
				return level.targetSettings.IsSingleTarget();
			}
			return false;
		}
		
		/// <summary>
		/// Determines whether this is a group target ability.
		/// </summary>
		/// <returns><c>true</c> if this instance is group target; otherwise, <c>false</c>.</returns>
		public bool IsGroupTarget()
		{
			var level = this.GetActiveLevel();
			if (level != null)
			{
				if (level.targetSettings.targetRangeToggle && this.targetRangeToggle)
				{
					return level.targetSettings.IsSingleTarget();
				}
				return level.targetSettings.IsGroupTarget();
			}
			return false;
		}

		/// <summary>
		/// Toggles the target range.
		/// </summary>
		/// <returns><c>true</c>, if target range was toggled, <c>false</c> otherwise.</returns>
		public bool ToggleTargetRange()
		{
			var level = this.GetActiveLevel();
			// Toggling is refused for abilities with no target, and for levels that do not allow
			// it. The return value tells whether the toggle flipped.
			if (level != null && !level.targetSettings.IsNoneTarget() && level.targetSettings.targetRangeToggle)
			{
				this.targetRangeToggle = !this.targetRangeToggle;
				return true;
			}
			return false;
		}

		/// <summary>
		/// Gets the actual level (of the ability).
		/// </summary>
		/// <returns>The level.</returns>
		public int GetLevel()
		{
			// Returns a zero-based index into Setting.level. A passive ability (useable in None)
			// always reads its learned level, while an active one reads the chosen use level,
			// which may be lower than the learned level.
			if (this.Setting.IsUseable(UseableIn.None))
			{
				return this.level - 1;
			}
			return this.useLevel - 1;
		}
	
		/// <summary>
		/// Gets or sets the use level (of the ability).
		/// </summary>
		/// <value>The use level.</value>
		public int UseLevel
		{
			get
			{
				return this.useLevel;
			}
			set
			{
				// Change requests are ignored for passive abilities, or when the ability settings
				// forbid level changes. Accepted values are clamped to the range 1 to the learned
				// level.
				if (this.useLevel != value && this.Setting.allowLvlChange && !this.Setting.IsUseable(UseableIn.None))
				{
					this.useLevel = value;
					if (this.useLevel < 1)
					{
						this.useLevel = 1;
					}
					else if (this.useLevel > this.level)
					{
						this.useLevel = this.level;
					}
				}
			}
		}

		/// <summary>
		/// Changes the use level (of the ability) by the given value.
		/// </summary>
		/// <param name="change">Change.</param>
		/// <param name="loop">If set to <c>true</c> the level will be looped when under 1 or above the max level.</param>
		public bool ChangeUseLevel(int change, bool loop)
		{
			int origin = this.useLevel;
			if (this.Setting.allowLvlChange && !this.Setting.IsUseable(UseableIn.None))
			{
				//allow lvlchange
				this.useLevel += change;
				if (loop)
				{
					// With loop set, going past either end wraps around. For example, with learned
					// level 3, use level 1 and a change of -1, the result is 3, and a change of +1
					// from 3 gives 1.
					if (this.useLevel < 1)
					{
						this.useLevel = this.level;
					}
					else if (this.useLevel > this.level)
					{
						this.useLevel = 1;
					}
				}
				else
				{
					if (this.useLevel < 1)
					{
						this.useLevel = 1;
					}
					else if (this.useLevel > this.level)
					{
						this.useLevel = this.level;
					}
				}
			}
			// Returns true only if the use level actually changed. A call that is not allowed, or
			// a clamp back to the same value, returns false.
			return origin != this.useLevel;
		}
		
		/// <summary>
		/// Gets the highests use level (of the ability).
		/// </summary>
		/// <param name="user">User.</param>
		public void SetHighestUseLevel(Combatant user)
		{
			if (this.Setting.allowLvlChange && !this.Setting.IsUseable(UseableIn.None))
			{
				SelectedDataHandler dataHandler = this.GetSelectedData();
				//allowlvlchange, start at highest lvl till at useable for highest lvl use
				int level = this.level;
				// Searches downward from the learned level for the highest level the user can
				// currently use, including time and cost checks. If no level passes, the use level
				// stays at the learned level.
				for (int i = level; i > 0; i--)
				{
					// GetLevel takes a zero-based index, so level i is read at i - 1.
					var abilityLevel = this.Setting.GetLevel(i-1).active;
					if (abilityLevel != null && abilityLevel.CanUse(user, true, true, this, null, dataHandler))
					{
						level = i;
						break;
					}
				}
				// Assigned directly, skipping the UseLevel setter's checks, which were already
				// made above.
				this.useLevel = level;
			}
		}
		#endregion
		
		
		#region IContent

		/// <summary>
		/// Gets the ID.
		/// </summary>
		/// <value>The I.</value>
		public int ID
		{
			get
			{
				return this.id;
			}
		}

		/// <summary>
		/// Gets the type identifier.
		/// </summary>
		/// <value>The type identifier.</value>
		public int TypeID
		{
			get
			{
				return this.Setting.abilityType;
			}
		}
		
		/// <summary>
		/// Gets the type.
		/// </summary>
		/// <value>The type.</value>
		public IContentSimple GetTypeContent()
		{
			return ORK.AbilityTypes.Get(this.Setting.abilityType);
		}
		
		/// <summary>
		/// Gets the name of the content.
		/// </summary>
		/// <returns>The name.</returns>
		public string GetName()
		{
			if (string.IsNullOrEmpty(this.name))
			{
				return this.Setting.GetName(this.GetLevel()+1);
			}
			// A custom name may contain "%", which is replaced with the formatted one-based level.
			return this.name.Replace("%", this.Setting.FormatLevel(this.GetLevel()+1));
		}

		/// <summary>
		/// Gets or sets the name of the renameable.
		/// </summary>
		/// <value>The name of the renameable.</value>
		public string RenameableName
		{
			get
			{
				return this.name;
			}
			set
			{
				// "%n" in the new name is replaced with the name that is current before this
				// assignment, so a new name can build on the old one.
				this.name = value.Replace("%n", this.GetName());
			}
		}

		/// <summary>
		/// Gets or sets the renameable description.
		/// </summary>
		/// <value>The renameable description.</value>
		public string RenameableDescription
		{
			get
			{
				return this.description;
			}
			set
			{
				// "%d" in the new description is replaced with the description that is current
				// before this assignment.
				this.description = value.Replace("%d", this.GetDescription());
			}
		}
		
		/// <summary>
		/// Gets the short name of the content.
		/// </summary>
		/// <returns>The short name.</returns>
		public string GetShortName()
		{
			return this.Setting.GetShortName(this.GetLevel()+1);
		}
		
		/// <summary>
		/// Gets the description of the content.
		/// </summary>
		/// <returns>The description.</returns>
		public string GetDescription()
		{
			string retDesc = "";
			AbilityLevel abLvl = this.Setting.GetLevel(this.GetLevel());
			// A custom description takes precedence over the level's own description, which takes
			// precedence over the ability's language description.
			if (string.IsNullOrEmpty(this.description))
			{
				if (abLvl != null && abLvl.ownDescription)
				{
					retDesc = abLvl.description[ORK.Game.Language];
				}
				else
				{
					retDesc = this.Setting.languageInfo[ORK.Game.Language].GetDescription();
				}
			}
			else
			{
				retDesc = this.description;
			}
			// The "%bonus" token must be resolved before the plain "%" replacement below. If the
			// order were reversed, the "%" in "%bonus" would be replaced with the level first.
			if (retDesc.Contains("%bonus"))
			{
				var preview = new StatusPreviewInformation(null);
				if (abLvl != null && abLvl.passive != null)
				{
					abLvl.passive.GetBonus(ref preview);
				}
				retDesc = preview.GetBonusTexts(retDesc);
			}
			// Each remaining "%" becomes the formatted level. The level passed here is one-based
			// (index + 1).
			retDesc = retDesc.Replace("%", this.Setting.FormatLevel(this.GetLevel()+1));
			// Variable placeholders are filled in only when the level enables variable
			// descriptions.
			if (abLvl.variableSettings.useVariableDescription)
			{
				TextHelper.ReplaceVariables(ref retDesc, this.Variables);
			}
			return retDesc;
		}
		
		/// <summary>
		/// Gets the icon text code.
		/// </summary>
		/// <returns>The icon text code.</returns>
		public string GetIconTextCode()
		{
			// Builds an inline icon code from the ability text code, the id and a closing "#".
			return TextCode.AbilityIcon + this.id+"#";
		}
		
		/// <summary>
		/// Gets the icon of the content.
		/// </summary>
		/// <returns>The icon.</returns>
		public Texture GetIcon()
		{
			return this.Setting.GetIcon();
		}
		
		/// <summary>
		/// Gets the content of the content.
		/// </summary>
		/// <returns>The content.</returns>
		public GUIContent GetContent()
		{
			var content = this.Setting.GetContent(this.GetLevel()+1);
			if (!string.IsNullOrEmpty(this.name))
			{
				// A custom name replaces the content text, with "%" resolved to the level as in
				// GetName.
				content.text = this.name.Replace("%", this.Setting.FormatLevel(this.GetLevel()+1));
			}
			return content;
		}

		/// <summary>
		/// Gets information on the shortcut, will be displayed in the shortcut default info container.
		/// </summary>
		/// <returns>The info.</returns>
		/// <param name="combatant">Combatant.</param>
		public string GetInfo(Combatant combatant)
		{
			return this.GetUseCostText(combatant);
		}
		
		/// <summary>
		/// Gets the use cost text.
		/// </summary>
		/// <returns>The use cost text.</returns>
		/// <param name="user">User.</param>
		public string GetUseCostText(Combatant user)
		{
			var lvl = this.GetActiveLevel();
			if (lvl != null)
			{
				var dataHandler = this.GetSelectedData();
				return lvl.useCost.GetCostText(user, this, lvl.GetActionCost(user,
					ORK.Battle.System != null ? ORK.Battle.Type : ORK.TextDisplaySettings.useCostDisplay.actionCostBattleType, null, dataHandler), null, dataHandler);
			}
			return "";
		}
		#endregion
		
		
		#region IDragable

		/// <summary>
		/// Gets the drag.
		/// </summary>
		/// <returns>The drag.</returns>
		/// <param name="user">User.</param>
		public ShortcutHUDWrapper GetDrag(Combatant user)
		{
			return new ShortcutHUDWrapper(this, user);
		}
		#endregion
	
		
		#region IDropable

		/// <summary>
		/// Determines if the content is dropable onto other shortcuts.
		/// </summary>
		/// <returns><c>true</c> if this instance is dropable; otherwise, <c>false</c>.</returns>
		public bool IsDropable()
		{
			return false;
		}
		#endregion
	
		
		#region IUseable

		/// <summary>
		/// Determines whether this instance can use the specified user checkTime checkUseCosts.
		/// </summary>
		/// <returns><c>true</c> if this instance can use the specified user checkTime checkUseCosts; otherwise, <c>false</c>.</returns>
		/// <param name="user">User.</param>
		/// <param name="checkTime">Check time.</param>
		/// <param name="checkUseCosts">Check use costs.</param>
		public bool CanUse(Combatant user, bool checkTime, bool checkUseCosts)
		{
			// The battle state decides whether field or battle usability applies.
			if ((!user.Battle.InBattle && this.Setting.IsUseable(UseableIn.Field)) || (user.Battle.InBattle && this.Setting.IsUseable(UseableIn.Battle)))
			{
				var lvl = this.GetActiveLevel();
				// A use count limit blocks use only when no uses are left. The exception is a
				// limit marked as battle-only, which is ignored outside battle.
				if (lvl != null && (!this.HasUseCount || this.useCount > 0 || (lvl.useCount.onlyInBattle && !user.Battle.InBattle)))
				{
					return lvl.CanUse(user, checkTime, checkUseCosts, this, null, this.GetSelectedData());
				}
			}
			return false;
		}

		/// <summary>
		/// Gets a value indicating whether this instance has its on screen combatant.
		/// </summary>
		/// <value><c>true</c> if on screen combatant; otherwise, <c>false</c>.</value>
		public bool OnScreenCombatant
		{
			get
			{
				return this.Setting.ownSelection && this.Setting.useScreenCombatant;
			}
		}
		
		/// <summary>
		/// Calls the menu action combatant selection.
		/// </summary>
		/// <param name="parent">Parent.</param>
		public void CallCombatantSelection(MivoDor.Menu.Parts.BaseMenuPart parent, bool useAction)
		{
			// The keep-open option of the ability applies in both branches.
			if (this.Setting.ownSelection)
			{
				ORK.CombatantSelections.Get(this.Setting.selectionID).
					ShowUse(this, parent, useAction, this.Setting.selectionKeepOpen);
			}
			else
			{
				// Without its own selection, the ability uses the GUI's default ability combatant
				// selection.
				ORK.CombatantSelections.Get(ORK.GUI.Settings.comAbilityID).ShowUse(this, parent, useAction, this.Setting.selectionKeepOpen);
			}
		}
		
		/// <summary>
		/// Use the specified user, targets and useAction.
		/// </summary>
		/// <param name="user">User.</param>
		/// <param name="targets">Targets.</param>
		/// <param name="useAction">Use action.</param>
		public bool Use(Combatant user, List<Combatant> targets, bool useAction)
		{
			var lvl = this.GetActiveLevel();
			if (lvl != null)
			{
				var dataHandler = this.GetSelectedData();
				if (this.CanUse(user, true, true))
				{
					// The targets may be filtered here. If none remain, nothing is used and false
					// is returned.
					lvl.targetSettings.CheckTargets(user, ref targets, this);
					if (targets.Count > 0)
					{
						// With useAction set, an action is queued on the user. Without it, the
						// level is used right away.
						if (useAction)
						{
							var action = new AbilityAction(user, this);
							this.GetActiveLevel().targetSettings.SetTargets(action, user, targets);
							user.Actions.AddAccess(action);
						}
						else
						{
							lvl.UseAccess(this, user, targets, null, false, true, false, true, 1.0f, 1.0f, null, dataHandler, null, null);
						}
						return true;
					}
				}
			}
			return false;
		}
		
		/// <summary>
		/// Automatically use the ability. Will check for the best possible target.
		/// </summary>
		/// <param name="user">User.</param>
		public bool AutoUse(Combatant user)
		{
			var lvl = this.GetActiveLevel();
			if (lvl != null && this.CanUse(user, true, true) && this.HasPossibleTargets(user, null))
			{
				//set an action
				var action = new AbilityAction(user, this);
				
				List<Combatant> actives = new List<Combatant>();
				List<Combatant> deads = new List<Combatant>();
            	// Gathers the living and dead combatants in battle range for automatic target
            	// choice.
            	ORK.Game.Combatants.Get(ref actives, ref deads, user, true, Range.Battle, Consider.Ignore, Consider.Ignore, null);
				
				action.AutoTarget(null, actives, deads);
				user.Actions.AddAccess(action);
				return true;
			}
			return false;
		}
		#endregion
		

		#region IReuseTime

		/// <summary>
		/// Determines whether this instance is reuse time of the specified type.
		/// </summary>
		/// <returns><c>true</c> if this instance is reuse time the specified type; otherwise, <c>false</c>.</returns>
		/// <param name="type">Reuse type.</param>
		public bool IsReuseTime(EndAfter type)
		{
			var lvl = this.GetActiveLevel();
			if (lvl != null)
			{
				return lvl.reuseType == type;
			}
			else
			{
				// Without an active level there is no reuse time, so only the None type matches.
				return type == EndAfter.None;
			}
		}
		
		/// <summary>
		/// Gets the reuse time text.
		/// </summary>
		/// <returns>The reuse time text.</returns>
		/// <param name="user">User.</param>
		/// <param name="decimals">Decimals.</param>
		public string GetReuseTimeText(Combatant user, int decimals)
		{
			return user.Battle.GetReuseTimeText(UseBlockType.Ability, this.id, decimals);
		}
		
		/// <summary>
		/// Gets the reuse time.
		/// </summary>
		/// <returns>The reuse time.</returns>
		/// <param name="user">User.</param>
		public float GetReuseTime(Combatant user)
		{
			return user.Battle.GetReuseTime(UseBlockType.Ability, id);
		}
		
		/// <summary>
		/// Gets the max reuse time.
		/// </summary>
		/// <returns>The max reuse time.</returns>
		/// <param name="user">User.</param>
		public float GetMaxReuseTime(Combatant user)
		{
			var lvl = this.GetActiveLevel();
			// Without a reuse type or a reuse value, the maximum reuse time is 0.
			if (lvl != null && lvl.reuseType != EndAfter.None && lvl.reuseAfter != null)
			{
				return lvl.reuseAfter.GetValue(user, user, null, this.GetSelectedData());
			}
			return 0;
		}
		#endregion
		
		
		#region ICountable
		/// <summary>
		/// Sets the use count.
		/// </summary>
		/// <param name="useCount">Use count.</param>
		/// <param name="maxUseCount">Max use count.</param>
		public virtual void SetUseCount(int useCount, int maxUseCount)
		{
			this.useCount = useCount;
			this.maxUseCount = maxUseCount;
			
			// check
			if (this.useCount < 0)
			{
				this.useCount = 0;
			}
			else if (this.useCount > this.maxUseCount)
			{
				var level = this.GetActiveLevel();
				if (level != null && !level.useCount.allowOvercount)
				{
					this.useCount = this.maxUseCount;
				}
			}
		}

		/// <summary>
		/// Gets or sets the use count.
		/// </summary>
		/// <value>The use count.</value>
		public virtual int UseCount
		{
			get
			{
				return this.useCount;
			}
			set
			{
				// The setter is ignored for unlimited abilities, and when the value would not
				// change.
				if (this.HasUseCount && this.useCount != value)
				{
					this.useCount = value;
					
					// check
					if (this.useCount < 0)
					{
						this.useCount = 0;
					}
					else if (this.useCount > this.maxUseCount)
					{
						var level = this.GetActiveLevel();
						if (level != null && !level.useCount.allowOvercount)
						{
							this.useCount = this.maxUseCount;
						}
					}
				}
			}
		}

		/// <summary>
		/// Gets the maximum use count.
		/// </summary>
		/// <value>The max use count.</value>
		public virtual int MaxUseCount
		{
			get
			{
				return this.maxUseCount;
			}
		}
		
		/// <summary>
		/// Gets a value indicating whether this instance has use count.
		/// </summary>
		/// <value><c>true</c> if has use count; otherwise, <c>false</c>.</value>
		public virtual bool HasUseCount
		{
			get
			{
				// A negative maximum (the default is -1) means the ability has no use limit.
				return this.maxUseCount >= 0;
			}
		}
		
		/// <summary>
		/// Resets the use count using its current settings (for ability level).
		/// </summary>
		/// <param name="user">User.</param>
		/// <param name="resetType">Reset type.</param>
		public virtual void ResetUseCount(Combatant user, UseCountResetType resetType)
		{
			var level = this.GetActiveLevel();
			if (level != null)
			{
				// The counts are passed by reference, so the level's settings can rewrite both the
				// current and the maximum count.
				level.useCount.ResetUseCount(user, resetType, ref this.useCount, ref this.maxUseCount,
					null, this.GetSelectedData());
			}
		}
		
		/// <summary>
		/// Changes the use count.
		/// </summary>
		/// <param name="change">Change.</param>
		/// <param name="floatOperator">Float operator.</param>
		public virtual void ChangeUseCount(int change, FormulaOperator floatOperator)
		{
			if (this.HasUseCount)
			{
				int count = this.useCount;
				// Applies the given operator to the current count. The result then goes through
				// UseCount, so it is clamped the same way.
				ValueHelper.UseOperator(ref count, change, floatOperator);
				this.UseCount = count;
			}
		}
		#endregion


		#region StatusValueChanges

		/// <summary>
		/// Registers the status change event.
		/// </summary>
		/// <param name="c">C.</param>
		public virtual void RegisterStatusChanges(Combatant c)
		{
			if (this.IsTemporary)
			{
				return;
			}
			if (this.Setting != null)
			{
				if (LevelUpType.Auto == this.Setting.lvlType)
				{
					// Only abilities that level up automatically listen to the experience status
					// value. Unregistering must use the same condition so the handler is removed
					// again.
					c.Status[this.Setting.expID].ValueChanged += this.StatusValueChanged;
				}
			}
		}
		
		/// <summary>
		/// Unregisters the status change event.
		/// </summary>
		/// <param name="c">C.</param>
		public virtual void UnregisterStatusChanges(Combatant c)
		{
			if (this.IsTemporary)
			{
				return;
			}
			if (this.Setting != null)
			{
				if (LevelUpType.Auto == this.Setting.lvlType)
				{
					c.Status[this.Setting.expID].ValueChanged -= this.StatusValueChanged;
				}
			}
		}

		/// <summary>
		/// Called if a status value of the combatant was changed.
		/// </summary>
		/// <param name="c">C.</param>
		/// <param name="id">Identifier.</param>
		/// <param name="change">Change.</param>
		public virtual void StatusValueChanged(Combatant c, int id, int change)
		{
			if (this.IsTemporary)
			{
				return;
			}
			// exp
			if (this.Setting != null && LevelUpType.Auto == this.Setting.lvlType && id == this.Setting.expID)
			{
				// Every change to the experience status value, positive or negative, is passed on
				// as level points.
				this.CheckLevelUp(c, change);
			}
		}
		#endregion
		
		
		#region IPortraitContent
		/// <summary>
		/// Gets a portrait image for displaying.
		/// </summary>
		/// <returns>The portrait.</returns>
		/// <param name="typeID">Type identifier.</param>
		public IPortrait GetPortrait(int typeID)
		{
			return TypeImagePortrait.GetPortrait(typeID, this.Setting.portrait);
		}
		#endregion
		

		#region IMarkNewContent

		/// <summary>
		/// Called if a content was marked by a new ID and this content is eigther contained inside a wrapping container or is the wrapped content.
		/// </summary>
		/// <param name="id">Identifier.</param>
		public void UnmarkID(int id)
		{
			
		}

		/// <summary>
		/// Gets or sets a value indicating whether this instance new.
		/// </summary>
		/// <value><c>true</c> if is new; otherwise, <c>false</c>.</value>
		public bool IsNewContent
		{
			get
			{
				return this.isNewContent;
			}
			set
			{
				if (this.isNewContent != value)
				{
					// Changes only when the value differs. No further action is taken.
					this.isNewContent = value;
				}
			}
		}
		#endregion
		
		
		#region IPreview

		/// <summary>
		/// Gets the preview.
		/// </summary>
		/// <returns>The preview.</returns>
		/// <param name="combatant">Combatant.</param>
		/// <param name="selectedPreview">Selected preview.</param>
		public StatusPreview GetPreview(Combatant combatant, PreviewSelection selectedPreview)
		{
			StatusPreview returnValue = null;
			var ability = this.GetActiveLevel();
			if (ability != null)
			{
				// A combatant counts as targeted only if it is among the selected targets and the
				// ability can actually target it.
				bool targeted = selectedPreview.ContainsTarget(combatant) && 
					this.CanTarget(selectedPreview.User, combatant);

				if (selectedPreview.User == combatant || targeted)
				{
					returnValue = new StatusPreview(combatant, selectedPreview);
					var dataHandler = this.GetSelectedData();
					if (combatant == selectedPreview.User)
					{
						// this is the user
						if (ORK.GUI.Settings.preview.abilityUseCosts)
						{
							ability.useCost.GetChangeInfo(returnValue.statusValue, selectedPreview.User, 
								selectedPreview.User, null, dataHandler);
						}
						if (ORK.GUI.Settings.preview.abilityActionCost)
						{
							returnValue.usedActionBar += ability.GetActionCost(selectedPreview.User, null, dataHandler);
						}

						bool changed = false;
						if (ORK.GUI.Settings.preview.abilityUserChanges)
						{
							changed = ability.userChange.GetChangeInfo(returnValue.statusValue, selectedPreview.User, 
								selectedPreview.User, null, dataHandler);
						}
						// User critical changes are previewed only when the normal user changes
						// produced nothing to show.
						if (!changed && ORK.GUI.Settings.preview.abilityCriticalChanges && 
							ability.hasCritical && ability.userCriticalChange != null)
						{
							ability.userCriticalChange.GetChangeInfo(returnValue.statusValue, selectedPreview.User, 
								selectedPreview.User, null, dataHandler);
						}
					}
					if (targeted && ORK.GUI.Settings.preview.abilityTargetChanges)
					{
						// this is a target
						bool changed = false;
						for (int g = 0; g < ability.targetChange.Length; g++)
						{
							if (ability.targetChange[g].CanUse(selectedPreview.User, combatant))
							{
								if (ability.targetChange[g].GetChangeInfo(returnValue.statusValue,
									selectedPreview.User, combatant, null, dataHandler))
								{
									changed = true;
								}
							}
						}
						// only show critical, if nothing changed
						if (!changed && ORK.GUI.Settings.preview.abilityCriticalChanges
							&& ability.hasCritical && ability.targetCriticalChange != null)
						{
							for (int g = 0; g < ability.targetCriticalChange.Length; g++)
							{
								if (ability.targetCriticalChange[g].CanUse(selectedPreview.User, combatant))
								{
									ability.targetCriticalChange[g].GetChangeInfo(returnValue.statusValue,
										selectedPreview.User, combatant, null, dataHandler);
								}
							}
						}
						
						// chance
						returnValue.isChanceAvailable = true;
						if (ability.useHitChance)
						{
							returnValue.useHitChance = true;
							returnValue.hitChance = ability.hitChance.GetValue(selectedPreview.User, combatant);
						}
						if (ability.hasCritical)
						{
							returnValue.hasCritical = true;
							// When a hit chance is in use and is at or below the game's minimum
							// random range, the critical chance shown is that minimum. Otherwise
							// the critical chance is evaluated for this user and target.
							returnValue.criticalChance = returnValue.useHitChance && ORK.GameSettings.minRandomRange >= returnValue.hitChance ? 
								ORK.GameSettings.minRandomRange : ability.criticalChance.GetValue(selectedPreview.User, combatant);
						}
						
						// turn based order
						if (selectedPreview.IsSelectedTarget(combatant))
						{
							ability.turnBasedOrderChanges.Preview(returnValue, selectedPreview.User, combatant, 
								null, dataHandler);
						}
					}
					// Combined status values are applied and then checked on the preview before it
					// is returned.
					combatant.Status.PreviewCombinedStatusValues(returnValue);
					returnValue.statusValue.CheckValues();
				}
			}
			else
			{
				var passiveLevel = this.GetPassiveLevel();
				// The passive bonus preview is shown only to the user itself, and only when the
				// combatant does not already have this ability at this level, so a bonus that
				// already applies is not counted twice.
				if (passiveLevel != null && selectedPreview.User == combatant && !combatant.Abilities.Has(id, level))
				{
					var bonus = new StatusPreviewInformation(combatant);
					passiveLevel.GetBonus(ref bonus);
					combatant.Status.GetStatusChanges(ref bonus);
					returnValue = combatant.Status.GetPreviewChanges(bonus);
				}
			}
			// Falls back to a plain preview of the user's own values when no ability-specific
			// preview was built but user values are available.
			if (returnValue == null && selectedPreview.User == combatant && selectedPreview.UserValues != null)
			{
				returnValue = new StatusPreview(combatant, selectedPreview);
				combatant.Status.PreviewCombinedStatusValues(returnValue);
				returnValue.statusValue.CheckValues();
			}
			return returnValue;
		}
		#endregion
		
		
		#region ISaveData

		/// <summary>
		/// Saves the date to a DataObject
		/// </summary>
		public DataObject SaveGame()
		{
			DataObject data = new DataObject();

			data.Set("guid", this.guid);
			data.SetEnum<AbilityState>("state", this.state);
			data.Set("id", this.id);
			data.Set("level", this.level);
			data.Set("useLevel", this.useLevel);
			data.Set("lvlPoints", this.lvlPoints);
			data.Set("timestamp", this.timestamp);
			data.Set("isNewContent", this.isNewContent);
			data.Set("name", this.name);
			data.Set("description", this.description);
			// Use counts are written only when a limit exists. Otherwise the loaded values keep
			// their defaults of -1, so the ability stays unlimited.
			if (this.maxUseCount >= 0)
			{
				data.Set("useCount", this.useCount);
				data.Set("maxUseCount", this.maxUseCount);
			}
			
			// The type name is stored so the data can be turned back into this class when loaded.
			data.Set(DataSerializer.TYPE, this.GetType().Name);

			var level = this.Setting.GetLevel(this.GetLevel());
			if (level != null && level.variableSettings.variableSave && this.variableHandler != null)
			{
				data.Set("variables", this.variableHandler.SaveGame());
			}
			
			return data;
		}
		
		/// <summary>
		/// Loads the date from a DataObject
		/// </summary>
		/// <param name="data">Data.</param>
		public void LoadGame(DataObject data)
		{
			if (data != null)
			{
				// Keys that are missing from the data leave the current field values unchanged.
				data.Get("guid", ref this.guid);
				
				// Older saves store a "type" action value instead of "state". That value is
				// converted first, and a "state" entry, if one is present, then overrides it.
				if (data.Contains<int>("type"))
				{
					//OLD
					AbilityActionType atype = AbilityActionType.Ability;
					data.Get<AbilityActionType>("type", ref atype);
					this.state = AbilityAction.ToState(atype);
				}
				data.Get<AbilityState>("state", ref this.state);
				
				data.Get("id", ref this.id);
				data.Get("level", ref this.level);
				data.Get("useLevel", ref this.useLevel);
				data.Get("lvlPoints", ref this.lvlPoints);
				data.Get("timestamp", ref this.timestamp);
				data.Get("isNewContent", ref this.isNewContent);
				data.Get("name", ref this.name);
				data.Get("description", ref this.description);
				data.Get("useCount", ref this.useCount);
				data.Get("maxUseCount", ref this.maxUseCount);
				
				// This lookup has to come after the reads above, because GetLevel depends on the
				// loaded id, level and useLevel.
				var level = this.Setting.GetLevel(this.GetLevel());
				if (level != null)
				{
					if (level.variableSettings.variableSave)
					{
						DataObject dataVariables = data.GetFile("variables");
						if (dataVariables != null)
						{
							// load on init
							this.variableHandler = new VariableHandler(false);
							this.variableHandler.LoadGame(dataVariables);
							// The saved variables are loaded first. The level's variable changes
							// are applied on top of them only when this option asks for it. When
							// no saved variables exist, the variables are always initialised from
							// the settings.
							if (level.variableSettings.variableUseWhenLoading)
							{
								this.InitVariables();
							}
						}
						else
						{
							this.InitVariables();
						}
					}
					else
					{
						this.InitVariables();
					}
					// Registers only after the variables are final, so that update changes are
					// applied to the loaded values.
					this.RegisterUpdateVariables();
				}
			}
		}
		#endregion
		#endregion
	}
}
