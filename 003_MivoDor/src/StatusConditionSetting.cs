using UnityEngine;

namespace MivoDor
{
	/// <summary>
	/// Class StatusConditionSetting.
	/// </summary>
	public class StatusConditionSetting : BaseData
	{
		public StatusConditionSetting()
		{
			this.statusID = 0;
			this.changeBlock = ChangeBlock.None;
			
			this.absorb = false;
			this.ignoreBarrier = false;
			
			this.showText = true;
			this.showConsole = true;
			
			this.value = new FloatValue();
			this.simpleOperator = SimpleOperator.Add;
			this.setter = ValueSetter.Percent;
			this.rounding = Rounding.None;
			
			this.setOn = StatusConditionSetOn.Apply;
			this.timeInitialUse = true;
			this.timeOnlyOnce = false;
			
			this.keepOverflow = false;
			
			this.animateDamage = false;
			this.damageTypeID = 0;
			
			this.useAttributeChanges = false;
		}

		/// <summary>
		/// Status value to change.
		/// </summary>
		[ORKEditorHelp("Status Value", "Select the status value that will be changed by the status effect.", "")]
		[ORKEditorInfo(ORKDataType.StatusValue)]
		public int statusID;
		/// <summary>
		/// Change block.
		/// </summary>
		[ORKEditorHelp("Change Block", "Select if changes to this status value are blocked:\n- None: All changes are allowed.\n- Negative: Negative changes (i.e. reducing the status value) are not allowed." +
		               "\n- Positive: Positive changes (i.e. increasing the status value) are not allowed.\n- All: No changes are allowed at all.", "")]
		public ChangeBlock changeBlock;
		
		/// <summary>
		/// Absorb.
		/// </summary>
		[ORKEditorHelp("Absorb Damage", "The combatant absorbs damage to the selected status value dealt by abilities/items with 'Use Absorb Effect' enabled.", "")]
		[ORKEditorInfo(labelText = "Absorb Settings", separator = true)]
		[ORKEditorLayout("changeBlock", ChangeBlock.None)]
		public bool absorb;
		[ORKEditorHelp("Ignore Barrier", "Ignore the barrier values of 'Consumable' type status values and target the status value directly.\nIf disabled, any barrier status values will first try to consume damage.", "")]
		[ORKEditorInfo(labelText = "Change Settings", separator = true)]
		[ORKEditorLayout(elseCheckGroup = true)]
		public bool ignoreBarrier;
		
		/// <summary>
		/// Show flying text.
		/// </summary>
		[ORKEditorHelp("Show Flying Text", "The status value's refresh/damage flying text will be displayed.", "")]
		public bool showText;
		/// <summary>
		/// Show console.
		/// </summary>
		[ORKEditorHelp("Show Console", "The status value's change will be displayed in the console.", "")]
		public bool showConsole;
		
		/// <summary>
		/// Change value.
		/// </summary>
		[ORKEditorInfo("Change Value", "The value used to change the status value.\nWhen using a formula, the combatant with the status effect applied is used as user and target of the formula.", "", endFoldout = true)]
		public FloatValue value;
		/// <summary>
		/// How to use the value.
		/// </summary>
		[ORKEditorHelp("Operator", "Either 'Add' or subtract ('Sub') the value, or 'Set' the status value to the change value.", "")]
		[ORKEditorInfo(isEnumToolbar = true, toolbarWidth = 50)]
		public SimpleOperator simpleOperator;
		/// <summary>
		/// How to change the status value using the value.
		/// </summary>
		[ORKEditorHelp("Set In", "Either set the value in 'Percent' or the given 'Value'.\n'Consumable' type status values use their maximum status value to calculate the 'Percent' value.", "")]
		[ORKEditorInfo(isEnumToolbar = true, toolbarWidth = 75)]
		public ValueSetter setter;
		/// <summary>
		/// Rounding.
		/// </summary>
		[ORKEditorHelp("Rounding", "Define how the final change value should be rounded:\n- None: No rounding." +
		"\n- Ceil: The value will be rounded up (e.g. 14.2 will become 15).\n- Floor: The value will be rounded down (e.g. 14.8 will become 14).\n- Round: The " +
		               "value will be rounded to the nearest integer (e.g. 14.2 will become 14, 14.8 will become 15).", "")]
		public Rounding rounding;
		
