using UnityEngine;
using System;
using MivoDor.Formulas;

namespace MivoDor
{
	/// <summary>
	/// Holds one status value of one combatant. The current value is the real one; the display
	/// value trails it when counting is enabled. With realValueCount set, GetValue and IsDead read
	/// the display value instead.
	/// </summary>
	[System.Serializable]
	/// <summary>
	/// Status Value object.
	/// </summary>
	public class StatusValue : ISaveData
	{
		private int realID = 0;
		private StatusValueSetting setting;
		
		private int baseValue = 0;
		private int currentValue = 0;
		private int displayValue = 0;
		/// <summary>
		/// Float twin of displayValue, so bars can move in steps smaller than one while the shown
		/// number stays whole.
		/// </summary>
		private float displayValueForBar = 0;
		/// <summary>
		/// Seconds left before a count starts; at zero or below, Tick fades right away.
		/// </summary>
		private float countDelay = -1;
		private StatusValueFader fader;
		private Combatant owner = null;
		
		private NotifyCombatantInt changedHandler;
		public event NotifyCombatantInt Changed
		{
			add
			{
				this.changedHandler += value;
			}
			remove
			{
				this.changedHandler -= value;
			}
		}
		private NotifyCombatantInt2 valueChangedHandler;
		public event NotifyCombatantInt2 ValueChanged
		{
			add
			{
				this.valueChangedHandler += value;
			}
			remove
			{
				this.valueChangedHandler -= value;
			}
		}
		private Notify simpleChangedHandler;
		public event Notify SimpleChanged
		{
			add
			{
				this.simpleChangedHandler += value;
			}
			remove
			{
				this.simpleChangedHandler -= value;
			}
		}
		
		private NotifyStatusValueNotification notificationHandler;
		public event NotifyStatusValueNotification Notification
		{
			add
			{
				this.notificationHandler += value;
			}
			remove
			{
				this.notificationHandler -= value;
			}
		}
		
		/// <summary>
		/// Current value at the last CheckBounds that reported a change. CheckBounds reports the
		/// difference to it, so several changes made between checks arrive as one delta.
		/// </summary>
		private int lastCurrentValue = 0;
		
		/// <summary>
		/// Initializes a new instance of the <see cref="MivoDor.StatusValue"/> class.
		/// </summary>
		/// <param name="id">Identifier.</param>
		/// <param name="s">Setting.</param>
		/// <param name="o">Owner.</param>
		public StatusValue(int id, StatusValueSetting s, Combatant o)
		{
			this.realID = id;
			this.setting = s;
			this.owner = o;
		}
		
		/// ################################################################################
		/// # ###
		/// # base properties
		/// # ###
		/// ################################################################################
		/// <summary>
		/// Gets the real identifier.
		/// </summary>
		/// <value>The real identifier.</value>
		public int RealID
		{
			get
			{
				return this.realID;
			}
		}
		/// <summary>
		/// Gets the setting.
		/// </summary>
		/// <value>The setting.</value>
		public StatusValueSetting Setting
		{
			get
			{
				return this.setting;
			}
		}
		
		/// ################################################################################
		/// # ###
		/// # init
		/// # ###
		/// ################################################################################
		/// <summary>
		/// Initializes the base, current and display values.
		/// </summary>
		public void InitValue(int value)
		{
			this.baseValue = value;
			this.currentValue = value;
			this.lastCurrentValue = value;
			this.displayValue = value;
			this.displayValueForBar = this.displayValue;
			
			// Consumable values take their limits from the setting of the status value that caps
			// them.
			if (this.IsConsumable())
			{
				StatusValueSetting max = ORK.StatusValues.Get(this.Setting.maxStatusID);
				this.setting.minValue = max.minValue;
				this.setting.maxValue = max.maxValue;
			}
		}
		/// <summary>
		/// Set the specified baseValue and currentValue.
		/// </summary>
		/// <param name="baseValue">Base value.</param>
		/// <param name="currentValue">Current value.</param>
		public void Set(int baseValue, int currentValue)
		{
			// Taken before the overwrite; this delta drives the change events. No bounds check
			// runs here, so the values are stored as given.
			int change = currentValue - this.currentValue;
			
			this.baseValue = baseValue;
			this.currentValue = currentValue;
			
			this.lastCurrentValue = currentValue;
			
			this.displayValue = currentValue;
			this.displayValueForBar = this.displayValue;
			// Dropping the fader ends any running count, so display and current stay equal after a
			// set.
			this.fader = null;

			if (change != 0)
			{
				if (this.changedHandler != null)
				{
					this.changedHandler(this.owner, this.realID);
				}
				if (this.valueChangedHandler != null)
				{
					this.valueChangedHandler(this.owner, this.realID, change);
				}
			}
			
			// Fires even when nothing changed.
			if (this.simpleChangedHandler != null)
			{
				this.simpleChangedHandler();
			}
		}
		
		/// ################################################################################
		/// # ###
		/// # display
		/// # ###
		/// ################################################################################
		/// <summary>
		/// Updates the display.
		/// </summary>
		private void UpdateDisplay()
		{
			// With counting, the display fades from its bar position to the new current value
			// after countDelay; without it, the display jumps.
			if (this.setting.countToValue)
			{
				this.countDelay = this.setting.countDelay;
				// The fader is built once and reused, so later changes restart it from wherever
				// the bar is.
				if (this.fader == null)
				{
					this.fader = new StatusValueFader(this.setting.countInterpolate, this.setting.countTime, 
					                                  this.IsExperience(), this.setting.expFromMinimum);
				}
				// Experience fades also carry the current range, so the bar can keep the old
				// level's limits while counting across a level change.
				if (this.IsExperience())
				{
					this.fader.Start(
						this.displayValueForBar, 
						this.currentValue, 
						this.GetMinValue(),
						this.GetMaxValue());
				}
				else
				{
					this.fader.Start(this.displayValueForBar, this.currentValue);
				}
			}
			else
			{
				this.displayValue = this.currentValue;
				this.displayValueForBar = this.displayValue;
			}
		}
		
