namespace MivoDor
{
	/// <summary>
	/// The highlights of battle grid cells.
	/// </summary>
	public class BattleGridHighlightSettings : BaseData
	{
		/// <summary>
		/// The cells of combatants are highlighted.
		/// </summary>
		[ORKEditorHelp("Highlight Combatant Cells", "The cells combatants stand on are highlighted.", "")]
		public bool highlightCombatantCells = true;

		private bool hideGridHighlights = false;

		/// <summary>
		/// Creates the settings.
		/// </summary>
		public BattleGridHighlightSettings()
		{
		}

		/// <summary>
		/// Gets or sets if highlights are hidden.
		/// </summary>
		public bool HideGridHighlights
		{
			get { return this.hideGridHighlights; }
			set { this.hideGridHighlights = value; }
		}

		/// <summary>
		/// Gets the highlight of the cell a combatant stands on.
		/// </summary>
		/// <returns>The highlight.</returns>
		/// <param name="combatant">The combatant.</param>
		public GridHighlightType GetCombatantCellHighlight(Combatant combatant)
		{
			if(!this.highlightCombatantCells || combatant == null)
			{
				return GridHighlightType.None;
			}
			else if(ORK.Battle.SelectingCombatant == combatant)
			{
				return GridHighlightType.Selection;
			}
			else if(combatant.Group == ORK.Game.ActiveGroup)
			{
				return GridHighlightType.PlayerCell;
			}
			else if(combatant.IsEnemy(ORK.Game.ActiveGroup.Leader))
			{
				return GridHighlightType.EnemyCell;
			}
			return GridHighlightType.AllyCell;
		}
	}
}
