/*
 * Describes one entry of a status point distribution menu: a status value field, an accept button
 * or a cancel button. GetValueInput builds the matching input for a combatant. UpdateValueInput
 * refreshes its bounds, step and active state as points are spent. SetNewValue writes the chosen
 * number back into the combatant's status value. The same instance must be used for all three
 * calls, because UpdateValueInput expects the input class that GetValueInput created for the same
 * type.
 */
using System;
using UnityEngine;

using MivoDor.UI;

namespace MivoDor
{
	/// <summary>
	/// The settings class for a status development distribution input.
	/// </summary>
	public class StatusValueDistributionInput : BaseData
	{
		[ORKEditorHelp("Option Type", "Select the type of the option:\n" +
			"- Status Value: Changes a status value.\n" +
			"- Accept: A button to accept the changes.\n" +
			"- Cancel: A button to cancel the changes.", "")]
		public StatusValueInputType type = StatusValueInputType.StatusValue;
		
		[ORKEditorHelp("Field Name", "The name of the input field displayed in the GUI box.\n" +
			"Status value text codes are only used by 'Status Value' option types.", "")]
		[ORKEditorArray(ORKDataType.String)]
		[ORKEditorInfo(separator = true, expandWidth = true,
			labelText = "Field Name", label = new string[] { "%n = name, %d = description, %i = icon"})]
		public string[] name = ArrayHelper.CreateArray<string>(ORK.Languages.Count, "%n");
		
		[ORKEditorHelp("Description", "The description of the input field.\n" +
		               "Can be displayed by 'Description' menu parts when used in menus.", "")]
		[ORKEditorArray(ORKDataType.String)]
		[ORKEditorInfo(separator = true, isTextArea = true, textAreaType = 1,
			labelText = "Description", label = new string[] { "%n = name, %d = description, %i = icon"})]
		public string[] description = ArrayHelper.CreateArray<string>(ORK.Languages.Count, "");

		[ORKEditorHelp("Status Value", "Select the status value that will be changed by this input.\n" +
		               "Only 'Normal' type status values can be used.", "")]
		[ORKEditorInfo(ORKDataType.StatusValue, "type", StatusValueType.Normal, true,
			separator = true)]
		[ORKEditorLayout("type", StatusValueInputType.StatusValue)]
		public int statusID = 0;
		
		[ORKEditorHelp("Can Decrease", "The status value can be decreased further than its current value, " +
		               "adding additional distribution points.\n" +
		               "If disabled, the status value can only be decreased until it reaches its current value.", "")]
		public bool canDecreaseStatus = false;
		
		[ORKEditorHelp("Use Minimum", "Use a minimum value for the input.\n" +
			"The minimum value can't exceed the status value's minimum value." +
			"If disabled, the status value's minimum value is used.", "")]
		[ORKEditorInfo(separator = true, labelText = "Minimum Value")]
		public bool useMinimum = false;
		
		[ORKEditorLayout("useMinimum", true, endCheckGroup = true, autoInit = true)]
		public FloatValue minValue;
		
		[ORKEditorHelp("Use Maximum", "Use a maximum value for the input.\n" +
			"The maximum value can't exceed the status value's maximum value." +
			"If disabled, the status value's maximum value is used.", "")]
		[ORKEditorInfo(separator = true, labelText = "Maximum Value")]
		public bool useMaximum = false;
		
		[ORKEditorLayout("useMaximum", true, endCheckGroup = true, autoInit = true)]
		public FloatValue maxValue;

		[ORKEditorInfo(separator = true, labelText = "Change Per Point",
			label = new string[]{"Defines how much the status value changes when spending a distribution point on it."})]
		public FloatValue changeValue = new FloatValue(1);
		
		[ORKEditorHelp("Own Number Input", "This input uses a custom number input.", "")]
		[ORKEditorInfo(separator = true, labelText = "Number Input")]
		public bool ownNumberInput = false;
		
		[ORKEditorLayout("ownNumberInput", true, endCheckGroup = true, endGroups = 2, autoInit = true)]
		public NumberInputSettings numberInput;

