using UnityEngine;
using System.Collections.Generic;

namespace MivoDor
{
	/// <summary>
	/// Class StatusEffect.
	/// </summary>
	public class StatusEffect : IGUID, IContent, IContentSimple, ISaveData, IStatusValueChangeSource, ITimestamp
	{
		protected StatusEffectSetting setting;
		
		protected int realID = -1;
		
		/// <summary>
		/// Unique ID.
		/// </summary>
		protected string guid = "";
		
		protected StatusCondition[] condition;
		
		//display only
		protected bool displayOnly = false;
		
		protected float endAfter = 0f;
		protected float endAfterMax = 0f;
		
		protected float[] eventTime;
		
		//user for effect changes
		protected Combatant user;
		protected Combatant target;
		protected object source;
		
		protected VariableHandler castLocalVariables;
		protected SelectedDataHandler castSelectedData;
		
		protected GameObject[] spawnedPrefabs;
		
		protected float timestamp = 0f;

		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="index">Index.</param>
		public StatusEffect(int index)
		{
			this.realID = index;
			// Without status authority the effect only displays: Initialize then builds no
			// conditions or event timers, so no status changes run here.
			this.displayOnly = !ORK.Access.Combatant.HasStatusAuthority;
			this.Initialize();
		}
		
		/// <summary>
		/// Loads a savegame.
		/// </summary>
		/// <param name="data">Data from the savegame-file.</param>
		public StatusEffect(DataObject data, Combatant owner)
		{
			// On load the owner stands in for both user and target, since the original user is not
			// stored in the save data.
			this.user = owner;
			this.target = owner;
			this.displayOnly = !ORK.Access.Combatant.HasStatusAuthority;
			LoadGame(data);
		}
		
		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="index">Index.</param>
		/// <param name="guid">Guid.</param>
		/// <param name="displayOnly">If set to <c>true</c> display only.</param>
		/// <param name="endAfter">End after.</param>
		public StatusEffect(int index, Combatant owner, string guid, bool displayOnly, float endAfter, float timestamp)
		{
			this.realID = index;
			this.user = owner;
			this.target = owner;
			this.guid = guid;
			this.displayOnly = displayOnly;
			this.endAfter = endAfter;
			// The maximum starts equal to the given remaining duration so the HUD maximum matches
			// until a recast changes it.
			this.endAfterMax = this.endAfter;
			this.timestamp = timestamp;
			
			Initialize();
		}
		
		/// <summary>
		/// Initializes this instance.
		/// </summary>
		protected void Initialize()
		{
			// realID must be set before this runs; setting is looked up by it and sizes the
			// condition and event arrays.
			this.setting = ORK.StatusEffects.Get(this.realID);
			
			// Display-only effects get empty arrays, so every loop over conditions and event
			// timers does nothing for them.
			this.condition = new StatusCondition[this.displayOnly ? 0 : this.setting.condition.Length];
			for (int i = 0; i < this.condition.Length; ++i)
			{
				this.condition[i] = new StatusCondition(this, this.setting.condition[i]);
			}
			
			// eventTime runs parallel to setting.effectEvent; index i of one belongs to index i of
			// the other.
			this.eventTime = new float[this.displayOnly ? 0 : this.setting.effectEvent.Length];
		}

		/// <summary>
		/// Gets the setting of the effect.
		/// </summary>
		/// <value>Setting.</value>
		public StatusEffectSetting Setting
		{
			get
			{
				return this.setting;
			}
		}

		/// <summary>
		/// Gets this instance's real ID.
		/// </summary>
		/// <returns>The real ID.</returns>
		public int RealID
		{
			get
			{
				return this.realID;
			}
		}
		
		/// <summary>
		/// Gets or sets the guid.
		/// </summary>
		/// <value>The unique GUID.</value>
		public string GUID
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
		
		/// <summary>
		/// Gets if the effect is display only.
		/// </summary>
		/// <value><c>true</c> if display only; otherwise, <c>false</c>.</value>
		public bool DisplayOnly
		{
			get
			{
				return this.displayOnly;
			}
			set
			{
				this.displayOnly = value;
			}
		}
		
