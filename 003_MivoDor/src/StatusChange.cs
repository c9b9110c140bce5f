using System;
using System.Text;
using MivoDor.AI;

namespace MivoDor
{
	/// <summary>
	/// Handles status changes (status values, status effects, audio, game events, ...).
	/// </summary>
	public class StatusChange : BaseData
	{
		/// <summary>
		/// The game event used when the status changes are blocked.
		/// </summary>
		[ORKEditorHelp("Blocked Game Event", "Select the game event asset used when the status changes are blocked." +
		               "\nThe user will be used as event object, the target will be used as starting object, the action" +
		               " is available as (local) selected data via the key 'action'." +
		               "\nThe event will perform per target, with and without using an actual action (i.e. battle events)" +
		               " and shares local variables and selected data with battle events animating the action.", "")]
		[ORKEditorLayout("blockable", true, autoInit=true, endCheckGroup=true)]
		public AssetSource<ORKGameEvent> blockedGameEvent;
		
		public StatusChange ()
		{
			this.cancelCasts = false;
			this.blockable = false;
			this.gameEvent = new AssetSource<ORKGameEvent>();
			this.audioSetting = new PlayAudioCombatant ();
			this.consume = new ValueChange[0];
			this.useAttackEffects = false;
			this.useDefenceEffects = false;
			this.effect = new StatusEffectCast[0];
		}
		
		/// <summary>
		/// Define whether to cancel the casting process when using the status changes.
		/// </summary>
		[ORKEditorHelp("Cancel Casting", "If the combatant is currently casting an action (and it's cancelable), the cast is canceled." +
		               "\nCasting can also be chanceled by status value changes individually.", "")]
		public bool cancelCasts;
		/// <summary>
		/// Define whether the consuming can be blocked.
		/// </summary>
		[ORKEditorHelp("Blockable", "The status changes can be blocked (decided by the combatants block chance)." +
		               "\nIf the combatant blocks, all status value and status effect changes will be blocked." +
		               "\nStatus value changes can also be blocked individually.", "")]
		public bool blockable;
		/// <summary>
		/// The game event.
		/// </summary>
		[ORKEditorInfo(separator=true, labelText="Game Event Settings")]
		[ORKEditorHelp("Game Event", "Select the game event asset used when the status changes are used." +
		               "\nThe user will be used as event object, the target will be used as starting object, the action" +
		               " is available as (local) selected data via the key 'action'." +
		               "\nThe event will perform per target, with and without using an actual action (i.e. battle events)" +
		               " and shares local variables and selected data with battle events animating the action.", "")]
		public AssetSource<ORKGameEvent> gameEvent;
		/// <summary>
		/// Sound settings.
		/// </summary>
		[ORKEditorInfo(separator=true, labelText="Audio Settings")]
		public PlayAudioCombatant audioSetting;
		/// <summary>
		/// Status value changes.
		/// </summary>
		[ORKEditorInfo(separator=true, labelText="Status Value Changes")]
		public ValueChange[] consume;
		/// <summary>
		/// Define if the attack status effects of the user are applied to the target.
		/// </summary>
		[ORKEditorInfo(separator=true, labelText="Status Effect Casts")]
		[ORKEditorHelp("Use Attack Effects", 
		               "Use the user's attack status effects on the target.\nAttack status effects can come from status effects," +
		               " equipment, passive abilities, combatants and classes." +
		               "\nFor use costs, the user is also the target.", "")]
		public bool useAttackEffects;
		/// <summary>
		/// Define if the defence status effects of the target are applied to the user.
		/// </summary>
		[ORKEditorHelp("Use Defence Effects", 
		               "Use the target's defence status effects on the user.\nDefence status effects can come from status effects," +
		               " equipment, passive abilities, combatants and classes." +
		               "\nFor use costs, the user is also the target.", "")]
		public bool useDefenceEffects;
		/// <summary>
		/// The status effects that are changed.
		/// </summary>
		[ORKEditorArray(false, "Add Status Effect", "Add a status effect cast to the list.", "",
		                "Remove", "Remove this status effect cast from the list.", "",
		                isCopy=true,
		                isMove=true,
		                foldout=true, 
		                foldoutText=new string[] {"Status Effect Cast", 
		                	"Define the status effect and the change that will be made.", ""})]
		public StatusEffectCast[] effect;
		
		/// <summary>
		/// Sets the data.
		/// Use <see cref="IData.GetData()"/> to save this data.
		/// </summary>
		/// <returns>The data.</returns>
		/// <param name="data">The data.</param>
		public override void SetData (DataObject data)
		{
			base.SetData (data);
			
			// Audio settings are stored flat in the same data object, so they are only read when
			// the "useSoundType" key shows they are present.
			if (data.Contains<bool>("useSoundType"))
			{
				this.audioSetting.SetData (data);
			}
		}
		