		/// <summary>
		/// When the status value is changed.
		/// </summary>
		[ORKEditorHelp("Set On", "The change of the status value will be made on:\n- Apply: When the status effect is applied.\n- Remove: When the status effect is removed." +
		               "\n- Turn Start: At the start of every turn (while applied).\n- Turn End: At the end of every turn (while applied).\n- Time: Every defined seconds.", "")]
		[ORKEditorInfo(separator = true)]
		public StatusConditionSetOn setOn;
		
		/// <summary>
		/// Use change on status effect apply.
		/// </summary>
		[ORKEditorHelp("Initial Use", "The first use happens when the status effect is applied.\nIf disabled, the first use happens after the defined time.", "")]
		[ORKEditorLayout("setOn", StatusConditionSetOn.Time)]
		public bool timeInitialUse;
		/// <summary>
		/// Use change only once.
		/// </summary>
		[ORKEditorHelp("Only Once", "The status value change will only happen once.", "")]
		public bool timeOnlyOnce;
		/// <summary>
		/// Keep the overflow of a change.
		/// </summary>
		[ORKEditorHelp("Keep Overflow", "Changes exceeding the possible changes for status values will be remembered and added to the next change." +
		               "\nE.g. 5.25 can only do a change of 5, 0.25 will be remembered and added to the next change.", "")]
		public bool keepOverflow;
		
		/// <summary>
		/// Animate damage.
		/// </summary>
		[ORKEditorHelp("Animate Damage", "Animate damage taken by this status effect.\nIf disabled, damage (i.e. negative change) to a status value wont play a damage animation on the combatant.", "")]
		[ORKEditorInfo(separator = true)]
		public bool animateDamage;
		/// <summary>
		/// Damage type.
		/// </summary>
		[ORKEditorHelp("Damage Type", "Select the damage type of this item.\nThe damage type defines the animation types that are used for damage, critical damage and evasion." +
		               "\nOverride's the item type's damage type.", "")]
		[ORKEditorLayout("animateDamage", true, endCheckGroup = true, endGroups = 2)]
		public int damageTypeID;
		
		/// <summary>
		/// Use attribute changes.
		/// </summary>
		[ORKEditorHelp("Use Attribute Changes", "Use attack/defence attributes to influence the change value.", "")]
		[ORKEditorInfo(separator = true)]
		public bool useAttributeChanges;
		/// <summary>
		/// Attribute changes.
		/// </summary>
		[ORKEditorInfo(separator = true)]
		[ORKEditorLayout("useAttributeChanges", true, endCheckGroup = true, autoInit = true)]
		public StatusValueAttributeChange attributeChanges;

		[ORKEditorLayout("absorb", true, autoInit = true)]
		public AbsorbStatusValue absorbSettings;

		[ORKEditorInfo("Set Every (s)", "The time between changes in seconds.", "", endFoldout = true)]
		[ORKEditorLayout(endCheckGroup = true, autoInit = true)]
		public FloatValue setEvery;
		
		/// <summary>
		/// Set data.
		/// </summary>
		/// <param name="data">Data from the data-file.</param>
		public override void SetData(DataObject data)
		{
			// Base data is read first; the legacy keys below only override what it loaded.
			base.SetData(data);
			
			// Older data stored the timing as an integer "execution" code; only 0, 1 and 2 are
			// mapped, any other value keeps the setOn loaded by the base data.
			if (data.Contains<int>("execution"))
			{
				int execution = 0;
				data.Get("execution", ref execution);
				
				if(execution == 0)
				{
					this.setOn = StatusConditionSetOn.Apply;
				}
				else if (execution == 1)
				{
					this.setOn = StatusConditionSetOn.TurnStart;
				}
				else if (execution == 2)
				{
					this.setOn = StatusConditionSetOn.Time;
				}		
			}
			// The legacy "time" value is only converted when the effective setOn is Time, so a
			// stored time is dropped for every other timing.
			if (StatusConditionSetOn.Time == this.setOn && data.Contains<float>("time"))
			{
				float time = 0;
				data.Get("time", ref time);
				this.setEvery = new FloatValue(time);
			}
			
			// Legacy absorb settings are rebuilt from the same data object, and only when absorb
			// is enabled and the old "absorbPositive" key exists.
			if (this.absorb && data.Contains<bool>("absorbPositive"))
			{
				this.absorbSettings = new AbsorbStatusValue();
				this.absorbSettings.SetData(data);
			}
		}