		/// <summary>
		/// Checks if this effect can alloy a value change to the given status ID.
		/// </summary>
		/// <returns><c>true</c>, if the effect can change status value, <c>false</c> otherwise.</returns>
		/// <param name="index">Index.</param>
		/// <param name="change">Change.</param>
		public bool CanChangeStatusValue(int index, int change)
		{
			// Any one condition blocking the change blocks it for the whole effect.
			for (int i = 0; i < this.condition.Length; ++i)
			{
				if (!this.condition[i].Setting.CanChange(index, change))
				{
					return false;
				}
			}
			return true;
		}

		/// <summary>
		/// Gets the effect absorb based on a status value ID and a change to be checked.
		/// </summary>
		/// <returns>The effect absorb.</returns>
		/// <param name="index">Index.</param>
		/// <param name="change">Change.</param>
		public AbsorbStatusValue GetEffectAbsorb(int index, int change)
		{
			// The first condition that absorbs wins; later absorbing conditions are not
			// considered.
			for (int i = 0; i < this.condition.Length; ++i)
			{
				if (this.condition[i].Setting.Absorbs(index, change))
				{
					return this.condition[i].Setting.absorbSettings;
				}
			}
			return null;
		}

		/// <summary>
		/// Adds the prefabs.
		/// </summary>
		/// <param name="c">The c.</param>
		public void AddPrefabs(Combatant c)
		{
			// Destroys previously spawned prefabs first so a repeated call does not leave orphaned
			// objects.
			if (this.spawnedPrefabs != null)
			{
				this.DestroyPrefabs();
			}
			
			this.spawnedPrefabs = new GameObject[this.setting.prefab.Length];
			for (int i = 0; i < this.spawnedPrefabs.Length; ++i)
			{
				this.spawnedPrefabs[i] = this.setting.prefab[i].Create(c);
			}
		}
		
		/// <summary>
		/// Destroys the prefabs.
		/// </summary>
		public void DestroyPrefabs()
		{
			if (this.spawnedPrefabs != null)
			{
				for (int i = 0; i < this.spawnedPrefabs.Length; ++i)
				{
					// Assumes setting.prefab still has the length used when spawning, since
					// indexes are shared.
					this.setting.prefab[i].Destroy(this.spawnedPrefabs[i]);
				}
			}
			this.spawnedPrefabs = null;
		}
		
		protected void CheckEndEffectChanges(Combatant target)
		{
			// Display-only effects have no conditions and must not run remove events or end casts.
			if (this.displayOnly) return;
			
			bool check = false;
			for (int i = 0; i < this.condition.Length; ++i)
			{
				if (this.condition[i].IsChangeStatus())
				{
					if (this.condition[i].OnRemove())
					{
						this.condition[i].SetChange(this.user, target, this.castLocalVariables, this.castSelectedData);
						check = true;
					}
				}
			}
			
			for (int i = 0; i < this.setting.effectEvent.Length; ++i)
			{
				if (this.setting.effectEvent[i].OnRemove())
				{
					this.setting.effectEvent[i].StartGameEvent(this.user, target, this.castLocalVariables, this.castSelectedData);
				}
			}
			
			// Bounds are checked after the remove events run, and only when some condition
			// actually changed a value.
			if(check) this.target.Status.CheckStatusBounds();
			
			// End casts use the affected combatant as both user and target, with no cast variables
			// or selected data.
			for (int i = 0; i < this.setting.endCast.Length; ++i)
			{
				this.setting.endCast[i].ChangeEffect(target, target, false, null, null, null, null);
			}
			
			this.setting.UseEndAction(target);
		}

		/// <summary>
		/// Gets the user.
		/// </summary>
		/// <value>The user.</value>
		public Combatant User
		{
			get
			{
				return this.user;
			}
		}
		
		public object Source
		{
			get
			{
				return this.source;
			}
		}
		