		/// <summary>
		/// Stops the fade.
		/// </summary>
		public void StopFade()
		{
			// Does nothing unless a fade is running.
			if(this.fader != null && this.fader.Fading)
			{
				this.fader.Fading = false;
				this.displayValue = this.currentValue;
				this.displayValueForBar = this.displayValue;
			}
		}
		/// <summary>
		/// Updates the display MinMax.
		/// </summary>
		public void UpdateDisplayMinMax()
		{
			// Hands the current range to the fader, e.g. after the level changed.
			if(this.fader != null)
			{
				this.fader.AddMinMax(this.GetMinValue(),this.GetMaxValue());
			}
		}
		
		/// <summary>
		/// Gets the display value.
		/// </summary>
		/// <returns>The display value.</returns>
		public int GetDisplayValue()
		{
			return this.displayValue;
		}
		/// <summary>
		/// Gets the display value for bar.
		/// </summary>
		/// <returns>The display value for bar.</returns>
		public float GetDisplayValueForBar()
		{
			return this.displayValueForBar;
		}
		/// <summary>
		/// Gets the display minimum value.
		/// </summary>
		/// <returns>The display minimum value.</returns>
		public int GetDisplayMinValue()
		{
			// During an experience count, the bar keeps the range the fader holds instead of the
			// current level's.
			if (this.IsExperience() && this.fader != null && this.fader.Fading && this.fader.HasMinMax)
			{
				return this.fader.MinValue;
			}
			return this.GetMinValue();
		}
		/// <summary>
		/// Gets the display max value.
		/// </summary>
		/// <returns>The display max value.</returns>
		public int GetDisplayMaxValue()
		{
			if (this.IsExperience() && this.fader != null && this.fader.Fading && this.fader.HasMinMax)
			{
				return this.fader.MaxValue;
			}
			return this.GetMaxValue();
		}
		
		/// ################################################################################
		/// # ###
		/// # tick
		/// # ###
		/// ################################################################################
		/// <summary>
		/// Tick the specified time.
		/// </summary>
		/// <param name="t">Delta time.</param>
		public void Tick(float t)
		{
			if(this.fader != null && this.fader.Fading)
			{
				// Only counted down here; UpdateDisplay sets the delay again on each change.
				if(this.countDelay > 0)
				{
					this.countDelay -= t;
				}
				if(this.countDelay <= 0)
				{
					int display = this.displayValue;
					float displayBar = this.displayValue;
					this.fader.Fade(ref displayBar, t);
					
					// Rounded, so 41.6 shows as 42.
					this.displayValue = (int)Mathf.Round(displayBar);
					
					if(display != this.displayValue)
					{
						this.displayValueForBar = displayBar;
						// With realValueCount, the display is the value the game reads. Bounds,
						// death and level-up are checked at every counted step, not once when the
						// real value changed. The delta reported here is 0.
						if(this.setting.realValueCount)
						{
							this.CheckBounds(true, true);
							if(this.valueChangedHandler != null)
							{
								this.valueChangedHandler(this.owner, this.realID, 0);
							}
							this.owner.FireChanged(false);
						}
						if(this.simpleChangedHandler != null)
						{
							this.simpleChangedHandler();
						}
					}
					else if (this.setting.countSmoothBars &&
					         Mathf.Abs(displayBar-this.displayValueForBar) >= ((float)this.GetMaxValue()/(float)Screen.width))
					{
						// Refreshes the bar without a number change once it has moved about one
						// screen pixel's worth at full width. That is max over screen width, e.g.
						// 1000 / 1920 ≈ 0.52 units.
						this.displayValueForBar = displayBar;
						if(this.simpleChangedHandler != null)
						{
							this.simpleChangedHandler();
						}
					}
					else if(!this.fader.Fading)
					{
						// Once the fader has stopped, both values snap to the real value so
						// rounding never leaves the display one off.
						this.displayValue = this.currentValue;
						this.displayValueForBar = this.currentValue;
						if(this.simpleChangedHandler != null)
						{
							this.simpleChangedHandler();
						}
					}
				}
			}
		}
		
		/// ################################################################################
		/// # ###
		/// # notification
		/// # ###
		/// ################################################################################
		/// <summary>
		/// Shows the notifications.
		/// </summary>
		/// <param name="type">Type.</param>
		/// <param name="change">Change.</param>
		/// <param name="showFlyingText">If set to <c>true</c> show flying text.</param>
		/// <param name="showConsole">If set to <c>true</c> show console.</param>
		/// <param name="source">Source.</param>
		public void ShowNotifications(StatusValueNotificationType type, int change, bool showFlyingText, bool showConsole, 
			StatusValueChangeSource source)
		{
			// A block only shows block text; nothing is printed to the console.
			if(StatusValueNotificationType.Blocked == type)
			{
				if(showFlyingText)
				{
					this.setting.ShowBlockFlyingText(this.owner, (source != null ? source.flyingTextTargetObject : null));
				}
			}
			else
			{
				if(showFlyingText)
				{
					this.setting.ShowFlyingText(this.owner, change, 
					                            StatusValueNotificationType.CriticalSet == type ||
					                            StatusValueNotificationType.CriticalAdd == type, source);
				}
				if(showConsole && ORK.ConsoleSettings.displayStatus)
				{
					if(StatusValueNotificationType.NormalSet == type ||
					   StatusValueNotificationType.CriticalSet == type)
					{
						if(this.setting.ownConsoleSet)
						{
							this.setting.consoleSet.Print(this.owner, this.setting, this.currentValue);
						}
						else
						{
							ORK.ConsoleSettings.statusSetSV.Print(this.owner, this.setting, this.currentValue);
						}
					}
					else
					{
						// Decreases are printed as a positive amount. A zero change is printed as
						// a decrease unless consoleIgnoreZeroDamage is set.
						if(change > 0)
						{
							if(this.setting.ownConsoleIncrease)
							{
								this.setting.consoleIncrease.Print(this.owner, this.setting, change);
							}
							else
							{
								ORK.ConsoleSettings.statusIncreaseSV.Print(this.owner, this.setting, change);
							}
						}
						else if(change < 0 || 
						        !this.setting.consoleIgnoreZeroDamage)
						{
							if(this.setting.ownConsoleDecrease)
							{
								this.setting.consoleDecrease.Print(this.owner, this.setting, (-change));
							}
							else
							{
								ORK.ConsoleSettings.statusDecreaseSV.Print(this.owner, this.setting, (-change));
							}
						}
					}
				}
			}
		}
		
