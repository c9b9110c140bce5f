using UnityEngine;

using MivoDor;

namespace MivoDor.UI
{
	/// <summary>
	/// Settings for a timebar combatant.
	/// </summary>
	[System.Serializable]
	public class TimebarCombatantSettings : BaseData
	{
		/// <summary>
		/// If this is enabled.
		/// If true, this combatant type will be shown on the timebar.
		/// </summary>
		[ORKEditorHelp("Enabled", "Shows the combatants on the timebar.", "")]
		public bool enabled = true;
		/// <summary>
		/// The HUD id.
		/// The ID of the combatant HUD used to display the combatant on the timebar.
		/// </summary>
		[ORKEditorHelp("HUD", "Select the HUD that will be used to display the combatant on the timebar.\n" + 
		                "Only 'Combatant' type HUDs are allowed. " +
		                "Using any other HUD or a 'Combatant' type HUD without status elements results in an empty box.", "")]
		[ORKEditorInfo(ORKDataType.HUDs, "type", HUDType.Combatant, true)]
		[ORKEditorLayout("enabled", true)]
		public int hudID = 0;
		/// <summary>
		/// The offset of the combatant.
		/// The offset is added to the position of the combatant on the timebar.
		/// </summary>
		[ORKEditorHelp("Offset", "The offset added to the position of the combatant on the timebar.", "")]
		[ORKEditorLayout(endCheckGroup = true)]
		public Vector2 offset = Vector2.zero;


		/// <summary>
		/// Initializes a new instance of the <see cref="MivoDor.UI.TimebarCombatantSettings"/> class.
		/// </summary>
		public TimebarCombatantSettings()
		{
		}
	}
}