		/// <summary>
		/// Gets or sets the end after.
		/// </summary>
		/// <value>The end after.</value>
		public float EndAfter
		{
			get
			{
				return this.endAfter;
			}
			set
			{
				this.endAfter = value;
			}
		}
		
		public float EndAfterMax
		{
			get
			{
				return this.endAfterMax;
			}
			set
			{
				this.endAfterMax = value;
			}
		}

		/// <summary>
		/// Applies effect.
		/// </summary>
		/// <param name="user">User.</param>
		/// <param name="cast">Cast.</param>
		/// <param name="castLocalVariables">Cast local variables.</param>
		/// <param name="castSelectedData">Cast selected data.</param>
		public bool ReApply(Combatant user, StatusEffectCast cast, VariableHandler castLocalVariables,
		                    SelectedDataHandler castSelectedData)
		{
			// Recasting only refreshes effects that have a duration; effects with EndAfterType
			// None are never re-applied through here.
			if (EndAfterType.None != this.setting.endAfter && 
				((cast == null &&
				  (!this.setting.useHitChance || ORK.GameSettings.CheckRandom(this.setting.hitChance.GetValue(user, target, castLocalVariables, castSelectedData)))) ||
				 (cast != null &&
				  ((cast.ownHitChance && cast.CheckHit(user, target)) ||
				   (!cast.ownHitChance && (!this.setting.useHitChance || ORK.GameSettings.CheckRandom(this.setting.hitChance.GetValue(user, target, castLocalVariables, castSelectedData))))
				   )
				  )
				 )
				)
			{
				this.user = user;
				this.castLocalVariables = castLocalVariables;
				this.castSelectedData = castSelectedData;
				
				// Add extends the remaining time, e.g. 2 left plus a duration of 3 gives 5, while
				// endAfterMax stays unchanged; Reset restarts both.
				if (EffectRecast.Add == this.setting.effectRecast)
				{
					this.endAfter += this.setting.endAfterDuration.GetValue(this.user, target, this.castLocalVariables, this.castSelectedData);
				}
				else if (EffectRecast.Reset == this.setting.effectRecast)
				{
					this.endAfter = this.setting.endAfterDuration.GetValue(this.user, target, this.castLocalVariables, this.castSelectedData);
					this.endAfterMax = this.endAfter;
					// When the user affects itself with a turn-end duration, one extra turn is
					// added so the turn it was applied in does not count.
					if (EndAfterType.TurnEnd == this.setting.endAfter && this.setting.endUserExtraTurn && this.user == target)
					{
						this.endAfter++;
					}
				}
				return true;
			}
			return false;
		}
		