		/// ################################################################################
		/// # ###
		/// # preview
		/// # ###
		/// ################################################################################
		/// <summary>
		/// Gets the preview value.
		/// </summary>
		/// <returns>The preview value.</returns>
		public int GetPreviewValue(bool display)
		{
			// While a preview exists, its minValue array holds the previewed current value. The
			// display flag only matters without a preview.
			if (this.owner.Status.PreviewAvailable)
			{
				return this.owner.Status.Preview.statusValue.minValue[this.realID];
			}
			return (display ? this.GetDisplayValue() : this.currentValue);
		}
		/// <summary>
		/// Gets the preview value max.
		/// </summary>
		/// <returns>The preview value max.</returns>
		public int GetPreviewValueMax(bool display)
		{
			// Reads the preview's maxValue array instead.
			if(this.owner.Status.PreviewAvailable)
			{
				return this.owner.Status.Preview.statusValue.maxValue[this.realID];
			}
			return (display ? this.GetDisplayValue() : this.currentValue);
		}
		/// <summary>
		/// Gets the preview minimum value.
		/// </summary>
		/// <returns>The preview minimum value.</returns>
		public int GetPreviewMinValue()
		{
			// Same rules as GetMinValue, but other status values are read through their preview
			// values.
			if(this.IsNormal())
			{
				if(this.setting.useOtherMinMax)
				{
					return this.owner.Status[this.setting.otherMinID].GetPreviewValue(false);
				}
			}
			else if(this.IsConsumable())
			{
				return this.owner.Status[this.setting.maxStatusID].GetPreviewMinValue();
			}
			else if(this.IsExperience())
			{
				if(this.IsClassLevel())
				{
					if(!this.setting.expFromMinimum)
					{
						StatusDevelopment dev = this.owner.Class.Current.Development;
						if(dev != null)
						{
							return dev.GetValueAtLevel(this.owner, this.realID, this.owner.Class.Level, false);
						}
						else
						{
							return owner.Status.GetValueAtLevel(this.realID, this.owner.Status.Level);
						}
					}
				}
				else if(this.IsBaseLevel())
				{
					if(!this.setting.expFromMinimum)
					{
						return owner.Status.GetValueAtLevel(this.realID, this.owner.Status.Level);
					}
				}
			}
			return this.setting.minValue;
		}
		/// <summary>
		/// Gets the preview max value.
		/// </summary>
		/// <returns>The preview max value.</returns>
		public int GetPreviewMaxValue()
		{
			if(this.IsNormal())
			{
				if(this.setting.useOtherMinMax)
				{
					return this.owner.Status[this.setting.otherMaxID].GetPreviewValue(false);
				}
			}
			else if(this.IsConsumable())
			{
				return this.owner.Status[this.setting.maxStatusID].GetPreviewValue(false);
			}
			else if(this.IsExperience())
			{
				if(this.IsClassLevel() || (this.IsNoneLevel() && this.setting.expNoneClassDev))
				{
					StatusDevelopment dev = this.owner.Class.Current.Development;
					if(dev != null)
					{
						return dev.GetValueAtLevel(this.owner, this.realID, (this.owner.Class.Level+1), false);
					}
				}
				return owner.Status.GetValueAtLevel(this.realID, (this.owner.Status.Level+1));
			}
			return this.setting.maxValue;
		}
		/// <summary>
		/// Finals the preview value.
		/// </summary>
		/// <param name="modifier">Modifier.</param>
		public void FinalPreviewValue(float modifier)
		{
			// Stores the combined formula's preview result in the preview's value slot, scaled by
			// modifier and cut to int. Nothing is clamped here.
			if(this.IsCombined() && this.owner.Status.PreviewAvailable)
			{
				this.owner.Status.Preview.statusValue.minValue[this.realID] = (int)ORK.Formulas.Get(
					this.setting.combinedFormulaID).CalculatePreview(new FormulaCall(this.setting.initialValueCombined, 
					                                                                 this.owner, this.owner));
				this.owner.Status.Preview.statusValue.minValue[this.realID] = (int)(this.owner.Status.Preview.statusValue.minValue[this.realID] * 
				                                                     modifier);
			}
		}
		
		/// <summary>
		/// Gets the compare value preview.
		/// </summary>
		/// <returns>The compare value preview.</returns>
		/// <param name="setter">Setter.</param>
		public float GetCompareValuePreview(ValueSetter setter)
		{
			// Percent of the previewed max: 50 with max 200 gives 25. A max of 0 makes the float
			// division give infinity or NaN.
			float value = this.GetPreviewValue(false);
			if(setter == ValueSetter.Percent)
			{
				float max = this.GetPreviewMaxValue();
				value /= (max/100);
			}
			return value;
		}
		
		/// <summary>
		/// Adds the value preview.
		/// </summary>
		/// <param name="add">Add.</param>
		/// <param name="statusValue">Status value.</param>
		/// <param name="ignoreBarrier">If set to <c>true</c> ignore barrier.</param>
		public void AddValuePreview(int add, ref int[] statusValue, bool ignoreBarrier)
		{
			// Works only on the passed array. Barriers may shrink add and change other entries of
			// statusValue.
			if(this.owner.Status.Effects.CanChangeStatusValue(this.realID, add))
			{
				if(!ignoreBarrier && add < 0 && this.IsConsumable() && this.setting.barrier != null)
				{
					for(int i = 0; i < this.setting.barrier.Length; i++)
					{
						this.setting.barrier[i].ConsumePreview(this.owner, ref add, ref statusValue);
					}
				}
		
				statusValue[this.realID] += add;
				
				int min = this.GetPreviewMinValue();
				int max = 0;
				// Same cap rule as CheckBounds: below the level cap only the setting's maximum
				// applies.
				if((this.IsBaseLevel() && this.owner.Status.Level < this.owner.Status.MaxLevel)
				   || (this.IsClassLevel() && this.owner.Class.Level < this.owner.Class.MaxLevel))
				{
					max = this.setting.maxValue;
				}
				else
				{
					max = GetPreviewMaxValue();
				}
				if(statusValue[this.realID] < min)
				{
					statusValue[this.realID] = min;
				}
				else if(statusValue[this.realID] > max)
				{
					statusValue[this.realID] = max;
				}
			}
		}
		
