/*
 * Pairs a use range with status and variable conditions that are checked against the user only.
 * Check requires a non-null user that meets the status requirements. Only when the variable
 * condition reports Has does it then call CheckVariables, which reads the global store, the user's
 * variables or the local variable source, as variableOrigin selects.
 */
using System;
using UnityEngine;

namespace MivoDor
{
	/// <summary>
	/// Conditional use range.
	/// </summary>
	[Serializable]
	public class ConditionalUseRange : BaseData
	{
		[ORKEditorInfo("Use Range", "Define the use range that will be used.", "", endFoldout = true)]
		public UseRangeSettings range = new UseRangeSettings();
		[ORKEditorInfo("Conditions", "Define the conditions that must be valid for this use range to be used.", "",
			isEnumToolbar = true, toolbarWidth = 75f, labelText = "Status Requirements (User)")]
		[ORKEditorHelp("Needed", "Either all or only one requirement must be met.", "")]
		public Needed statusNeeded = Needed.All;
		[ORKEditorArray(false, "Add Status Requirement", "Add a status requirement.", "", "Remove", "Remove the status requirement", "",
			isCopy = true, isMove = true, foldout = true, foldoutText = new string[] {"Status Requirement", "Define the status requirement that must be met to use this prefab.", ""})]
		public StatusRequirement[] statusRequirement = new StatusRequirement[0];
		/// <summary>
		/// UseRangeVariableOrigin offers no Target option, because this check only ever involves
		/// the user.
		/// </summary>
		[ORKEditorInfo(separator = true, labelText = "Variable Conditions")]
		[ORKEditorHelp("Variable Origin", "Select which variables will be checked:\n- Global: The global variables.\n" +
			"- User: Object variables on the user combatant.\n- Local: Variables of this ability/item.", "")]
		public UseRangeVariableOrigin variableOrigin = UseRangeVariableOrigin.Global;
		[ORKEditorInfo(endFoldout = true)]
		public VariableCondition variableCondition = new VariableCondition();


		public ConditionalUseRange()
		{
		}

		/// <summary>
		/// Check if this conditional range is valid to use.
		/// </summary>
		public bool Check(Combatant user, IVariableSource variableSource)
		{
			// A null user fails at once, even when variableOrigin is Global and would need no
			// combatant. A variable condition whose Has is false is treated as met.
			return user != null && StatusRequirement.Check(user, this.statusRequirement, this.statusNeeded)
				&& (!this.variableCondition.Has || this.CheckVariables(user, variableSource));
		}

		/// <summary>
		/// Check if the variables are valid to use.
		/// </summary>
		public bool CheckVariables(Combatant user, IVariableSource variableSource)
		{
			// Global is the only branch that does not need a non-null argument.
			if (this.variableOrigin == UseRangeVariableOrigin.Global)
			{
				return this.variableCondition.CheckVariables(ORK.Game.Variables);
			}
			else if (UseRangeVariableOrigin.User == this.variableOrigin)
			{
				// Unreachable with a null user through Check, but CheckVariables is public and may
				// be called directly.
				if (user != null)
				{
					return this.variableCondition.CheckVariables(user.Variables);
				}
			}
			else if (UseRangeVariableOrigin.Local == this.variableOrigin)
			{
				// A null variableSource does not fall back to another store; the method returns
				// false.
				if (variableSource != null)
				{
					return this.variableCondition.CheckVariables(variableSource.Variables);
				}
			}

			// Reached when the store named by the origin is missing, or the origin matches no
			// branch.
			return false;
		}
	}
}