		/// <summary>
		/// Applies effect.
		/// </summary>
		/// <param name="user">User.</param>
		/// <param name="target">Target.</param>
		/// <param name="cast">Cast.</param>
		/// <param name="force">If set to <c>true</c> force.</param>
		/// <param name="castLocalVariables">Cast local variables.</param>
		/// <param name="castSelectedData">Cast selected data.</param>
		public bool ApplyEffect(Combatant user, Combatant target, StatusEffectCast cast, bool force, object source, VariableHandler castLocalVariables,
		                        SelectedDataHandler castSelectedData)
		{	
			// The effect must be allowed (or forced) and not auto-removed; without a cast it must
			// pass its own hit chance, with a cast the cast's hit check applies.
			if ((force || target.Status.Effects.CanApplyEffect(this.realID))
				&& !this.setting.AutoRemove(target) &&
				((cast == null &&
				 (!this.setting.useHitChance || ORK.GameSettings.CheckRandom(this.setting.hitChance.GetValue(user, target, castLocalVariables, castSelectedData)))) ||
				(cast != null &&
				 ((cast.ownHitChance && cast.CheckHit(user, target)) ||
				  (!cast.ownHitChance && (!this.setting.useHitChance || ORK.GameSettings.CheckRandom(this.setting.hitChance.GetValue(user, target, castLocalVariables, castSelectedData))))
				  )
				 ))
				)
			{
				this.user = user;
				this.target = target;
				this.source = source;
				this.castLocalVariables = castLocalVariables;
				this.castSelectedData = castSelectedData;
				
				if (!displayOnly)
				{
					bool check = false;
					for (int i = 0; i < this.condition.Length; ++i)
					{
						if (this.condition[i].IsChangeStatus())
						{
							if (this.condition[i].OnApply())
							{
								this.condition[i].SetChange(this.user, target, this.castLocalVariables, this.castSelectedData);
								check = true;
							}
							else if (this.condition[i].OnTime())
							{
								// With Initial Use disabled the first time change waits one full
								// interval; otherwise SetAfter is left as the condition set it.
								if (!this.condition[i].Setting.timeInitialUse)
								{
									this.condition[i].SetAfter = this.condition[i].Setting.setEvery.
										GetValue(this.user, target, this.castLocalVariables, this.castSelectedData);
								}
							}
						}
					}
					
					for (int i = 0; i < this.eventTime.Length; ++i)
					{
						if (this.setting.effectEvent[i].OnApply())
						{
							this.setting.effectEvent[i].StartGameEvent(this.user, target, this.castLocalVariables, this.castSelectedData);
						}
						else if (this.setting.effectEvent[i].OnTime())
						{
							// Events without initial use wait one interval before their first
							// start.
							if (!this.setting.effectEvent[i].timeInitialUse)
							{
								this.eventTime[i] = this.setting.effectEvent[i].GetTime(this.user, target, this.castLocalVariables, this.castSelectedData);
							}
						}
					}
					
					// Status bounds are checked once after all apply changes instead of after each
					// change.
					if (check) target.Status.CheckStatusBounds();
				}
				
				if (EndAfterType.None != this.setting.endAfter)
				{
					this.endAfter = this.setting.endAfterDuration.GetValue(this.user, target, this.castLocalVariables, this.castSelectedData);
					this.endAfterMax = this.endAfter;
					
					// The extra turn keeps a self-applied turn-end effect from losing a turn at
					// the end of the turn it was applied in.
					if (EndAfterType.TurnEnd == this.setting.endAfter && this.setting.endUserExtraTurn && this.user == target)
					{
						this.endAfter++;
					}
				}
				
				return true;
			}
			return false;
		}
		
		/// <summary>
		/// Removes the effect.
		/// </summary>
		/// <param name="target">Target.</param>
		/// <param name="force">If set to <c>true</c> force.</param>
		public void RemoveEffect(Combatant target, bool force, bool showFlyingText, bool showConsole)
		{
			// Auto-removal bypasses the remove check.
			if ((force || target.Status.Effects.CanRemoveEffect(this.realID))
				|| this.setting.AutoRemove(target))
			{
				// The effect is taken off the combatant before its remove changes, events and end
				// casts run.
				target.Status.Effects.Remove(this, showFlyingText, showConsole);
				
				this.CheckEndEffectChanges(target);
			}
		}
		
		/// <summary>
		/// Resets the change.
		/// </summary>
		/// <param name="target">Target.</param>
		/// <param name="isCombined">If set to <c>true</c> is combined.</param>
		public void ResetChange(Combatant target, bool isCombined)
		{
			if (displayOnly) return;
			
			for (int i = 0; i < this.condition.Length; ++i)
			{
				if (this.condition[i].IsChangeStatus())
				{
					this.condition[i].ResetChange(target, isCombined);
				}
			}
		}

		/// <summary>
		/// Gets the stacked count of the effect.
		/// </summary>
		/// <returns>The stacked count.</returns>
		public int GetStackedCount()
		{
			// Zero before the effect has been applied to a target.
			return this.target != null ? this.target.Status.Effects.GetStackedCount(this.ID) : 0;
		}
		