		/// <summary>
		/// Starts the game event.
		/// </summary>
		/// <param name="eventAsset">Event asset.</param>
		/// <param name="user">User.</param>
		/// <param name="target">Target.</param>
		/// <param name="selectedData">Selected data.</param>
		/// <param name="localVariables">Local variables.</param>
		protected virtual void StartGameEvent(ORKGameEvent eventAsset, Combatant user, Combatant target,
		                                      SelectedDataHandler selectedData, VariableHandler localVariables)
		{
			if (eventAsset != null)
			{
				ORK.GameEventTicker.StartEvent(eventAsset, user, target, selectedData, localVariables, true, null);
			}
		}
		/// <summary>
		/// Use the status changes.
		/// </summary>
		/// <param name="user">User.</param>
		/// <param name="target">Target.</param>
		/// <param name="flyingTextTargetObject">Flying text target object.</param>
		/// <param name="damageFactor">Damage factor.</param>
		/// <param name="damageMultiplier">Damage multiplier.</param>
		/// <param name="changeSource">Change source.</param>
		/// <param name="results">Results.</param>
		/// <param name="isCritical">If set to <c>true</c> is critical.</param>
		/// <param name="damageType">Damage type.</param>
		/// <param name="localVariables"> Local variables.</param>
		/// <param name="selectedData">Selected data.</param>
		public virtual void Use(Combatant user, Combatant target,
		                        UnityEngine.GameObject flyingTextTargetObject, 
		                        float damageFactor, float damageMultiplier, 
		                        IStatusValueChangeSource changeSource, 
		                        ActionResults results, bool isCritical, DamageType damageType,
		                        VariableHandler localVariables, SelectedDataHandler selectedData)
		{
			// The sound always plays on the target, whether or not the change is blocked.
			this.audioSetting.Play (target);
			
			// One block roll covers all value changes and effects; on a block none of them apply,
			// casting is not cancelled, and only the blocked event starts.
			if (this.blockable && ORK.GameSettings.CheckRandom(target.Status.GetBlockChance(user)))
			{
				if (results != null)
				{
					results.block++;
				}
				if (damageType != null && damageType.useBlock)
				{
					target.Animations.Play(damageType.blockAnimationTypeID);
				}
				// The block flying text is suppressed when the target's setting hides block texts.
				if (!target.Setting.blockFlyingTextsBlocking)
				{
					ORK.Access.Battle.ShowBlockFlyingText("", target, flyingTextTargetObject, changeSource as IContent);
				}
				// start blocked game event
				this.StartGameEvent((ORKGameEvent)this.blockedGameEvent, user, target, selectedData, localVariables);
			}
			else
			{
				// A cast is cancelled before any value change is made, and only when the change
				// was not blocked.
				if (this.cancelCasts)
				{
					target.Actions.CancelCast();
				}
				
				for (int i = 0; i < this.consume.Length; ++i)
				{
					// Each value change checks its own requirements; a failing entry is skipped
					// and the rest still apply.
					if (this.consume[i].CheckRequirements(user, target))
					{
						this.consume[i].ChangeValue(user, target,
						                            flyingTextTargetObject, damageFactor, damageMultiplier,
						                            changeSource, results, isCritical, damageType,
						                            localVariables , selectedData);
					}
				}
				
				// Effects are applied after all value changes, so they act on the changed values.
				this.ApplyEffects (user, target, localVariables, selectedData);
				
				// Death is checked only after both value changes and effects, so an effect cannot
				// be skipped by an earlier kill in this call.
				target.Status.CheckDeath(user);

				// start game event
				this.StartGameEvent((ORKGameEvent)this.gameEvent, user, target, selectedData, localVariables);
			}
		}
		/// <summary>
		/// Applies the attack and defence effects, as well as the status effects in this instance.
		/// </summary>
		/// <param name="user">User.</param>
		/// <param name="target">Target.</param>
		/// <param name="localVariables">Local variables.</param>
		/// <param name="selectedData">Selected data.</param>
		protected virtual void ApplyEffects(Combatant user, Combatant target,
		                                    VariableHandler localVariables, SelectedDataHandler selectedData)
		{
			if (this.useAttackEffects)
			{
				// The user's attack effects hit the target, and the target's defence effects hit
				// the user.
				user.Status.Effects.UseAttackEffects (target);
			}
			if (this.useDefenceEffects)
			{
				target.Status.Effects.UseDefenceEffects (user);
			}
			for (int s = 0; s < this.effect.Length; ++s)
			{
				this.effect[s].ChangeEffect(user, target, false, null, null, localVariables, selectedData);
			}
		}
		
