using UnityEngine;

namespace MivoDor
{
	/// <summary>
	/// Changes a status value of a combatant: adds, subtracts or sets a value, optionally only if
	/// status requirements are valid.
	/// </summary>
	public class ValueChange : BaseData
	{
		[ORKEditorHelp("Status Value", "Select the status value that will be changed.", "")]
		[ORKEditorInfo(ORKDataType.StatusValue)]
		public int statusID = 0;

		[ORKEditorHelp("Operator", "Select how the status value is changed:\n" +
			"- Add: The value is added.\n" +
			"- Sub: The value is subtracted.\n" +
			"- Set: The status value is set to the value.", "")]
		[ORKEditorInfo(isEnumToolbar = true, toolbarWidth = 75)]
		public SimpleOperator simpleOperator = SimpleOperator.Sub;

		[ORKEditorInfo(labelText = "Change Value")]
		public FloatValue value = new FloatValue();

		[ORKEditorHelp("Ignore Barrier", "The change isn't reduced by barrier status values.", "")]
		public bool ignoreBarrier = false;

		[ORKEditorHelp("Exceed Use Cost", "As a use cost, the change can be more than the user has.", "")]
		public bool exceedUseCost = false;

		[ORKEditorHelp("Use Requirements", "The change is only done if the target's status requirements are valid.", "")]
		[ORKEditorInfo(separator = true)]
		public bool useRequirements = false;

		[ORKEditorHelp("Needed", "Either all or only one of the requirements must be valid.", "")]
		[ORKEditorInfo(isEnumToolbar = true, toolbarWidth = 75)]
		[ORKEditorLayout("useRequirements", true)]
		public Needed needed = Needed.All;

		[ORKEditorArray(false, "Add Requirement", "Adds a status requirement.", "",
			"Remove", "Removes this status requirement.", "")]
		[ORKEditorLayout(endCheckGroup = true)]
		public StatusRequirement[] requirement = new StatusRequirement[0];

		/// <summary>
		/// Creates a change that subtracts 0.
		/// </summary>
		public ValueChange()
		{
		}

		/// <summary>
		/// True if the value is added.
		/// </summary>
		public bool IsAdd
		{
			get { return SimpleOperator.Add == this.simpleOperator; }
		}

		/// <summary>
		/// True if the value is subtracted.
		/// </summary>
		public bool IsSub
		{
			get { return SimpleOperator.Sub == this.simpleOperator; }
		}

		/// <summary>
		/// True if the status value is set to the value.
		/// </summary>
		public bool IsSet
		{
			get { return SimpleOperator.Set == this.simpleOperator; }
		}

		/// <summary>
		/// True if the target's requirements are valid (always, without requirements).
		/// </summary>
		public bool CheckRequirements(Combatant user, Combatant target)
		{
			return !this.useRequirements || StatusRequirement.Check(target, this.requirement, this.needed);
		}

		/// <summary>
		/// True if the value is random, so a range is displayed.
		/// </summary>
		public bool HasRandomDisplay()
		{
			return NumberValueType.Random == this.value.type;
		}

		/// <summary>
		/// The change for the user and target, scaled by the damage factor and multiplier and, for
		/// consumable status values, by the target's positive or negative change percent.
		/// </summary>
		public int GetChange(Combatant user, Combatant target, float damageFactor, float damageMultiplier,
			VariableHandler localVariables, SelectedDataHandler selectedData, DamageType damageType, bool isCritical)
		{
			float change = this.value.GetValue(user, target, localVariables, selectedData) * damageFactor * damageMultiplier;
			if(!this.IsSet && target != null && target.Status[this.statusID].IsConsumable())
			{
				change *= ((this.IsSub ? -change : change) >= 0 ?
					target.Status.GetPositiveChange(this.statusID) :
					target.Status.GetNegativeChange(this.statusID)) / 100.0f;
			}
			return (int)change;
		}

		/// <summary>
		/// The smallest change that can be displayed (the random minimum for random values).
		/// </summary>
		public int GetDisplayChangeMin(Combatant user, Combatant target, float damageFactor, float damageMultiplier,
			VariableHandler localVariables, SelectedDataHandler selectedData)
		{
			return this.HasRandomDisplay() ?
				(int)(this.value.min * damageFactor * damageMultiplier) :
				this.GetChange(user, target, damageFactor, damageMultiplier, localVariables, selectedData, null, false);
		}

		/// <summary>
		/// The biggest change that can be displayed (the random maximum for random values).
		/// </summary>
		public int GetDisplayChangeMax(Combatant user, Combatant target, float damageFactor, float damageMultiplier,
			VariableHandler localVariables, SelectedDataHandler selectedData)
		{
			return this.HasRandomDisplay() ?
				(int)(this.value.max * damageFactor * damageMultiplier) :
				this.GetChange(user, target, damageFactor, damageMultiplier, localVariables, selectedData, null, false);
		}

		/// <summary>
		/// Changes the target's status value; damage plays the damage type's damage animation.
		/// </summary>
		public void ChangeValue(Combatant user, Combatant target, GameObject flyingTextTargetObject,
			float damageFactor, float damageMultiplier, IStatusValueChangeSource changeSource,
			ActionResults results, bool isCritical, DamageType damageType,
			VariableHandler localVariables, SelectedDataHandler selectedData)
		{
			int change = this.GetChange(user, target, damageFactor, damageMultiplier,
				localVariables, selectedData, damageType, isCritical);
			StatusValueChangeSource source = new StatusValueChangeSource(changeSource, user,
				flyingTextTargetObject, localVariables, selectedData);
			if(this.IsSet)
			{
				target.Status[this.statusID].SetValue(change, isCritical, this.ignoreBarrier, true, true, source);
			}
			else
			{
				// death is checked by the status change after all its changes, knowing the user
				target.Status[this.statusID].AddValue(this.IsSub ? -change : change, isCritical,
					false, true, this.ignoreBarrier, true, true, source);
			}
			if(this.IsSub && change > 0 && damageType != null && damageType.useDamage &&
				target.Status[this.statusID].Setting.animateDamage)
			{
				target.Animations.Play(damageType.damageAnimationTypeID);
			}
		}
	}
}