		/// <summary>
		/// Gets the value input.
		/// </summary>
		/// <returns>The value input.</returns>
		/// <param name="combatant">Combatant.</param>
		/// <param name="enableTooltip">If set to <c>true</c> enable tooltip.</param>
		/// <param name="canDecrease">If set to <c>true</c> can decrease.</param>
		/// <param name="canIncrease">If set to <c>true</c> can increase.</param>
		/// <param name="availablePoints">Available points.</param>
		/// <param name="canAccept">If set to <c>true</c> can accept.</param>
		/// <param name="canCancel">If set to <c>true</c> can cancel.</param>
		public BaseValueInput GetValueInput(Combatant combatant,
		                                    bool enableTooltip,
		                                    bool canDecrease,
		                                    bool canIncrease,
		                                    int availablePoints,
		                                    bool canAccept,
		                                    bool canCancel)
		{
			if (this.type == StatusValueInputType.StatusValue)
			{
				// Here "max" is the current base value, which is the value the input is built
				// with. Unless canDecreaseStatus is set, it is also the lowest value the input
				// allows.
				int max = combatant.Status[this.statusID].GetBaseValue();
				// Mathf.Max means a configured minimum can only raise the floor. A configured 5
				// against a status minimum of 10 gives 10.
				int min = this.useMinimum ? Mathf.Max(
				                          		(int)this.minValue.GetValue(combatant, combatant), combatant.Status[this.statusID].GetMinValue())
					: combatant.Status[this.statusID].GetMinValue();
				// Mathf.Min means a configured maximum can only lower the ceiling. A configured
				// 200 against a status maximum of 99 gives 99.
				int maximum = this.useMaximum ? Mathf.Min(
				                              	(int)this.maxValue.GetValue(combatant, combatant), combatant.Status[this.statusID].GetMaxValue())
					: combatant.Status[this.statusID].GetMaxValue();
				
				int valueChange = (int)this.changeValue.GetValue(combatant, combatant);

				// Both texts come from the current game language, with %n, %d and %i replaced by
				// this status value's name, description and icon text code.
				IntValueInput valueInput = new IntValueInput(max, min, maximum, valueChange,
				    this.name[ORK.Game.Language]
				    	.Replace("%n", combatant.Status[this.statusID].Setting.GetName())
				    	.Replace("%d", combatant.Status[this.statusID].Setting.GetDescription())
						.Replace("%i", combatant.Status[this.statusID].Setting.GetIconTextCode()),
					this.description[ORK.Game.Language]
				    	.Replace("%n", combatant.Status[this.statusID].Setting.GetName())
					    .Replace("%d", combatant.Status[this.statusID].Setting.GetDescription())
						.Replace("%i", combatant.Status[this.statusID].Setting.GetIconTextCode()),
					this.ownNumberInput ? this.numberInput : null);
				// The upper limit is the current value plus every remaining point spent on it,
				// capped at maximum. With value 20, five points and step 2, the limit is min(99,
				// 30), which is 30. The lower limit is the base value unless canDecreaseStatus
				// switches it to min.
				valueInput.SetMinMax(min, this.canDecreaseStatus ? min : max, this.canDecreaseStatus ? true : canDecrease,
				                     maximum,
				                     Mathf.Min(maximum, valueInput.value + availablePoints * valueChange), canIncrease);

				if (enableTooltip)
				{
					// The tooltip shows the status value's settings only when the caller enables
					// tooltips.
					valueInput.tooltipContent = combatant.Status[this.statusID].Setting;
				}

				return valueInput;
			}
			else if (StatusValueInputType.Accept == this.type)
			{
				// The button has no status value behind it, so the three text codes are replaced
				// with empty text. The button is active only when the caller allows accepting.
				ButtonValueInput valueInput = new ButtonValueInput(
				    this.name[ORK.Game.Language]
				    	.Replace("%n", "")
				    	.Replace("%d", "")
						.Replace("%i", ""),
					this.description[ORK.Game.Language]
				    	.Replace("%n", "")
				    	.Replace("%d", "")
						.Replace("%i", ""));
				valueInput.SetActive(canAccept);
				return valueInput;
			}
			else if (StatusValueInputType.Cancel == this.type)
			{
				ButtonValueInput valueInput = new ButtonValueInput(
				    this.name[ORK.Game.Language]
				    	.Replace("%n", "")
				    	.Replace("%d", "")
						.Replace("%i", ""),
					this.description[ORK.Game.Language]
				    	.Replace("%n", "")
				    	.Replace("%d", "")
						.Replace("%i", ""));
				valueInput.SetActive(canCancel);
				return valueInput;
			}
			// Any other option type produces no input.
			return null;
		}
		