		/// ################################################################################
		/// # ###
		/// # get
		/// # ###
		/// ################################################################################
		/// <summary>
		/// Gets the real value.
		/// </summary>
		/// <value>The real value.</value>
		public int RealValue
		{
			get
			{
				return this.currentValue;
			}
		}
		/// <summary>
		/// Gets the value.
		/// </summary>
		/// <returns>The value.</returns>
		public int GetValue()
		{
			// With realValueCount, the counted display value is what other code sees.
			return (this.setting.realValueCount ? this.displayValue : this.currentValue);
		}
		/// <summary>
		/// Gets the base value.
		/// </summary>
		/// <returns>The base value.</returns>
		public int GetBaseValue()
		{
			return this.baseValue;
		}
		/// <summary>
		/// Lower limit by type. Normal uses another status's value if useOtherMinMax is set.
		/// Consumable uses its max status's minimum. Level experience without expFromMinimum uses
		/// the current level's threshold, so the range runs from this level to the next. Otherwise
		/// the setting's minimum applies.
		/// </summary>
		public int GetMinValue()
		{
			if(this.IsNormal())
			{
				if(this.setting.useOtherMinMax)
				{
					return this.owner.Status[this.setting.otherMinID].GetValue();
				}
			}
			else if(this.IsConsumable())
			{
				return this.owner.Status[this.setting.maxStatusID].GetMinValue();
			}
			else if(this.IsExperience())
			{
				if(this.IsClassLevel())
				{
					if(!this.setting.expFromMinimum)
					{
						StatusDevelopment dev = this.owner.Class.Current.Development;
						if(dev != null)
						{
							return dev.GetValueAtLevel(this.owner, this.realID, this.owner.Class.Level, false);
						}
						else
						{
							return owner.Status.GetValueAtLevel(this.realID, this.owner.Status.Level);
						}
					}
				}
				else if(this.IsBaseLevel())
				{
					if(!this.setting.expFromMinimum)
					{
						return owner.Status.GetValueAtLevel(this.realID, this.owner.Status.Level);
					}
				}
			}
			return this.setting.minValue;
		}
		/// <summary>
		/// Gives the same results as GetMinValue; the type checks exclude each other, so the branch
		/// order doesn't change the outcome.
		/// </summary>
		public int GetMinValue2()
		{
			if(this.IsConsumable())
			{
				return this.owner.Status[this.setting.maxStatusID].GetMinValue();
			}
			else if(this.IsClassLevel())
			{
				if(!this.setting.expFromMinimum)
				{
					StatusDevelopment dev = this.owner.Class.Current.Development;
					if(dev != null)
					{
						return dev.GetValueAtLevel(this.owner, this.realID, this.owner.Class.Level, false);
					}
					else
					{
						return owner.Status.GetValueAtLevel(this.realID, this.owner.Status.Level);
					}
				}
			}
			else if(this.IsBaseLevel())
			{
				if(!this.setting.expFromMinimum)
				{
					return owner.Status.GetValueAtLevel(this.realID, this.owner.Status.Level);
				}
			}
			else if(this.IsNormal())
			{
				if(this.setting.useOtherMinMax)
				{
					return this.owner.Status[this.setting.otherMinID].GetValue();
				}
			}
			return this.setting.minValue;
		}
		/// <summary>
		/// Gets the max value.
		/// </summary>
		/// <returns>The max value.</returns>
		public int GetMaxValue()
		{
			if(this.IsNormal())
			{
				if(this.setting.useOtherMinMax)
				{
					return this.owner.Status[this.setting.otherMaxID].GetValue();
				}
			}
			else if(this.IsConsumable())
			{
				// Consumables are capped by the current value of their max status.
				return this.owner.Status[this.setting.maxStatusID].GetValue();
			}
			else if(this.IsExperience())
			{
				if(this.IsBaseLevel())
				{
					return owner.Status.GetValueAtLevel(this.realID, (this.owner.Status.Level + 1));
				}
				else if(this.IsClassLevel())
				{
					// Without a class development, the base level table is used.
					StatusDevelopment dev = this.owner.Class.Current.Development;
					if(dev != null)
					{
						return dev.GetValueAtLevel(this.owner, this.realID, (this.owner.Class.Level+1), false);
					}
					else
					{
						return owner.Status.GetValueAtLevel(this.realID, (this.owner.Status.Level + 1));
					}
				}
				else if(this.IsNoneLevel())
				{
					// None-level experience takes its cap from expNoneMaxType; any other type
					// falls through to the setting's maximum.
					if(this.setting.expNoneMaxType == NoneExperienceMaxType.NextLevel)
					{
						if(this.setting.expNoneClassDev)
						{
							StatusDevelopment dev = this.owner.Class.Current.Development;
							if(dev != null)
							{
								return dev.GetValueAtLevel(this.owner, this.realID, (this.owner.Class.Level+1), false);
							}
						}
						return owner.Status.GetValueAtLevel(this.realID, (this.owner.Status.Level+1));
					}
					if(NoneExperienceMaxType.CurrentLevel == this.setting.expNoneMaxType)
					{
						if(this.setting.expNoneClassDev)
						{
							StatusDevelopment dev = this.owner.Class.Current.Development;
							if(dev != null)
							{
								return dev.GetValueAtLevel(this.owner, this.realID, (this.owner.Class.Level), false);
							}
						}
						return owner.Status.GetValueAtLevel(this.realID, this.owner.Status.Level);
					}
					if(NoneExperienceMaxType.MaxValue == this.setting.expNoneMaxType)
					{
						return this.setting.maxValue;
					}
				}
			}
			return this.setting.maxValue;
		}
		
