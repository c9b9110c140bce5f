namespace MivoDor.Formulas
{
	/// <summary>
	/// Selects the combatant a formula step uses: the user, the target, the player or a combatant in the selected data.
	/// </summary>
	public class FormulaStatusOrigin : BaseData
	{
		[ORKEditorHelp("Status Origin", "Select the combatant that will be used:\n" +
			"- User: The user of the formula.\n" +
			"- Target: The target of the formula.\n" +
			"- Player: The player.\n" +
			"- Selected: The first combatant stored in the selected data.", "")]
		public StatusOrigin origin = StatusOrigin.User;

		[ORKEditorHelp("Selected Key", "The key of the selected data that holds the combatant.", "")]
		[ORKEditorInfo(expandWidth = true)]
		[ORKEditorLayout("origin", StatusOrigin.Selected, endCheckGroup = true)]
		public string selectedKey = "";


		/// <summary>
		/// Creates a new status origin.
		/// </summary>
		public FormulaStatusOrigin()
		{
		}

		/// <summary>
		/// Gets the combatant of a formula call.
		/// </summary>
		/// <param name="call">The formula call.</param>
		public Combatant GetCombatant(FormulaCall call)
		{
			if(StatusOrigin.User == this.origin)
			{
				return call.user;
			}
			else if(StatusOrigin.Target == this.origin)
			{
				return call.target;
			}
			else if(StatusOrigin.Player == this.origin)
			{
				return ORK.Game.ActiveGroup.Leader;
			}
			else if(StatusOrigin.Selected == this.origin && call.selectedData != null)
			{
				return SelectedDataHelper.GetFirstCombatant(call.selectedData.Get(this.selectedKey));
			}
			return null;
		}

		/// <summary>
		/// Gets the info text shown in the node editor.
		/// </summary>
		public string GetInfoText()
		{
			if(StatusOrigin.Selected == this.origin)
			{
				return "Selected(" + this.selectedKey + ")";
			}
			return this.origin.ToString();
		}
	}
}
