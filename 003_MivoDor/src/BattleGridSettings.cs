using System.Collections.Generic;
using MivoDor.Behaviours;

namespace MivoDor
{
	/// <summary>
	/// The settings of battle grids: the cell layout, grid moves, orientation, examine and the
	/// placement of the player group.
	/// </summary>
	public class BattleGridSettings : BaseData
	{
		/// <summary>
		/// The cell layout of battle grids.
		/// </summary>
		[ORKEditorHelp("Grid Type", "Select the cell layout of battle grids.", "")]
		public BattleGridType type = BattleGridType.Square;

		/// <summary>
		/// The grid move command.
		/// </summary>
		[ORKEditorInfo("Move Command", "The settings of the grid move command.", "", endFoldout = true)]
		public GridMoveSettings moveCommand = new GridMoveSettings();

		/// <summary>
		/// The orientation selection.
		/// </summary>
		[ORKEditorInfo("Orientation Selection", "The settings of selecting the direction a combatant faces.", "", endFoldout = true)]
		public OrientationSettings orientationSelection = new OrientationSettings();

		/// <summary>
		/// The grid examine.
		/// </summary>
		[ORKEditorInfo("Examine", "The settings of examining the grid.", "", endFoldout = true)]
		public ExamineSettings examine = new ExamineSettings();

		/// <summary>
		/// The placement of the player group.
		/// </summary>
		[ORKEditorInfo("Combatant Placement", "The settings of placing the player group on the grid.", "", endFoldout = true)]
		public PlacementSettings combatantPlacement = new PlacementSettings();

		/// <summary>
		/// Creates the settings.
		/// </summary>
		public BattleGridSettings()
		{
		}

		/// <summary>
		/// Gets if the grid uses square cells.
		/// </summary>
		public bool IsSquare
		{
			get { return BattleGridType.Square == this.type; }
		}

		/// <summary>
		/// The settings of selecting the direction a combatant faces.
		/// </summary>
		public class OrientationSettings : BaseData
		{
			/// <summary>
			/// Diagonal directions can't be selected on square grids.
			/// </summary>
			[ORKEditorHelp("Block Diagonal Rotation", "Combatants can't face diagonal directions on square grids.", "")]
			public bool blockDiagonalRotation = false;

			/// <summary>
			/// Creates the settings.
			/// </summary>
			public OrientationSettings()
			{
			}
		}

		/// <summary>
		/// The settings of examining the grid.
		/// </summary>
		public class ExamineSettings : BaseData
		{
			/// <summary>
			/// The combatant info box is closed when the examined cell changes.
			/// </summary>
			[ORKEditorHelp("Close Info On Change", "The combatant info box closes when another cell is examined.", "")]
			public bool closeOnChange = true;

			/// <summary>
			/// The info box of the examined cell.
			/// </summary>
			[ORKEditorInfo("Cell Info", "The information box shown for the examined cell.", "", endFoldout = true)]
			public GridCellInfoChoice cellInfo = new GridCellInfoChoice();

			/// <summary>
			/// The info box of the examined cell's combatant.
			/// </summary>
			[ORKEditorInfo("Combatant Info", "The bestiary information box shown for the combatant on the examined cell.", "", endFoldout = true)]
			public GridExamineBestiaryChoice combatantInfo = new GridExamineBestiaryChoice();

			private GUIBox combatantInfoBox;

			/// <summary>
			/// Creates the settings.
			/// </summary>
			public ExamineSettings()
			{
			}

			/// <summary>
			/// Gets or sets the info box of the examined combatant.
			/// </summary>
			public GUIBox CombatantInfoBox
			{
				get { return this.combatantInfoBox; }
				set
				{
					if(this.combatantInfoBox != value)
					{
						this.CloseCombatantInfoBox(false);
						this.combatantInfoBox = value;
					}
				}
			}

			/// <summary>
			/// Shows the info box of the combatant on a cell, if it's shown for the combatant.
			/// </summary>
			/// <param name="user">The combatant examining the grid.</param>
			/// <param name="cell">The cell.</param>
			public void ShowCombatantInfo(Combatant user, BattleGridCellComponent cell)
			{
				if(!this.combatantInfo.useUser || user == null)
				{
					user = ORK.Game.ActiveGroup.Leader;
				}
				if(cell != null && cell.Combatant != null && this.combatantInfo.CheckShow(user, cell.Combatant))
				{
					this.combatantInfo.Show(cell.Combatant, false, true, null, null);
				}
			}

			/// <summary>
			/// Closes the info box of the examined combatant.
			/// </summary>
			/// <param name="changed">The examined cell changed (closes only when set up to).</param>
			public void CloseCombatantInfoBox(bool changed)
			{
				if(this.combatantInfoBox != null && (!changed || this.closeOnChange))
				{
					GUIBox box = this.combatantInfoBox;
					this.combatantInfoBox = null;
					box.InitOut();
				}
			}
		}

		/// <summary>
		/// The settings of placing the player group on the grid.
		/// </summary>
		public class PlacementSettings : BaseData
		{
			/// <summary>
			/// Members are placed on empty deployment cells only.
			/// </summary>
			[ORKEditorHelp("Only Empty Cells", "Members are placed on empty deployment cells only.", "")]
			public bool onlyEmpty = true;

			/// <summary>
			/// Creates the settings.
			/// </summary>
			public PlacementSettings()
			{
			}

			/// <summary>
			/// Places the members of the player's battle group on the deployment cells nearest to them.
			/// </summary>
			/// <param name="callback">Called with <c>true</c> when the placement finished.</param>
			/// <param name="allowCancel">The placement can be canceled.</param>
			/// <param name="cancelReset">Canceling puts the members back.</param>
			/// <param name="needsOnePlaced">At least one member must be placed.</param>
			public void Start(NotifyBool callback, bool allowCancel, bool cancelReset, bool needsOnePlaced)
			{
				int placed = 0;
				BattleGridComponent grid = ORK.Battle.Grid;
				if(grid != null)
				{
					List<Combatant> members = ORK.Game.ActiveGroup.GetBattle();
					for(int i = 0; i < members.Count; i++)
					{
						BattleGridCellComponent cell = grid.GetNearestDeploymentCell(members[i], this.onlyEmpty);
						if(cell != null)
						{
							members[i].Grid.Cell = cell;
							if(members[i].GameObject != null)
							{
								members[i].GameObject.transform.position = cell.transform.position;
							}
							placed++;
						}
					}
				}
				if(callback != null)
				{
					callback(!needsOnePlaced || placed > 0);
				}
			}
		}
	}
}