		/// <summary>
		/// Checks if the shortcut can be used by the combatant.
		/// </summary>
		/// <returns><c>true</c>, if combatant has enough to use, <c>false</c> otherwise.</returns>
		/// <param name="user">User.</param>
		/// <param name="localVariables">Local variables.</param>
		/// <param name="selectedData">Selected data.</param>
		public virtual bool CanUse(Combatant user, VariableHandler localVariables, SelectedDataHandler selectedData)
		{
			for (int i = 0; i < consume.Length; ++i)
			{
				// Changes that may exceed the use cost are skipped, since they never block use;
				// the user stands as both user and target.
				if (!consume[i].exceedUseCost && consume[i].CheckRequirements(user, user))
				{
					var value = user.Status[consume[i].statusID].GetValue ();
					var change = consume[i].GetChange (user, user, 1.0f, 1.0f, localVariables, selectedData, null, false);
					
					// A cost is unaffordable when it would take more than the user has: an add of
					// -30 or a sub of 30 fails with a value of 20 and passes with 30.
					if ((consume[i].IsAdd && change < 0 && value < -change)
					    || (consume[i].IsSub && change > 0 && value < change))
					{
						// not enough
						return false;
					}
				}
			}
			return true;
		}
		
		/// <summary>
		/// Get the cost text.
		/// </summary>
		/// <returns>The cost text.</returns>
		/// <param name="user">User.</param>
		/// <param name="ability">Ability.</param>
		/// <param name="actionCost">Action cost.</param>
		/// <param name="localVariables">Local variables.</param>
		/// <param name="selectedData">Selected data.</param>
		public virtual string GetCostText(Combatant user, AbilityShortcut ability, float actionCost,
		                                  VariableHandler localVariables, SelectedDataHandler selectedData)
		{
			StringBuilder builder = new StringBuilder();
			
			// Each part goes first or last depending on the display settings, so use count and
			// action cost either wrap the value changes or follow them.
			if (ORK.TextDisplaySettings.useCostDisplay.useCountFirst)
			{
				ORK.TextDisplaySettings.useCostDisplay.AddUseCount(ref builder, ability);
			}
			if (ORK.TextDisplaySettings.useCostDisplay.actionCostFirst)
			{
				ORK.TextDisplaySettings.useCostDisplay.AddActionCost(ref builder, actionCost);
			}
			for (int i = 0; i < consume.Length; ++i)
			{
				if (consume[i].CheckRequirements (user, user))
				{
					ORK.TextDisplaySettings.useCostDisplay.AddValueChange(ref builder, user, consume[i], localVariables, selectedData);
				}
			}
			if (!ORK.TextDisplaySettings.useCostDisplay.actionCostFirst)
			{
				ORK.TextDisplaySettings.useCostDisplay.AddActionCost(ref builder, actionCost);
			}
			if (!ORK.TextDisplaySettings.useCostDisplay.useCountFirst)
			{
				ORK.TextDisplaySettings.useCostDisplay.AddUseCount(ref builder, ability);
			}
			
			return builder.ToString ();
		}
		/// <summary>
		/// Get the cost text.
		/// </summary>
		/// <returns>The cost text.</returns>
		/// <param name="user">User.</param>
		/// <param name="item">Item.</param>
		/// <param name="actionCost">Action cost.</param>
		/// <param name="localVariables">Local variables.</param>
		/// <param name="selectedData">Selected data.</param>
		public virtual string GetCostText(Combatant user, ItemShortcut item, float actionCost,
		                                  VariableHandler localVariables, SelectedDataHandler selectedData)
		{
			// Items have no use count, so only the action cost is placed around the value changes.
			StringBuilder builder = new StringBuilder();
			
			if (ORK.TextDisplaySettings.useCostDisplay.actionCostFirst)
			{
				ORK.TextDisplaySettings.useCostDisplay.AddActionCost(ref builder, actionCost);
			}
			
			for (int i = 0; i < this.consume.Length; ++i)
			{
				if (this.consume[i].CheckRequirements (user, user))
				{
					ORK.TextDisplaySettings.useCostDisplay.AddValueChange(ref builder, user, this.consume[i], localVariables, selectedData);
				}
			}
			
			if (!ORK.TextDisplaySettings.useCostDisplay.actionCostFirst)
			{
				ORK.TextDisplaySettings.useCostDisplay.AddActionCost(ref builder, actionCost);
			}
			
			return builder.ToString ();
		}
		
