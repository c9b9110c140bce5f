/*
 * A settings record pairing an ability ID with an optional availability time in seconds; it holds
 * data only and has no logic.
 */
using UnityEngine;

namespace MivoDor
{
	/// <summary>
	/// Ability combo class.
	/// </summary>
	public class AbilityCombo: BaseData
	{
		public AbilityCombo()
		{
		}

		[ORKEditorHelpAttribute("Ability", "The ability will be available after the selected ability has been used.", ""), 
		ORKEditorInfo(ORKDataType.Ability)]
		public int abilityID = 0;

		[ORKEditorHelpAttribute("Limit Time", "The ability will only be available for a set amount of time.", "")]
		public bool limitTime = false;

		/// <summary>
		/// Shown only while limitTime is true; its 0 default means no time is set.
		/// </summary>
		[ORKEditorHelpAttribute("Time (s)", "The time in seconds the ability will be available.", ""), 
		ORKEditorLayout("limitTime", true, endCheckGroup = true)]
		public float time = 0;
	}
}