		/// <summary>
		/// Gets the remaining time for the HUD display.
		/// </summary>
		/// <returns>The time HU.</returns>
		/// <param name="decimals">Decimals.</param>
		public string RemainingTimeHUD(int decimals, string noTimeText)
		{
			// Negative remaining values are shown as zero; decimals other than 1 or 2 truncate to
			// a whole number.
			if (EndAfterType.Time == this.setting.endAfter)
			{
				if (decimals == 1) {
					return (this.endAfter > 0 ? this.endAfter : 0f).ToString("0.0");
				}
				else if (decimals == 2) {
					return (this.endAfter > 0 ? this.endAfter : 0f).ToString("0.00");
				}
				return ((int)(this.endAfter > 0 ? this.endAfter : 0f)).ToString();
			}
			else if (EndAfterType.TurnStart == this.setting.endAfter || EndAfterType.TurnEnd == this.setting.endAfter)
			{
				return (this.endAfter > 0 ? this.endAfter : 0f).ToString("0");
			}
			return noTimeText;
		}
		
		/// <summary>
		/// Gets the remaining time for the HUD display.
		/// </summary>
		/// <returns>The time HU.</returns>
		/// <param name="decimals">Decimals.</param>
		public string RemainingTimeMaxHUD(int decimals, string noTimeText)
		{
			if (EndAfterType.Time == this.setting.endAfter)
			{
				if (decimals == 1) {
					return (this.endAfterMax > 0 ? this.endAfterMax : 0f).ToString("0.0");
				}
				else if (decimals == 2) {
					return (this.endAfterMax > 0 ? this.endAfterMax : 0f).ToString("0.00");
				}
				return ((int)(this.endAfterMax > 0 ? this.endAfterMax : 0f)).ToString();
			}
			else if (EndAfterType.TurnStart == this.setting.endAfter || EndAfterType.TurnEnd == this.setting.endAfter)
			{
				return (this.endAfterMax > 0 ? this.endAfterMax : 0f).ToString("0");
			}
			return noTimeText;
		}

		/// <summary>
		/// Changes the duration.
		/// </summary>
		/// <param name="value">Value.</param>
		/// <param name="floatOperator">Float operator.</param>
		/// <returns><c>true</c>, if the effect should end, <c>false</c> otherwise.</returns>
		public bool ChangeDuration(float value, FormulaOperator floatOperator)
		{
			if (EndAfterType.None != this.setting.endAfter)
			{
				// Any duration change reaching zero or below tells the caller to end the effect;
				// effects without a duration are never ended this way.
				ValueHelper.UseOperator(ref this.endAfter, value, floatOperator);
				this.target.UI.MarkChangeEffectTime();
				if (this.endAfter <= 0f)
				{
					return true;
				}
			}
			return false;
		}
		
		/// <summary>
		/// Called if the duration of the effect ended.
		/// </summary>
		public void DurationEnd()
		{
			// A stackable effect set to end its stack on duration removes every stacked instance
			// by ID, without texts; otherwise only this instance is removed.
			if (this.setting.stackable != EffectStacking.None && this.setting.endStackOnDuration)
			{
				this.target.Status.Effects.Remove(this.RealID, false, false, null);
			}
			else
			{
				this.RemoveEffect(this.target, false, true, true);
			}
		}
		
		/// <summary>
		/// Turn end or turn start check.
		/// </summary>
		/// <returns><c>true</c>, if effect should check for bounds, <c>false</c> otherwise.</returns>
		/// <param name="turnStart">If set to <c>true</c> turn start.</param>
		/// <param name="checkStatusBounds">If set to <c>true</c> check status bounds.</param>
		public bool TurnCheck(bool turnStart, ref bool checkStatusBounds)
		{
			if (!displayOnly)
			{
				for (int i = 0; i < this.condition.Length; ++i)
				{
					if (this.condition[i].IsChangeStatus() && ((turnStart && this.condition[i].OnTurnStart()) || (!turnStart && this.condition[i].OnTurnEnd())))
					{
						this.condition[i].SetChange(this.user, this.target, this.castLocalVariables, this.castSelectedData);
						checkStatusBounds = true;
					}
				}

				for (int i = 0; i < this.setting.effectEvent.Length; ++i)
				{
					if (((turnStart && this.setting.effectEvent[i].OnTurnStart()) || (!turnStart && this.setting.effectEvent[i].OnTurnEnd())))
					{
						this.setting.effectEvent[i].StartGameEvent(this.user, this.target, this.castLocalVariables, this.castSelectedData);
					}
				}
			}

			if ((turnStart && EndAfterType.TurnStart == this.setting.endAfter) ||
				(!turnStart && EndAfterType.TurnEnd == this.setting.endAfter))
			{
				// The counter never goes below zero, but once at zero the end still depends on
				// endChance, so the effect can outlast its duration.
				if (this.endAfter > 0)
				{
					this.endAfter -= 1;
					this.target.UI.MarkChangeEffectTime();
				}
				if (this.endAfter <= 0 && ORK.GameSettings.CheckRandom(this.setting.endChance))
				{
					return true;
				}
			}
			return false;
		}
		
