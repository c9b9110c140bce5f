using UnityEngine;

namespace MivoDor
{
	/// <summary>
	/// Describes an instance created by a status effect.
	/// </summary>
	public class StatusCondition : ISaveData
	{
		/// <summary>
		/// Creates a new instance of the <see cref="MivoDor.StatusCondition"/> class.
		/// </summary>
		/// <param name="parent">The status effect owning the status condition.</param>
		/// <param name="setting">The status condition setting to use.</param>
		public StatusCondition(StatusEffect parent, StatusConditionSetting setting)
		{
			this.parent = parent;
			this.setting = setting;
		}

		private StatusEffect parent;
		private StatusConditionSetting setting;
		private float setAfter = 0.0f;

		private int changeDone = 0;
		/// <summary>
		/// Fractional remainder of changes not yet applied, carried between updates when
		/// keepOverflow is set.
		/// </summary>
		private float overflow = 0.0f;
		
		/// <summary>
		/// Gets the status condition setting.
		/// </summary>
		/// <value>The status condition setting.</value>
		public StatusConditionSetting Setting
		{
			get
			{
				return this.setting;
			}
		}
		
		/// <summary>
		/// Gets or sets the time to next set.
		/// </summary>
		/// <value>The set after time.</value>
		public float SetAfter
		{
			get
			{
				return this.setAfter;
			}
			set
			{
				this.setAfter = value;
			}
		}
		
		/// <summary>
		/// Determines if this status condition change a status value.
		/// </summary>
		/// <returns><c>true</c>, if if this status condition change a status value, <c>false</c> otherwise.</returns>
		public bool IsChangeStatus()
		{
			// Only non-absorbing conditions that are not blocked are counted as changing a status
			// value.
			return (this.setting.changeBlock == ChangeBlock.None && !this.setting.absorb);
		}
		
		/// <summary>
		/// Determines if this status condition should update after applying the effect.
		/// </summary>
		/// <returns><c>true</c>, if on apply, <c>false</c> otherwise.</returns>
		public bool OnApply()
		{
			return this.setting.setOn == StatusConditionSetOn.Apply;
		}
		
		/// <summary>
		/// Determines if this status condition should update after removing the effect.
		/// </summary>
		/// <returns><c>true</c>, if on remove, <c>false</c> otherwise.</returns>
		public bool OnRemove()
		{
			return (StatusConditionSetOn.Remove == this.setting.setOn);
		}
		
		/// <summary>
		/// Determines if this status condition should update on battle turn start.
		/// </summary>
		/// <returns><c>true</c>, if on battle turn start, <c>false</c> otherwise.</returns>
		public bool OnTurnStart()
		{
			return StatusConditionSetOn.TurnStart == this.setting.setOn;
		}
		
		/// <summary>
		/// Determines if this status condition should update on battle turn end.
		/// </summary>
		/// <returns><c>true</c>, if on battle turn end, <c>false</c> otherwise.</returns>
		public bool OnTurnEnd()
		{
			return StatusConditionSetOn.TurnEnd == this.setting.setOn;
		}
		
		/// <summary>
		/// Determines if this status condition should update according to a time event.
		/// </summary>
		/// <returns><c>true</c>, if on time, <c>false</c> otherwise.</returns>
		public bool OnTime()
		{
			return StatusConditionSetOn.Time == this.setting.setOn;
		}

