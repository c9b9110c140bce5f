/*
 * Pairs an affect range with status and variable conditions, so the range applies only while those
 * conditions hold. Check tests the status requirements against either the user or the target,
 * chosen by statusUseTarget. Only if that passes and the variable condition reports Has does it
 * call CheckVariables, which picks one variable store from variableOrigin.
 * TargetAffectRangeSettings.GetConditionalRange calls Check and, on success, takes range from the
 * first match.
 */
using System;
using MivoDor;

namespace MivoDor
{
	/// <summary>
	/// Conditional affect range.
	/// </summary>
	[Serializable]
	public class ConditionalAffectRange : BaseData
	{
		[ORKEditorInfo("Affect Range", "Define the affect range that will be used.", "", endFoldout = true)]
		public UseRangeSettings range = new UseRangeSettings();
		[ORKEditorInfo("Conditions", "Define the conditions that must be valid for this affect range to be used.", "",
			isEnumToolbar = true, toolbarWidth = 75f, labelText = "Status Requirements")]
		[ORKEditorHelp("Needed", "Either all or only one requirement must be met.", "")]
		public Needed statusNeeded = Needed.All;
		/// <summary>
		/// When true, Check never falls back to the user: a null target makes the whole check
		/// false.
		/// </summary>
		[ORKEditorHelp("Check Target", "Check the target the affect range is used for instead of the user.\nWhen using 'From User', this will use the user.", "")]
		public bool statusUseTarget = false;
		[ORKEditorArray(false, "Add Status Requirement", "Add a status requirement.", "", "Remove", "Remove the status requirement", "",
			isCopy = true, isMove = true, foldout = true, foldoutText = new string[] {"Status Requirement", "Define the status requirement that must be met to use this prefab.", ""})]
		public StatusRequirement[] statusRequirement = new StatusRequirement[0];
		[ORKEditorInfo(separator = true, labelText = "Variable Conditions")]
		[ORKEditorHelp("Variable Origin", "Select which variables will be checked:\n- Global: The global variables.\n" +
			"- User: Object variables on the user combatant.\n- Target: Object variables on the target of the affect range (using 'From User' will use the user).\n- Local: Variables of this ability/item.", "")]
		public AffectRangeVariableOrigin variableOrigin = AffectRangeVariableOrigin.Global;
		[ORKEditorInfo(endFoldout = true)]
		public VariableCondition variableCondition = new VariableCondition();

		public ConditionalAffectRange()
		{
		}

		/// <summary>
		/// Check if this conditional range is valid to use.
		/// </summary>
		public bool Check(Combatant user, Combatant target, IVariableSource variableSource)
		{
			// If the combatant chosen for the status check is null, the result is false and the
			// variables are never read. The variable test runs only after the status test passes,
			// and a condition whose Has is false counts as met.
			return (this.statusUseTarget ? (target != null && StatusRequirement.Check(target, this.statusRequirement, this.statusNeeded)) :
				(user != null && StatusRequirement.Check(user, this.statusRequirement, this.statusNeeded)))
				&& (!this.variableCondition.Has || this.CheckVariables(user, target, variableSource));
		}

		/// <summary>
		/// Check if the variables are valid to use.
		/// </summary>
		public bool CheckVariables(Combatant user, Combatant target, IVariableSource variableSource)
		{
			// Global reads no combatant, so it is the one origin that can pass when user, target
			// and variableSource are all null.
			if (this.variableOrigin == AffectRangeVariableOrigin.Global)
			{
				return this.variableCondition.CheckVariables(ORK.Game.Variables);
			}
			else if (AffectRangeVariableOrigin.User == this.variableOrigin)
			{
				// A null user does not fall back to global variables; it falls through to the
				// false at the end.
				if (user != null)
				{
					return this.variableCondition.CheckVariables(user.Variables);
				}
			}
			else if (AffectRangeVariableOrigin.Target == this.variableOrigin)
			{
				// The target passed in may be the user itself when the caller works 'From User',
				// as the help text above describes.
				if (target != null)
				{
					return this.variableCondition.CheckVariables(target.Variables);
				}
			}
			else if (AffectRangeVariableOrigin.Local == this.variableOrigin)
			{
				// Local reads the variables of the ability or item passed in as variableSource.
				if (variableSource != null)
				{
					return this.variableCondition.CheckVariables(variableSource.Variables);
				}
			}

			// Reached when the store the origin needs is null, or when variableOrigin matches none
			// of the four branches.
			return false;
		}
	}
}