		/// <summary>
		/// Gets the calculated consume potential.
		/// </summary>
		/// <returns>The consume potential.</returns>
		public int GetConsumePotential()
		{
			// Non-consumables give 0.
			int result = 0;
			if(this.IsConsumable())
			{
				// What can still be taken: value above minimum plus what each barrier status can
				// absorb, counted recursively. Example: 30 above min with one barrier holding 20
				// gives 50.
				result += this.GetValue() - this.GetMinValue();
				if(this.setting.barrier != null)
				{
					for(int i = 0; i < this.setting.barrier.Length; i++)
					{
						result += this.owner.Status[this.setting.barrier[i].statusID].GetConsumePotential();
					}
				}
			}
			return result;
		}
		
		/// ################################################################################
		/// # ###
		/// # type get
		/// # ###
		/// ################################################################################
		public int GetTypeValue(StatusValueGetValue getType)
		{
			if(getType == StatusValueGetValue.CurrentValue)
			{
				return this.GetValue();
			}
			else if(StatusValueGetValue.BaseValue == getType)
			{
				return this.GetBaseValue();
			}
			else if(StatusValueGetValue.MinValue == getType)
			{
				return this.GetMinValue();
			}
			else if(StatusValueGetValue.MaxValue == getType)
			{
				return this.GetMaxValue();
			}
			else if(StatusValueGetValue.DisplayValue == getType)
			{
				return this.GetDisplayValue();
			}
			else if(StatusValueGetValue.PreviewValue == getType)
			{
				return this.GetPreviewValue(false);
			}
			else if(StatusValueGetValue.PreviewMaxValue == getType)
			{
				return this.GetPreviewMaxValue();
			}
			else if(StatusValueGetValue.PreviewMinValue == getType)
			{
				return this.GetPreviewMinValue();
			}
			// Unknown get types yield 0.
			return 0;
		}
		
		/// ################################################################################
		/// # ###
		/// # set
		/// # ###
		/// ################################################################################
		/// <summary>
		/// Sets the value request.
		/// </summary>
		/// <param name="newValue">New value.</param>
		/// <param name="isCritical">If set to <c>true</c> is critical.</param>
		/// <param name="ignoreBarrier">If set to <c>true</c> ignore barrier.</param>
		/// <param name="showFlyingText">If set to <c>true</c> show flying text.</param>
		/// <param name="showConsole">If set to <c>true</c> show console.</param>
		public void SetValueAccess(int newValue, bool isCritical, bool ignoreBarrier,
			bool showFlyingText, bool showConsole, StatusValueChangeSource source)
		{
			// Routes the change through ORK.Access; SetValue applies it directly.
			ORK.Access.Combatant.SetStatusValue(this.owner, this.realID, newValue, isCritical, ignoreBarrier,
				showFlyingText, showConsole, source);
		}
		/// <summary>
		/// Sets the value.
		/// </summary>
		/// <param name="newValue">New value.</param>
		/// <param name="isCritical">If set to <c>true</c> is critical.</param>
		/// <param name="ignoreBarrier">If set to <c>true</c> ignore barrier.</param>
		/// <param name="showFlyingText">If set to <c>true</c> show flying text.</param>
		/// <param name="showConsole">If set to <c>true</c> show console.</param>
		public void SetValue(int newValue, bool isCritical, bool ignoreBarrier, 
			bool showFlyingText, bool showConsole, StatusValueChangeSource source)
		{
			// Barriers can shrink this; every later step uses the reduced change.
			int change = newValue - this.currentValue;

			if(this.owner.Status.Effects.CanChangeStatusValue(this.realID, change))
			{
				// Only losses on consumables pass through barriers. They run in array order, each
				// getting what the previous one left.
				if(!ignoreBarrier && change < 0 && this.IsConsumable() && this.setting.barrier != null)
				{
					for(int i = 0; i < this.setting.barrier.Length; i++)
					{
						this.setting.barrier[i].Consume(this.owner, ref change, isCritical, false, false, 
							showFlyingText, showConsole, source);
					}
				}
				
				// The flying text shows the change after barriers and before clamping.
				if(showFlyingText)
				{
					this.setting.ShowFlyingText(this.owner, change, isCritical, source);
				}
				
				int last = this.currentValue;
				
				this.currentValue += change;
				
				this.RealValueCountDeathSafety();

				// Statistics record the unclamped change.
				ORK.Battle.Settings.battleStatistics.CollectStatusValue(source != null ? source.combatant : null,
					this.owner, this.realID, change);

				if(showConsole && ORK.ConsoleSettings.displayStatus)
				{
					if(this.setting.ownConsoleSet)
					{
						this.setting.consoleSet.Print(this.owner, this.setting, this.currentValue);
					}
					else
					{
						ORK.ConsoleSettings.statusSetSV.Print(this.owner, this.setting, this.currentValue);
					}
				}
				
				this.setting.UseChangeEvents(change, last, this.currentValue, source, this.owner);

				// Setting a value never triggers death or level-up checks.
				this.CheckBounds(false, false);
				
				// Compared after clamping, so a change clamped back to the old value fires no
				// Changed event.
				if(last != this.currentValue)
				{
					if(this.changedHandler != null)
					{
						this.changedHandler(this.owner, this.realID);
					}
					if(this.simpleChangedHandler != null)
					{
						this.simpleChangedHandler();
					}
				}
				
				// The notification carries the change before clamping, not what was actually
				// applied.
				if(this.notificationHandler != null)
				{
					this.notificationHandler(this.owner, this.realID, change, 
						(isCritical ? StatusValueNotificationType.CriticalSet : StatusValueNotificationType.NormalSet),
						showFlyingText, showConsole, source);
				}
			}
			else
			{
				// Blocked by status effects: nothing changes and a Blocked notification with zero
				// change goes out.
				if(showFlyingText)
				{
					this.setting.ShowBlockFlyingText(this.owner, (source != null ? source.flyingTextTargetObject : null));
				}
				if(this.notificationHandler != null)
				{
					this.notificationHandler(this.owner, this.realID, 0, 
						StatusValueNotificationType.Blocked,
						showFlyingText, showConsole, source);
				}
			}
		}
		