		/// <summary>
		/// Get the status value change source.
		/// </summary>
		/// <returns><c>true</c>, on success, <c>false</c> otherwise.</returns>
		/// <param name="info">Change information.</param>
		/// <param name="user">Change user.</param>
		/// <param name="target">Change target.</param>
		/// <param name="localVariables">Local variables.</param>
		/// <param name="selectedData">Selected data.</param>
		public virtual bool GetChangeInfo(StatusValueChangeInformation info, Combatant user, Combatant target,
		                                  VariableHandler localVariables, SelectedDataHandler selectedData)
		{
			bool redraw = false;
			for (int i = 0; i < this.consume.Length; ++i)
			{
				if (this.consume[i].CheckRequirements(user, target))
				{
					int changeValue = this.consume[i].GetDisplayChangeMin(user, target, 1.0f, 1.0f, localVariables, selectedData);
					int changeValue2 = this.consume[i].GetDisplayChangeMax(user, target, 1.0f, 1.0f, localVariables, selectedData);
					
					// Sub changes are turned negative and set changes into the difference from the
					// current preview value, so all can be added: setting to 50 from 80 gives -30.
					if (consume[i].IsSub)
					{
						changeValue *= -1;
						changeValue2 *= -1;
					}
					else if (consume[i].IsSet)
					{
						changeValue -= info.minValue[consume[i].statusID];
						// Max is compared against the preview maximum and min against the preview
						// minimum, so each bound moves on its own.
						changeValue2 -= info.maxValue[consume[i].statusID];
					}
					// A redraw is needed when either the minimum or maximum change is
					// nonzero.
					if (!redraw && (changeValue != 0 || changeValue2 != 0))
					{
						redraw = true;
					}
					target.Status[consume[i].statusID].AddValuePreview(changeValue, ref info.minValue, consume[i].ignoreBarrier);
					target.Status[consume[i].statusID].AddValuePreview(changeValue2, ref info.maxValue, consume[i].ignoreBarrier);
				}
			}
			return redraw;
		}
		/// <summary>
		/// Gets the changed values.
		/// </summary>
		/// <param name="user">User.</param>
		/// <param name="target">Target.</param>
		/// <param name="localVariables">Local variables.</param>
		/// <param name="selectedData">Selected data.</param>
		/// <param name="statusValueChanges">Status value changes.</param>
		public virtual void GetUnmodifiedChanges(Combatant user, Combatant target,
		                                         VariableHandler localVariables, SelectedDataHandler selectedData,
		                                         ref int[] statusValueChanges)
		{
			for (int i = 0; i < this.consume.Length; ++i)
			{
				if (this.consume[i].CheckRequirements(user, target))
				{
					int changeValue = this.consume[i].GetChange(user, target, 1.0f, 1.0f, localVariables, selectedData, null, false);
					
					if (this.consume[i].IsSub)
					{
						changeValue *= -1;
					}
					else if (this.consume[i].IsSet)
					{
						// A set becomes the difference from the target's current value, so the
						// array adds up total change per status value.
						changeValue -= target.Status[this.consume[i].statusID].GetValue();
					}
					// The array must be as long as the status value list; changes to the same
					// value from several entries add up.
					statusValueChanges[this.consume[i].statusID] += changeValue;
				}
			}
		}
		/// <summary>
		/// Gets the status effect changes.
		/// </summary>
		/// <returns>The status effect changes.</returns>
		/// <param name="castType">Cast type.</param>
		public virtual System.Collections.Generic.List<int> GetStatusEffectChanges(EffectCast castType)
		{
			System.Collections.Generic.List<int> effects = new System.Collections.Generic.List<int>();
			this.GetStatusEffectChanges (castType, ref effects);
			return effects;
		}
		/// <summary>
		/// Gets the status effect changes.
		/// </summary>
		/// <param name="castType">Cast type.</param>
		/// <param name="list">List</param>
		public virtual void GetStatusEffectChanges(EffectCast castType, ref System.Collections.Generic.List<int> list)
		{
			for (int i = 0; i < this.effect.Length; ++i)
			{
				if (this.effect[i].effectCast == castType)
				{
					if (this.effect[i].useType)
					{
						// A type cast adds every status effect of that type by index, and
						// duplicates are skipped so each effect ID appears once.
						for (int j = 0; j < ORK.StatusEffects.Count; ++j)
						{
							if (ORK.StatusEffects.Get(j).typeID == this.effect[i].typeID)
							{
								if (!list.Contains(j))
								{
									list.Add(j);
								}
							}
						}
					}
					else
					{
						if (!list.Contains(this.effect[i].effectID))
						{
							list.Add(this.effect[i].effectID);
						}
					}
				}
			}
		}
	}
}