		/// <summary>
		/// Checks the time passed and returns <c>true</c> when this effect should end.
		/// </summary>
		/// <returns><c>true</c>, if effect should end, <c>false</c> otherwise.</returns>
		/// <param name="t">Time</param>
		/// <param name="checkStatusBounds">If set to <c>true</c> check status bounds.</param>
		public bool TimeCheck(float t, ref bool checkStatusBounds)
		{
			// No changes, events or duration countdown happen while the game is paused.
			if (ORK.Game.Paused) return false;
			
			if (!displayOnly)
			{
				for (int i = 0; i < this.condition.Length; ++i)
				{
					// A negative SetAfter disables further timed changes for the condition.
					if (this.condition[i].IsChangeStatus() && this.condition[i].OnTime() && this.condition[i].SetAfter >= 0)
					{
						this.condition[i].SetAfter -= t;
							
						if (this.condition[i].SetAfter <= 0f)
						{
							this.condition[i].SetChange(this.user, this.target, this.castLocalVariables, this.castSelectedData);
							checkStatusBounds = true;
						}
					}
				}
				
				for (int i = 0; i < this.setting.effectEvent.Length; ++i)
				{
					if (this.setting.effectEvent[i].OnTime() && this.eventTime[i] >= 0)
					{
						this.eventTime[i] -= t;
						
						if (this.eventTime[i] <= 0f)
						{
							// Only-once events keep their timer at or below zero, so the >= 0
							// check stops them unless it lands exactly on zero.
							if (!this.setting.effectEvent[i].timeOnlyOnce)
							{
								this.eventTime[i] = this.setting.effectEvent[i].GetTime(this.user,
								                                                        this.target, this.castLocalVariables, this.castSelectedData);
							}
							
							this.setting.effectEvent[i].StartGameEvent(this.user, this.target, this.castLocalVariables, this.castSelectedData);
						}
					}
				}
			}
			
			if (EndAfterType.Time == this.setting.endAfter)
			{
				// Time only counts down in battle or in the field as configured; the end check
				// still runs when it is not counting.
				if (this.endAfter > 0 && (
					this.setting.endAfterTimeInBattle && this.target.Battle.InBattle || this.setting.endAfterTimeInField && !this.target.Battle.InBattle))
				{
					this.endAfter -= t;
					this.target.UI.MarkChangeEffectTime();
				}
				if (this.endAfter <= 0f)
				{
					return true;
				}
			}
			return false;
		}
		
		/// <summary>
		/// Gets the unmodified changes.
		/// </summary>
		/// <returns>The unmodified changes.</returns>
		/// <param name="statusValueChanges">Status value changes.</param>
		public void GetUnmodifiedChanges(ref int[] statusValueChanges)
		{
			for (int i = 0; i < this.condition.Length; ++i)
			{
				if (this.condition[i].IsChangeStatus())
				{
					// Each condition adds into the shared array, so results from all conditions
					// and effects sum per status ID.
					this.condition[i].Setting.GetUnmodifiedChange(ref statusValueChanges, this.user, this.target, new StatusValueChangeSource(this, user),
					                                              this.castLocalVariables, this.castSelectedData);
				}
			}
		}
		
		/// <summary>
		/// Gets the name.
		/// </summary>
		/// <returns>The name.</returns>
		public string GetName()
		{
			return this.setting.GetName();
		}
		