		/// ################################################################################
		/// # ###
		/// # add
		/// # ###
		/// ################################################################################
		/// <summary>
		/// Adds the value request.
		/// </summary>
		/// <param name="addValue">Add value.</param>
		/// <param name="isCritical">If set to <c>true</c> is critical.</param>
		/// <param name="checkDeath">If set to <c>true</c> check death.</param>
		/// <param name="checkLevelUp">If set to <c>true</c> check level up.</param>
		/// <param name="ignoreBarrier">If set to <c>true</c> ignore barrier.</param>
		/// <param name="showFlyingText">If set to <c>true</c> show flying text.</param>
		/// <param name="showConsole">If set to <c>true</c> show console.</param>
		public void AddValueAccess(int addValue, bool isCritical,
			bool checkDeath, bool checkLevelUp, bool ignoreBarrier,
			bool showFlyingText, bool showConsole, StatusValueChangeSource source)
		{
			ORK.Access.Combatant.AddStatusValue(this.owner, this.realID, addValue, isCritical,
				checkDeath, checkLevelUp, ignoreBarrier, showFlyingText, showConsole, source);
		}
		/// <summary>
		/// Adds the value.
		/// </summary>
		/// <param name="addValue">Add value.</param>
		/// <param name="isCritical">If set to <c>true</c> is critical.</param>
		/// <param name="checkDeath">If set to <c>true</c> check death.</param>
		/// <param name="checkLevelUp">If set to <c>true</c> check level up.</param>
		/// <param name="ignoreBarrier">If set to <c>true</c> ignore barrier.</param>
		/// <param name="showFlyingText">If set to <c>true</c> show flying text.</param>
		/// <param name="showConsole">If set to <c>true</c> show console.</param>
		public void AddValue(int addValue, bool isCritical, bool checkDeath,
			bool checkLevelUp, bool ignoreBarrier,
			bool showFlyingText, bool showConsole, StatusValueChangeSource source)
		{
			if(this.owner.Status.Effects.CanChangeStatusValue(this.realID, addValue))
			{
				if(!ignoreBarrier && addValue < 0 && this.IsConsumable() && this.setting.barrier != null)
				{
					for(int i = 0; i < this.setting.barrier.Length; i++)
					{
						// Barriers receive the death and level-up flags too.
						this.setting.barrier[i].Consume(this.owner, ref addValue, isCritical, checkDeath, checkLevelUp, 
							showFlyingText, showConsole, source);
					}
				}
				
				if(showFlyingText)
				{
					this.setting.ShowFlyingText(this.owner, addValue, isCritical, source);
				}
				
				int last = this.currentValue;
				
				this.currentValue += addValue;
				
				this.RealValueCountDeathSafety();

				ORK.Battle.Settings.battleStatistics.CollectStatusValue(source != null ? source.combatant : null,
					this.owner, this.realID, addValue);

				if(showConsole && ORK.ConsoleSettings.displayStatus)
				{
					if(addValue > 0)
					{
						if(this.setting.ownConsoleIncrease)
						{
							this.setting.consoleIncrease.Print(this.owner, this.setting, addValue);
						}
						else
						{
							ORK.ConsoleSettings.statusIncreaseSV.Print(this.owner, this.setting, addValue);
						}
					}
					else if(addValue < 0 || 
					        !this.setting.consoleIgnoreZeroDamage)
					{
						if(this.setting.ownConsoleDecrease)
						{
							this.setting.consoleDecrease.Print(this.owner, this.setting, (-addValue));
						}
						else
						{
							ORK.ConsoleSettings.statusDecreaseSV.Print(this.owner, this.setting, (-addValue));
						}
					}


				}

				this.setting.UseChangeEvents(addValue, last, this.currentValue, source, this.owner);

				// Death and level-up checks only run when requested.
				this.CheckBounds(checkDeath, checkLevelUp);

				if(last != this.currentValue)
				{
					if(this.changedHandler != null)
					{
						this.changedHandler(this.owner, this.realID);
					}
					if(this.simpleChangedHandler != null)
					{
						this.simpleChangedHandler();
					}
				}
				
				if(this.notificationHandler != null)
				{
					this.notificationHandler(this.owner, this.realID, addValue, 
						(isCritical ? StatusValueNotificationType.CriticalAdd : StatusValueNotificationType.NormalAdd),
						showFlyingText, showConsole, source);
				}
			}
			else
			{
				if(showFlyingText)
				{
					this.setting.ShowBlockFlyingText(this.owner, (source != null ? source.flyingTextTargetObject : null));
				}
				if(this.notificationHandler != null)
				{
					this.notificationHandler(this.owner, this.realID, 0, 
						StatusValueNotificationType.Blocked, 
						showFlyingText, showConsole, source);
				}
			}
		}
		
		/// ################################################################################
		/// # ###
		/// # reset
		/// # ###
		/// ################################################################################
		/// <summary>
		/// Resets the value.
		/// </summary>
		public void ResetValue(int bonus, bool checkBounds)
		{
			// Without checkBounds the value is neither clamped nor reported. With it, death can be
			// checked but never a level-up.
			this.currentValue = this.baseValue + bonus;
			if(checkBounds)
			{
				this.CheckBounds(true, false);
			}
		}
		
		/// ################################################################################
		/// # ###
		/// # set base
		/// # ###
		/// ################################################################################
		/// <summary>
		/// Sets the base value.
		/// </summary>
		/// <param name="newValue">New value.</param>
		public void SetBaseValueAccess(int newValue)
		{
			ORK.Access.Combatant.SetBaseStatusValue(this.owner, this.realID, newValue);
		}
		/// <summary>
		/// Sets the base value.
		/// </summary>
		/// <param name="newValue">New value.</param>
		public void SetBaseValue(int newValue)
		{
			// The base value is not clamped here.
			int last = this.baseValue;
			this.baseValue = newValue;
			if(last != this.baseValue)
			{
				// Only normal values mark the status for a reset.
				if(this.IsNormal())
				{
					this.owner.Status.MarkResetStatus();
				}
				
				// Only Changed fires; ValueChanged and SimpleChanged don't.
				if(this.changedHandler != null)
				{
					this.changedHandler(this.owner, this.realID);
				}
			}
		}
		