		/// <summary>
		/// Updates the value input.
		/// </summary>
		/// <param name="input">Input.</param>
		/// <param name="combatant">Combatant.</param>
		/// <param name="canDecrease">If set to <c>true</c> can decrease.</param>
		/// <param name="canIncrease">If set to <c>true</c> can increase.</param>
		/// <param name="availablePoints">Available points.</param>
		/// <param name="canAccept">If set to <c>true</c> can accept.</param>
		/// <param name="canCancel">If set to <c>true</c> can cancel.</param>
		public void UpdateValueInput(BaseValueInput input,
		                                          Combatant combatant,
		                                          bool canDecrease,
		                                          bool canIncrease,
		                                          int availablePoints,
		                                          bool canAccept,
		                                          bool canCancel)
		{
			if (this.type == StatusValueInputType.StatusValue)
			{
				// An input that is not an IntValueInput is skipped without error.
				IntValueInput valueInput = input as IntValueInput;
				if (valueInput != null) {
					int max = combatant.Status[this.statusID].GetBaseValue();
					int min = this.useMinimum ? Mathf.Max(
					                              (int)this.minValue.GetValue(combatant, combatant), combatant.Status[this.statusID].GetMinValue())
						: combatant.Status[this.statusID].GetMinValue();
					int maximum = this.useMaximum ? Mathf.Min(
					                                  (int)this.maxValue.GetValue(combatant, combatant), combatant.Status[this.statusID].GetMaxValue())
						: combatant.Status[this.statusID].GetMaxValue();

					int valueChange = (int)this.changeValue.GetValue(combatant, combatant);
					// Bounds are recomputed from the combatant's current state and the input's
					// current value, so the limit follows the points left. For example, value 24
					// with three points left and step 2 gives min(maximum, 30).
					valueInput.SetMinMax(min, this.canDecreaseStatus ? min : max, this.canDecreaseStatus ? true : canDecrease,
					                     maximum,
					                     Mathf.Min(maximum, valueInput.value + availablePoints * valueChange), canIncrease);
					// The step is reapplied because changeValue is evaluated against the combatant
					// again and can come out differently than before.
					valueInput.SetChange(valueChange);
				}
			}
			else if (StatusValueInputType.Accept == this.type)
			{
				((ButtonValueInput)input).SetActive(canAccept);
			}
			else if (StatusValueInputType.Cancel == this.type)
			{
				((ButtonValueInput)input).SetActive(canCancel);
			}
		}
		
		/// <summary>
		/// Sets the new value.
		/// </summary>
		/// <param name="input">Input.</param>
		/// <param name="combatant">Combatant.</param>
		public void SetNewValue(BaseValueInput input, Combatant combatant)
		{
			// Only status value entries change the combatant; accept and cancel entries, or a null
			// input, do nothing.
			if (this.type == StatusValueInputType.StatusValue && input != null && input is IntValueInput)
			{
				// The base value is set first and the current value is then set to the same
				// number, so both hold the chosen value afterwards.
				combatant.Status[this.statusID].SetBaseValueAccess(((IntValueInput)input).value);
				combatant.Status[this.statusID].SetValueAccess(((IntValueInput)input).value, false, false, true, true, null);
			}
		}
	}
}