		/// <summary>
		/// Gets the short name.
		/// </summary>
		/// <returns>The short name.</returns>
		public string GetShortName()
		{
			return this.setting.GetShortName();
		}
		
		/// <summary>
		/// Gets the description.
		/// </summary>
		/// <returns>The description.</returns>
		public string GetDescription()
		{
			return this.setting.GetDescription();
		}
		
		/// <summary>
		/// Gets the icon code.
		/// </summary>
		/// <returns>The icon code.</returns>
		public string GetIconTextCode()
		{
			return this.setting.GetIconTextCode();
		}
		
		/// <summary>
		/// Gets the icon.
		/// </summary>
		/// <returns>The icon.</returns>
		public Texture GetIcon()
		{
			return this.setting.GetIcon();
		}
		
		/// <summary>
		/// Gets the content.
		/// </summary>
		/// <returns>The content.</returns>
		public GUIContent GetContent()
		{
			return this.setting.GetContent();
		}
		
		/// <summary>
		/// ID of the effect.
		/// </summary>
		/// <value>The I.</value>
		public int ID
		{
			get
			{
				return this.realID;
			}
		}

		/// <summary>
		/// Gets the type ID.
		/// </summary>
		/// <value>The type ID.</value>
		public int TypeID
		{
			get
			{
				return this.setting.typeID;
			}
		}
		
		public IContentSimple GetTypeContent()
		{
			return ORK.StatusEffectTypes.Get(this.setting.typeID);
		}
		
		/// <summary>
		/// Gets the information menu text.
		/// </summary>
		/// <returns>The info.</returns>
		/// <param name="c">Combatant.</param>
		public string GetInfo(Combatant c)
		{
			return "";
		}
		
		/// <summary>
		/// Shows the add text in console and as flying text.
		/// </summary>
		/// <param name="combatant">Combatant.</param>
		/// <param name="showFlyingText">If set to <c>true</c> show the flying text.</param>
		/// <param name="showConsole">If set to <c>true</c> show the console.</param>
		public void ShowAddText(Combatant combatant, bool showFlyingText, bool showConsole)
		{
			if (this.setting.hidden) return;
			
			if (showFlyingText && !combatant.Setting.blockNotificationsStatusEffect)
			{
				int group = FlyingTextGroup<StatusEffectFlyingTextSettings>.GetGroup(combatant);
				FlyingTextGroup<StatusEffectFlyingTextSettings>[] texts = this.setting.ownFlyingText ?
					this.setting.flyingText : ORK.BattleTexts.statusEffectFlyingText;
				if (texts != null)
				{
					for (int i = 0; i < texts.Length; ++i)
					{
						if (texts[i].CheckCombatant(group))
						{
							texts[i].settings.ShowAdd(this.GetName(), combatant, this);
							break;
						}
					}
				}
			}
			
			if (showConsole && ORK.ConsoleSettings.displayStatus)
			{
				if (this.setting.ownConsoleApply)
				{
					this.setting.consoleApply.Print(combatant, this);
				}
				else
				{
					ORK.ConsoleSettings.statusApplyEffect.Print(combatant, this);
				}
			}
		}
		
		/// <summary>
		/// Shows the miss text in console and as a flying text.
		/// </summary>
		/// <param name="combatant">Combatant.</param>
		/// <param name="showFlyingText">If set to <c>true</c> show flying text.</param>
		/// <param name="showConsole">If set to <c>true</c> show console.</param>
		public void ShowMissText(Combatant combatant, bool showFlyingText, bool showConsole)
		{
			if (this.setting.hidden) return;
			
			if (showFlyingText && !combatant.Setting.blockNotificationsStatusEffect)
			{
				int group = FlyingTextGroup<StatusEffectFlyingTextSettings>.GetGroup(combatant);
				FlyingTextGroup<StatusEffectFlyingTextSettings>[] texts = this.setting.ownFlyingText ?
					this.setting.flyingText : ORK.BattleTexts.statusEffectFlyingText;
				if (texts != null)
				{
					for (int i = 0; i < texts.Length; ++i)
					{
						if (texts[i].CheckCombatant(group))
						{
							texts[i].settings.ShowMiss(this.GetName(), combatant, this);
							break;
						}
					}
				}
			}
			
			if (showConsole && ORK.ConsoleSettings.displayStatus)
			{
				if (this.setting.ownConsoleMiss)
				{
					this.setting.consoleMiss.Print(combatant, this);
				}
				else
				{
					ORK.ConsoleSettings.statusMissEffect.Print(combatant, this);
				}
			}
		}
		