		/// <summary>
		/// Gets the change amount of this condition. 
		/// </summary>
		/// <returns>The change amount.</returns>
		/// <param name="user">The user of the status condition.</param>
		/// <param name="target">The target owning the status condition.</param>
		/// <param name="source">The source of the status condition.</param>
		/// <param name="castLocalVariables">Local variables of the cast battle event.</param>
		/// <param name="castSelectedData">Selected data of the cast battle event.</param>
		private int GetChange(Combatant user, 
		                      Combatant target,
		                      StatusValueChangeSource source,
		                      VariableHandler castLocalVariables,
		                      SelectedDataHandler castSelectedData)
		{
			// Without keepOverflow each update rounds on its own and the carried fraction is
			// dropped.
			if(!this.setting.keepOverflow)
			{
				this.overflow = 0.0f;
			}
			
			float tmpValue = 0.0f;
			if(this.setting.setter == ValueSetter.Percent)
			{
				StatusValue s = target.Status[this.setting.statusID];
				if(s.IsConsumable())
				{
					// Percent of a consumable value uses its maximum, e.g. 10% of max 250 gives
					// 25; other values use their current value.
					tmpValue = s.GetMaxValue() *
						this.setting.value.GetValue(user, target, castLocalVariables, castSelectedData)
						/ 100.0f;
				}
				else
				{
					tmpValue = s.GetValue() *
						this.setting.value.GetValue(user, target, castLocalVariables, castSelectedData)
						/ 100.0f;
				}
			}
			else if(ValueSetter.Value == this.setting.setter)
			{
				tmpValue = this.setting.value.GetValue(user, target, castLocalVariables, castSelectedData);
			}

			if(this.setting.useAttributeChanges)
			{
				this.setting.attributeChanges.GetChange(ref tmpValue, user, target, source, true);
			}
			
			this.overflow += ValueHelper.GetRounded(tmpValue, this.setting.rounding);
			int add = 0;
			// Rounds toward zero and keeps the rest, e.g. overflow -2.7 applies -2 and keeps -0.7,
			// and 1.4 applies 1 and keeps 0.4.
			if(this.overflow < 0.0f)
			{
				add = (int)Mathf.Ceil(this.overflow);
			}
			else if(this.overflow > 0.0f)
			{
				add = (int)Mathf.Floor(this.overflow);
			}
			this.overflow -= add;
			return add;
		}
		/// <summary>
		/// Sets the change.
		/// </summary>
		/// <param name="user">The user of the status condition.</param>
		/// <param name="target">The target owning the status condition.</param>
		/// <param name="castLocalVariables">Local variables of the cast battle event.</param>
		/// <param name="castSelectedData">Selected data of the cast battle event.</param>
		public void SetChange(Combatant user, 
		                      Combatant target,
		                      VariableHandler castLocalVariables,
		                      SelectedDataHandler castSelectedData)
		{
			// Time-based conditions that repeat restart their countdown before the change is
			// applied.
			if(this.OnTime() && !this.setting.timeOnlyOnce)
			{
				this.setAfter = this.setting.setEvery.GetValue(user, target, castLocalVariables, castSelectedData);
			}
			
			StatusValueChangeSource source = new StatusValueChangeSource(this.parent, user);
			
			int change = this.GetChange(user, target, source, castLocalVariables, castSelectedData);
			
			if(SimpleOperator.Add == this.setting.simpleOperator)
			{
				target.Status[this.setting.statusID].AddValueAccess(change, false, false, false, 
				                                                    this.setting.ignoreBarrier,
				                                                    this.setting.showText,
				                                                    this.setting.showConsole, source);
				// changeDone sums the net change so ResetChange can later give it back.
				this.changeDone += change;
				if(change < 0)
				{
					this.PlayDamageAnimation(target);
				}
			}
			else if(SimpleOperator.Sub == this.setting.simpleOperator)
			{
				target.Status[this.setting.statusID].AddValueAccess(-change, false, false, false, 
				                                                    this.setting.ignoreBarrier,
				                                                    this.setting.showText,
				                                                    this.setting.showConsole, source);
				this.changeDone -= change;
				if(change > 0)
				{
					this.PlayDamageAnimation(target);
				}
			}
			else if(SimpleOperator.Set == this.setting.simpleOperator)
			{
				int pre = target.Status[this.setting.statusID].GetValue();
				target.Status[this.setting.statusID].SetValueAccess(change, false,
				                                                    this.setting.ignoreBarrier,
				                                                    this.setting.showText,
				                                                    this.setting.showConsole, source);
				// For Set only the last set value is kept, not the difference from the previous
				// value.
				this.changeDone = change;
				// Damage animation plays only if setting the value lowered it.
				if(change - pre < 0)
				{
					this.PlayDamageAnimation(target);
				}
			}
		}
		/// <summary>
		/// Attempts to reset the change done to the target.
		/// </summary>
		/// <param name="target">The target owning the status condition.</param>
		/// <param name="isCombined">Instead of affecting the non-combined status value, affect the combined status value (e.g. HP/MHP).</param>
		public void ResetChange(Combatant target, bool isCombined)
		{
			// Only normal values are reset by the status reset, and combined and non-combined
			// values are reset in separate calls.
			if(target.Status[this.setting.statusID].IsNormal()
			   && target.Status[this.setting.statusID].IsCombined() == isCombined)
			{
				if(SimpleOperator.Add == this.setting.simpleOperator
					|| SimpleOperator.Sub == this.setting.simpleOperator)
				{
					// changeDone is added back as stored, with no text, console output or barrier
					// handling.
					target.Status[this.setting.statusID].AddValueAccess(this.changeDone, false, false, false, 
					                                                    false, false, false, null);
				}
				else if(SimpleOperator.Set == this.setting.simpleOperator)
				{
					target.Status[this.setting.statusID].SetValueAccess(
						this.changeDone, false, false, false, false, null);
				}
			}
		}
		
		/// <summary>
		/// Plays the damage animation of the combatant.
		/// </summary>
		/// <param name="target">The combatant to play the animation on.</param>
		private void PlayDamageAnimation(Combatant target)
		{
			if(this.setting.animateDamage)
			{
				if(target.Status[this.setting.statusID].Setting.animateDamage)
				{
					DamageType dt = ORK.DamageTypes.Get(this.setting.damageTypeID);
					if(dt.useDamage)
					{
						target.Animations.Play(dt.damageAnimationTypeID);
					}
				}
			}
		}


		/// <summary>
		/// Only runtime progress is saved; parent and setting are supplied again through the
		/// constructor on load.
		/// </summary>
		public DataObject SaveGame()
		{
			DataObject od = new DataObject();
			od.Set("setAfter", this.setAfter);
			od.Set("changeDone", this.changeDone);
			od.Set("overflow", this.overflow);
			return od;
		}
		
		public void LoadGame(DataObject data)
		{
			// Null data leaves the fresh defaults of zero.
			if(data != null)
			{
				data.Get("setAfter", ref this.setAfter);
				data.Get("changeDone", ref this.changeDone);
				data.Get("overflow", ref this.overflow);
			}
		}
	}
}