		/// <summary>
		/// Check if a change an change this status value.
		/// </summary>
		/// <returns><c>true</c>, if change was the status value, <c>false</c> otherwise.</returns>
		/// <param name="index">Index.</param>
		/// <param name="change">Change.</param>
		public bool CanChange(int index, int change)
		{
			// Returns false only for the configured status value when the block matches the
			// change's sign; a zero change is blocked only by All.
			if (this.statusID == index && 
				(ChangeBlock.All == this.changeBlock ||
				(ChangeBlock.Positive == this.changeBlock && change > 0) ||
				(ChangeBlock.Negative == this.changeBlock && change < 0)))
			{
				return false;
			}
			return true;
		}

		/// <summary>
		/// Checks if changes absorbs.
		/// </summary>
		/// <returns><c>true</c>, if change absorbs, <c>false</c> otherwise.</returns>
		/// <param name="index">Index.</param>
		/// <param name="change">Change.</param>
		public bool Absorbs(int index, int change)
		{
			// absorbSettings must be set whenever absorb is true, or this dereferences null; the
			// statusID check runs first so other status values never reach it.
			return this.statusID == index && this.absorb && this.absorbSettings.CanAbsorb(change);
		}

		/// <summary>
		/// Gets the unmodified change.
		/// </summary>
		/// <param name="statusValueChanges">Status value changes.</param>
		/// <param name="user">User.</param>
		/// <param name="target">Target.</param>
		/// <param name="source">Source.</param>
		/// <param name="castLocalVariables">Local variables.</param>
		/// <param name="castSelectedData">Cast selected data.</param>
		public void GetUnmodifiedChange(ref int[] statusValueChanges, Combatant user, Combatant target, StatusValueChangeSource source, VariableHandler castLocalVariables,
		                                SelectedDataHandler castSelectedData)
		{
			//do not get changed value if it can't be changed
			if (ChangeBlock.None != this.changeBlock || this.absorb) return;
			
			//load change value
			float changeValue = 0f;
			// Percent takes a share of the target's status value, e.g. a value of 10 on a
			// consumable with maximum 250 gives 25; non-consumables use their current value
			// instead.
			if (ValueSetter.Percent == this.setter)
			{
				StatusValue status = target.Status[this.statusID];
				//use max value if consumable
				if (status.IsConsumable())
				{
					changeValue = status.GetMaxValue() * this.value.GetValue(user, target, castLocalVariables, castSelectedData) / 100f;
				}
				else
				{
					changeValue = status.GetValue() * this.value.GetValue(user, target, castLocalVariables, castSelectedData) / 100f;
				}
			}
			else if (ValueSetter.Value == this.setter)
			{
				changeValue = this.value.GetValue(user, target, castLocalVariables, castSelectedData);
			}
			
			//attribute modifier
			if (this.useAttributeChanges)
			{
				// Attribute changes modify the raw value before rounding, so rounding sees the
				// final scaled amount.
				this.attributeChanges.GetChange(ref changeValue, user, target, source, true);
			}
			
			//rounding
			changeValue = ValueHelper.GetRounded(changeValue, this.rounding);
			
			// Truncation toward zero drops any fraction left after rounding, e.g. -4.7 becomes -4
			// and 4.7 becomes 4; with Rounding None this discards the overflow instead of keeping
			// it.
			int change = 0;
			//if overflow ignore...
			if (changeValue < 0)
			{
				change = (int)Mathf.Ceil(changeValue);
			}
			else if (changeValue > 0)
			{
				change = (int)Mathf.Floor(changeValue);
			}
			//simple operator
			if (SimpleOperator.Sub == this.simpleOperator)
			{
				change = -change;
			}
			else if (SimpleOperator.Set == this.simpleOperator)
			{
				// Set is turned into a delta from the current value, e.g. setting 30 on a value of
				// 50 adds -20, so results from several conditions can be summed.
				change = change - target.Status[this.statusID].GetValue();
			}
			
			// Changes are accumulated, so statusValueChanges must be indexed by status ID and
			// sized to cover statusID.
			statusValueChanges[this.statusID] += change;
		}
	}
}