		/// <summary>
		/// Shows the remove text in console and as flying text.
		/// </summary>
		/// <param name="combatant">Combatant.</param>
		/// <param name="showFlyingText">If set to <c>true</c> show flying text.</param>
		/// <param name="showConsole">If set to <c>true</c> show console.</param>
		public void ShowRemoveText(Combatant combatant, bool showFlyingText, bool showConsole)
		{
			if (this.setting.hidden) return;
			
			if (showFlyingText && !combatant.Setting.blockNotificationsStatusEffect)
			{
				int group = FlyingTextGroup<StatusEffectFlyingTextSettings>.GetGroup(combatant);
				FlyingTextGroup<StatusEffectFlyingTextSettings>[] texts = this.setting.ownFlyingText ?
					this.setting.flyingText : ORK.BattleTexts.statusEffectFlyingText;
				if (texts != null)
				{
					for (int i = 0; i < texts.Length; ++i)
					{
						if (texts[i].CheckCombatant(group))
						{
							texts[i].settings.ShowRemove(this.GetName(), combatant, this);
							break;
						}
					}
				}
			}
			
			if (showConsole && ORK.ConsoleSettings.displayStatus)
			{
				if (this.setting.ownConsoleRemove)
				{
					this.setting.consoleRemove.Print(combatant, this);
				}
				else
				{
					ORK.ConsoleSettings.statusRemoveEffect.Print(combatant, this);
				}
			}
		}
		
		////////////////////////////
		// SaveData
		////////////////////////////
		
		public DataObject SaveGame()
		{
			DataObject data = new DataObject();
			data.Set("realID", this.realID);
			data.Set("guid", this.guid);
			data.Set("displayOnly", this.displayOnly);
			
			data.Set("endAfter", this.endAfter);
			data.Set("endAfterMax", this.endAfterMax);
			
			data.Set("timestamp", this.timestamp);
			
			// Display-only effects have no conditions, so no condition data is saved for them.
			if (this.condition.Length > 0)
			{
				DataObject[] conditionData = new DataObject[this.condition.Length];
				for (int i = 0; i < this.condition.Length; ++i)
				{
					conditionData[i] = this.condition[i].SaveGame();
				}
				data.Set("condition", conditionData);
			}
			
			return data;
		}
		
		/// <summary>
		/// Loads a savegame.
		/// </summary>
		/// <param name="data">Data from the savegame-file.</param>
		public void LoadGame(DataObject data)
		{
			if (data == null) return;
			
			data.Get("realID", ref this.realID);
			data.Get("guid", ref this.guid);
			data.Get("displayOnly", ref this.displayOnly);
			
			// Initialize must run after realID and displayOnly are read, since both decide which
			// setting and arrays are built.
			this.Initialize();
			
			data.Get("endAfter", ref this.endAfter);
			data.Get("endAfterMax", ref this.endAfterMax);
			
			data.Get("timestamp", ref this.timestamp);
			
			DataObject[] conditionData = data.GetFileArray("condition");
			if (conditionData != null)
			{
				for (int i = 0; i < conditionData.Length; ++i)
				{
					// Saved conditions beyond the current setting's count are ignored, and missing
					// ones keep their fresh state.
					if (i < this.condition.Length)
					{
						this.condition[i].LoadGame(conditionData[i]);
					}
				}
			}
			
			// Prefabs are only spawned when an owner is known, as in the load constructor.
			if (this.target != null)
			{
				this.AddPrefabs(this.target);
			}
		}
	}
}