		/// ################################################################################
		/// # ###
		/// # add base
		/// # ###
		/// ################################################################################
		/// <summary>
		/// Adds the base value.
		/// </summary>
		/// <param name="addValue">Add value.</param>
		public void AddBaseValueAccess(int addValue)
		{
			ORK.Access.Combatant.AddBaseStatusValue(this.owner, this.realID, addValue);
		}
		/// <summary>
		/// Adds the base value.
		/// </summary>
		/// <param name="addValue">Add value.</param>
		public void AddBaseValue(int addValue)
		{
			int newValue = this.baseValue + addValue;
			int last = this.baseValue;
			this.baseValue = newValue;
			if(last != this.baseValue)
			{
				if(this.IsNormal())
				{
					this.owner.Status.MarkResetStatus();
				}
				
				if(this.changedHandler != null)
				{
					this.changedHandler(this.owner, this.realID);
				}
			}
		}
		
		/// ################################################################################
		/// # ###
		/// # final
		/// # ###
		/// ################################################################################
		/// <summary>
		/// Finals the value.
		/// </summary>
		public void FinalValue(float modifier)
		{
			// Only combined normal values are computed; the formula result replaces the current
			// value.
			if(this.IsCombined())
			{
				this.currentValue = (int)ORK.Formulas.Get(
					this.setting.combinedFormulaID).Calculate(new FormulaCall(this.setting.initialValueCombined, 
					                                                          this.owner, this.owner));
				// Both steps cut toward zero: 57.9 becomes 57, times 1.5 gives 85.5, stored as 85.
				this.currentValue = (int)(this.currentValue * modifier);
				if(this.currentValue < this.GetMinValue())
				{
					this.currentValue = this.GetMinValue();
				}
				else if(this.currentValue > this.GetMaxValue())
				{
					this.currentValue = this.GetMaxValue();
				}
				
				this.RealValueCountDeathSafety();
				// Updates the display but fires no events and leaves lastCurrentValue as it was,
				// so the next CheckBounds reports this change.
				this.UpdateDisplay();
			}
		}
		
		/// ################################################################################
		/// # ###
		/// # max
		/// # ###
		/// ################################################################################
		/// <summary>
		/// Checks the bounds.
		/// </summary>
		/// <param name="checkDeath">If set to <c>true</c> check death.</param>
		/// <param name="checkLevelUp">If set to <c>true</c> check level up.</param>
		public void CheckBounds(bool checkDeath, bool checkLevelUp)
		{
			int min = this.GetMinValue();
			int max = 0;
			// Below the level cap, experience is only capped by the setting's maximum. It can pass
			// the next level's threshold so CheckLevelUp can see it. Only at the cap is it held to
			// GetMaxValue.
			if((this.IsBaseLevel() && this.owner.Status.Level < this.owner.Status.MaxLevel) 
			   || (this.IsClassLevel() && this.owner.Class.Level < this.owner.Class.MaxLevel) )
			{
				max = this.setting.maxValue;
			}
			else
			{
				max = this.GetMaxValue();
			}
			
			// A range with min above max collapses to min, so both values end up at min.
			if(min > max)
			{
				max = min;
			}
			
			if(this.currentValue < min)
			{
				this.currentValue = min;
			}
			else if(this.currentValue > max)
			{
				this.currentValue = max;
			}
			// The base value is held to the same range.
			if(this.baseValue < min)
			{
				this.baseValue = min;
			}
			else if(this.baseValue > max)
			{
				this.baseValue = max;
			}
			
			// Events, display update and the owner notification happen only when the value differs
			// from the last reported one, including changes made before this call.
			if(this.currentValue != this.lastCurrentValue)
			{
				if(this.valueChangedHandler != null)
				{
					this.valueChangedHandler(this.owner, this.realID, (this.currentValue - this.lastCurrentValue));
				}
				if(this.simpleChangedHandler != null)
				{
					this.simpleChangedHandler();
				}
				// The fade targets the clamped value.
				this.UpdateDisplay();
				this.lastCurrentValue = this.currentValue;
				this.owner.FireChanged(false);
			}
			
			if(this.IsConsumable())
			{
				// Death is only checked for consumables whose deathOn isn't None. Level-up is
				// only checked for base or class level experience.
				if(StatusValueDeathType.None != this.setting.deathOn && checkDeath)
				{
					this.owner.Status.CheckDeath();
				}
			}
			else if(checkLevelUp)
			{
				if(this.IsBaseLevel() || this.IsClassLevel())
				{
					string newLevel = "";
					// The new level's name is not used here.
					this.owner.Status.CheckLevelUp(ref newLevel);
				}
			}
		}

		/// <summary>
		/// Determines whether this instance reached its maximum value.
		/// </summary>
		/// <returns><c>true</c> if the maximum value is reached; otherwise, <c>false</c>.</returns>
		public bool MaxReached()
		{
			// Experience values never count as maxed.
			if(this.IsConsumable() && this.currentValue >= this.owner.Status[this.setting.maxStatusID].GetValue())
			{
				return true;
			}
			else if(this.IsNormal() && this.currentValue >= this.GetMaxValue())
			{
				return true;
			}
			
			return false;
		}
		
		/// <summary>
		/// Gets the compare value.
		/// </summary>
		/// <returns>The compare value.</returns>
		/// <param name="getType">Type.</param>
		/// <param name="setter">Setter.</param>
		public float GetCompareValue(StatusValueGetValue getType, ValueSetter setter)
		{
			float value = this.GetTypeValue(getType);
			if(setter == ValueSetter.Percent)
			{
				float max = this.GetMaxValue();
				// Example: 50 with max 200 gives 25; a max of 0 gives infinity or NaN.
				value /= (max/100);
			}
			return value;
		}
		
