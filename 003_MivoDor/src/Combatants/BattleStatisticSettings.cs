using MivoDor.Behaviours;

namespace MivoDor.Combatants
{
	/// <summary>
	/// The battle statistic settings class.
	/// </summary>
	public class BattleStatisticSettings : BaseData
	{
		[ORKEditorHelp("Use Statistics", 
				"Use combatant battle statistics to keep track of status changes, " +
				"e.g. collecting damage received/dealt.", "")]
		public bool useStatictics = false;
		[ORKEditorHelp("Per Combatant", 
				"Status changes will also be collected per combatant.\n" + 
				"This allows e.g. the battle AI to target the combatant that dealt the most damage to the user.", ""), 
		 ORKEditorLayout("useStatictics", true)]
		public bool usePerCombatant = false;
		/// <summary>
		/// Reset at both the start and the end of a battle.
		/// </summary>
		[ORKEditorHelp("Battle Reset", 
				"The combatant's battle statistics will be reset at the start and end a battle.", "")]
		public bool battleReset = true;
		[ORKEditorArray(false, 
				"Add Status Value Contribution", "Adds a status value contribution to a statistic value.", "", 
				"Remove", "Removes this status value contribution.", "",
				isCopy = true, isMove = true, foldout = true, 
				foldoutText = new string[] { "Status Value Contribution", 
					"Define the status value that will contribute to the statistic value.", "" }),
		 ORKEditorLayout(endCheckGroup = true)]
		public StatusValueStatisticSettings[] statusValue = new StatusValueStatisticSettings[0];
		
		
		public BattleStatisticSettings()
		{ }
		
		
		/// <summary>
		/// Collects the status value for the statistic (if use statistic tracking is enabled).
		/// </summary>
		/// <param name="user">The combatant using the status value.</param>
		/// <param name="target">The target the status value is applied to.</param>
		/// <param name="statusID">Status value ID.</param>
		/// <param name="change">Change.</param>
		public void CollectStatusValue(Combatant user, Combatant target, int statusID, int change)
		{
			// Nothing is recorded without both a user and a target; every contribution entry is
			// checked, so one status ID can feed several statistic keys.
			if (this.useStatictics && user != null && target != null)
			{
				for (int i = 0; i < this.statusValue.Length; i++)
				{
					this.statusValue[i].Collect(user, target, statusID, change, this.usePerCombatant);
				}
			}
		}
	}
}
