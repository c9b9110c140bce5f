/*
 * Applies a configured change to one consumable status value of a combatant. Change looks up the
 * value by statusID and skips it unless it is consumable. It turns the configured amount into an
 * absolute number, either as given or as a percentage of the value's maximum, then adds, subtracts
 * or sets it, passing the barrier, flying text and console flags through.
 */
using System;
using UnityEngine;

namespace MivoDor
{
	public class StatusValueSetter : BaseData
	{
		/// <summary>
		/// The defaults add 0 as a plain value, with barriers respected and both outputs on, so a
		/// fresh instance changes nothing until it is configured.
		/// </summary>
		public StatusValueSetter()
		{
			statusID = 0;
			
			simpleOperator = SimpleOperator.Add;
			value = 0;
			setIn = ValueSetter.Value;
			
			ignoreBarrier = false;
			
			showText = true;
			showConsole = true;
		}
		
		[ORKEditorHelp("Status Value", "Select the status value that will be changed.\nOnly 'Consumable' type status values are allowed.", "")]
		public int statusID;

		[ORKEditorHelp("Operator", "Either Add the value, subtract (Sub) it or Set the status value to the defined value.", "")]
		[ORKEditorInfo(isEnumToolbar = true,
		               toolbarWidth = 50)]
		public SimpleOperator simpleOperator;

		[ORKEditorHelp("Value", "The value used to change the status value.", "")]
		public int value;
		
		[ORKEditorHelp("Set In", "Either set the value in Percent or the given Value.\n'Consumable' type status values use their maximum status value to calculate the Percent value.", "")]
		[ORKEditorInfo(isEnumToolbar = true,
		               toolbarWidth = 75)]
		public ValueSetter setIn;
		
		[ORKEditorHelp("Ignore Barrier", "Ignore the barrier values of 'Consumable' type status values and target the status value directly.\nIf disabled, any barrier status values will first try to consume damage.", "")]
		public bool ignoreBarrier;
		
		[ORKEditorHelp("Show Flying Text", "The status value's refresh/damage flying text will be displayed.", "")]
		public bool showText;
		
		[ORKEditorHelp("Show Console", "The status value's change will be displayed in the console.", "")]
		public bool showConsole;
		
		public void Change(Combatant target)
		{
			StatusValue status = target.Status[this.statusID];

			// Status values of any other type are left untouched.
			if (status.IsConsumable())
			{
				int val = this.value;

				// Percent is taken of the maximum value and truncated by integer division: a
				// maximum of 250 with value 30 gives 250 * 30 = 7500, then 7500 / 100 = 75.
				if (this.setIn == ValueSetter.Percent)
				{
					val = status.GetMaxValue();
					val *= this.value;
					val /= 100;
				}

				if (this.simpleOperator == SimpleOperator.Add)
				{
					target.Status[this.statusID].AddValueAccess(val, false, false, false, this.ignoreBarrier, this.showText, this.showConsole, null);
				}
				else if (SimpleOperator.Sub == this.simpleOperator)
				{
					// Sub reuses the add path with the amount negated and the same flags, so it
					// differs from Add only in sign.
					target.Status[this.statusID].AddValueAccess(-val, false, false, false, this.ignoreBarrier, this.showText, this.showConsole, null);
				}
				else if (SimpleOperator.Set == this.simpleOperator)
				{
					status.SetValueAccess(val, false, this.ignoreBarrier, this.showText, this.showConsole, null);
				}
			}
		}
	}
}