		/// <summary>
		/// Gets the status as percent.
		/// </summary>
		/// <value>The percent.</value>
		public float Percent
		{
			get
			{
				// Position within min to max: min 10, max 110, value 60 gives 50. Equal min and
				// max divide by zero.
				float min = this.GetMinValue();
				float max = this.GetMaxValue() - min;
				float value = this.GetValue() - min;
				
				value /= (max/100);
				return value;
			}
		}
		
		/// <summary>
		/// Gets the status as percent for preview.
		/// </summary>
		/// <value>The percentage preview.</value>
		public float PercentPreview
		{
			get
			{
				float min = this.GetPreviewMinValue();
				float max = this.GetPreviewMaxValue() - min;
				float value = this.GetPreviewValue(false) - min;
				
				value /= (max/100);
				return value;
			}
		}
		
		/// <summary>
		/// Determines whether this instance is dead.
		/// </summary>
		/// <returns><c>true</c> if this instance is dead; otherwise, <c>false</c>.</returns>
		public bool IsDead()
		{
			// With realValueCount, death follows the counted display, so it happens when the count
			// reaches the limit, not when the real value does.
			if(this.setting.IsConsumable() &&
			   	(
					(this.setting.deathOn == StatusValueDeathType.OnMinimum &&
					 (this.setting.realValueCount ? this.displayValue : this.currentValue) <= this.GetMinValue())
					 ||
					(this.setting.deathOn == StatusValueDeathType.OnMaximum &&
					 (this.setting.realValueCount ? this.displayValue : this.currentValue) >= this.GetMaxValue())
				)
			) 	
			{
				return true;
			}
			return false;
		}

		/// <summary>
		/// Keeps the counted display value from reaching the death value while the real value hasn't.
		/// </summary>
		private void RealValueCountDeathSafety()
		{
			if (this.setting.realValueCount && this.setting.IsConsumable())
			{
				if (StatusValueDeathType.OnMinimum == this.setting.deathOn)
				{
					int min = this.GetMinValue();
					// Example: min 0, real value 5, display counted down to 0. The display is held
					// at 1 until the real value also reaches 0, so IsDead, which reads the display
					// value here, doesn't report death early.
					if (this.displayValue <= min && this.currentValue > min)
					{
						this.displayValue = min+1;
						this.displayValueForBar = this.displayValue;
					}
				}
				else if (StatusValueDeathType.OnMaximum == this.setting.deathOn)
				{
					int max = this.GetMaxValue();
					if (this.displayValue >= max && this.currentValue < max)
					{
						this.displayValue = max-1;
						this.displayValueForBar = this.displayValue;
					}
				}
			}
		}
		
		/// ################################################################################
		/// # ###
		/// # type
		/// # ###
		/// ################################################################################
		/// <summary>
		/// Determines whether this instance is normal.
		/// </summary>
		/// <returns><c>true</c> if this instance is normal; otherwise, <c>false</c>.</returns>
		public bool IsNormal()
		{
			return (this.setting.type == StatusValueType.Normal);
		}
		/// <summary>
		/// Determines whether this instance is consumable.
		/// </summary>
		/// <returns><c>true</c> if this instance is consumable; otherwise, <c>false</c>.</returns>
		public bool IsConsumable()
		{
			return (StatusValueType.Consumable == this.setting.type);
		}
		/// <summary>
		/// Determines whether this instance is experience.
		/// </summary>
		/// <returns><c>true</c> if this instance is experience; otherwise, <c>false</c>.</returns>
		public bool IsExperience()
		{
			return (StatusValueType.Experience == this.setting.type);
		}
		/// <summary>
		/// Determines whether this instance is base level.
		/// </summary>
		/// <returns><c>true</c> if this instance is base level; otherwise, <c>false</c>.</returns>
		public bool IsBaseLevel()
		{
			return (StatusValueType.Experience == this.setting.type && 
				ExperienceType.Level == this.setting.expType);
		}
		/// <summary>
		/// Determines whether this instance is class level.
		/// </summary>
		/// <returns><c>true</c> if this instance is class level; otherwise, <c>false</c>.</returns>
		public bool IsClassLevel()
		{
			return (StatusValueType.Experience == this.setting.type && 
				ExperienceType.ClassLevel == this.setting.expType);
		}
		/// <summary>
		/// Determines whether this instance none level.
		/// </summary>
		/// <returns><c>true</c> if this instance none level; otherwise, <c>false</c>.</returns>
		public bool IsNoneLevel()
		{
			return (StatusValueType.Experience == this.setting.type &&
				this.setting.expType == ExperienceType.None);
		}
		/// <summary>
		/// Determines whether this instance is combined.
		/// </summary>
		/// <returns><c>true</c> if this instance is combined; otherwise, <c>false</c>.</returns>
		public bool IsCombined()
		{
			// Only normal values can be combined.
			return (StatusValueType.Normal == this.setting.type && this.setting.combined);
		}
		
		/// ################################################################################
		/// # ###
		/// # save and load
		/// # ###
		/// ################################################################################
		/// <summary>
		/// Saves the game.
		/// </summary>
		public DataObject SaveGame()
		{
			DataObject data = new DataObject();
			
			// LoadGame reads these same keys, so both must change together, and saves already
			// written use these names.
			data.Set("realID", this.realID);
			data.Set("b", this.baseValue);
			data.Set("c", this.currentValue);
			data.Set("l", this.lastCurrentValue);
			
			return data;
		}
		/// <summary>
		/// Loads the game.
		/// </summary>
		/// <param name="data">Data.</param>
		public void LoadGame(DataObject data)
		{
			if(data != null)
			{
				data.Get("realID", ref this.realID);
				// The setting is looked up again from the loaded ID, replacing the one given at
				// construction.
				this.setting = ORK.StatusValues.Get(this.realID);
				
				data.Get("b", ref this.baseValue);
				data.Get("c", ref this.currentValue);
				data.Get("l", ref this.lastCurrentValue);
				
				// Any running count is dropped and the display snaps to the loaded value; no
				// events fire.
				this.StopFade();
				
				this.displayValue = this.currentValue;
				this.displayValueForBar = this.displayValue;
			}
		}
	}
}
