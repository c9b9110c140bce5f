using System;
using System.Collections.Generic;
using UnityEngine;
using MivoDor;
using MivoDor.Behaviours;
namespace MivoDor.Combatants
{
	public class CombatantGrid
	{
		private Combatant owner;
		// cell the combatant is standing on
		private BattleGridCellComponent gridCell;
		// cells with the cell size, when moving
		private List<BattleGridCellComponent> sizeGridCells = null;
		// cell chosen by an AI to use a skill or item on
		private BattleGridCellComponent cellMarkedForAI = null;
		// extra cells marked for guests
		private List<BattleGridCellComponent> guestGridCells = null;
		// stored cell to determine relative position afterwards
		private StoredCell storedCell = null;

		
		/// <summary>
		/// Creates an instance of CombatantGrid.
		/// </summary>
		/// <param name="owner">Owner.</param>
		public CombatantGrid(Combatant owner)
		{
			this.owner = owner;
		}
		
		
		/// <summary>
		/// Gets or sets the current cell the combatant is standing on.
		/// </summary>
		/// <value>The cell.</value>
		public BattleGridCellComponent Cell
		{
			get { return this.gridCell; }
			set
			{
				if (this.gridCell != value)
				{
					// The selection state is read before the old cell is released so the selection
					// highlight can be turned off on the old cells and turned back on for the new
					// ones.
					bool selectingHl = this.owner.Actions.IsSelectingCellHighlight;
					
					// remove old
					if (this.gridCell != null)
					{
						// The highlight has to stop while the size cells are still listed, because
						// RemoveSizeCells clears that list and those cells would stay highlighted.
						this.StopHighlightCells(ORK.Battle.SystemSettings.gridHighlights.GetCombatantCellHighlight(this.owner));
						if (selectingHl)
						{
							this.owner.Actions.SelectingGridHighlight(false);
						}
						
						// remove size cells
						if (this.sizeGridCells != null)
						{
							for (int i = 0; i < this.sizeGridCells.Count; i++)
							{
								// Size cells held by another combatant get that combatant's
								// highlight again, since stopping this owner's highlight would
								// leave them bare.
								if (this.sizeGridCells[i].Combatant != null &&
								    this.sizeGridCells[i].Combatant != this.owner)
								{
									BattleGridHelper.Highlight(this.sizeGridCells[i], ORK.Battle.SystemSettings.gridHighlights.GetCombatantCellHighlight(this.sizeGridCells[i].Combatant));
								}
							}
						}
						
						this.RemoveSizeCells();
						
						// The cell's combatant is cleared only if it is this owner; the field is
						// nulled before SetCombatant(null) so any callback into this class sees no
						// current cell and does not try to remove it again.
						if (this.gridCell.Combatant == this.owner)
						{
							// set null first
							BattleGridCellComponent cell = this.gridCell;
							this.gridCell = null;
							cell.SetCombatant(null, false);
						}
						else if (this.gridCell.Combatant != null)
						{
							// Another combatant holds the old cell, so this owner was only a guest
							// there; its own highlight is restored over the one just stopped.
							BattleGridHelper.Highlight(this.gridCell, ORK.Battle.SystemSettings.gridHighlights.GetCombatantCellHighlight(this.gridCell.Combatant));
							this.gridCell.RemoveGuest(this.owner);
						}
					}
					
					// add new
					this.gridCell = value;
					
					if (this.gridCell != null)
					{
						// The owner must be set on the cell before AddSizeCells, which works
						// outward from gridCell and skips everything while it is null.
						this.gridCell.SetCombatant(this.owner, false);
						this.AddSizeCells();
						
						this.HighlightCells(ORK.Battle.SystemSettings.gridHighlights.GetCombatantCellHighlight(this.owner));
						
						if (selectingHl)
						{
							this.owner.Actions.SelectingGridHighlight(true);
						}
						
						// set battlespot
						if (this.owner.Object.BattleSpot != this.gridCell.gameObject)
						{
							// The battle spot is only moved when it is not the cell object itself,
							// so a spot that already is the cell keeps its transform.
							this.owner.Object.SetBattleSpotPosition(this.gridCell.transform.position);
						}
						
						// set position if formation grid is overwritten by grid cells
						if (this.owner.Group.InGridFormation)
						{
							this.owner.Group.GridFormation.CombatantCellChanged(this.owner);
						}
					}
				}
			}
		}
		
		/// <summary>
		/// Gets or sets the cell the combatant is marked for.
		/// </summary>
		/// <value>The cell marked for AI.</value>
		public BattleGridCellComponent CellMarkedForAI
		{
			get { return this.cellMarkedForAI; }
			set
			{
				if (this.cellMarkedForAI != value)
				{
					// remove mark for old
					if (this.cellMarkedForAI != null &&
					    this.cellMarkedForAI.MarkedForAI == this.owner)
					{
						// The old mark is cleared only when that cell still names this owner, so a
						// mark another combatant has since placed there is kept.
						BattleGridCellComponent cell = this.cellMarkedForAI;
						this.cellMarkedForAI = null;
						cell.MarkedForAI = null;
					}
					
					// mark new
					this.cellMarkedForAI = value;
					
					if (this.cellMarkedForAI != null)
					{
						// Cell and owner point at each other, so clearing one side alone would
						// leave a stale mark on the other.
						this.cellMarkedForAI.MarkedForAI = this.owner;
					}
				}
			}
		}
		
		
		/// <summary>
		/// Sets the move cell.
		/// </summary>
		/// <param name="cell">Cell.</param>
		public void SetMoveCell(BattleGridCellComponent cell)
		{
			if (cell != null)
			{
				// remove old cell, if old cell exists
				if (this.gridCell != null)
				{
					// A guest entry only exists if the owner moved onto an occupied cell before,
					// so its size cells are removed together with it.
					if (this.gridCell.IsGuest(this.owner) == true)
					{
						this.gridCell.RemoveGuest(this.owner);
						this.RemoveSizeCells();
					}
					
					if (this.gridCell.Combatant == this.owner)
					{
						this.gridCell.SetCombatant(null, false);
					}
					
					this.gridCell = null;
				}
				
				// An occupied target cell is shared as a guest and becomes the current cell, while
				// an empty one is only claimed through SetCombatant and gridCell stays null here.
				if (cell.Combatant != null)
				{
					this.gridCell = cell;
					this.gridCell.AddGuest(this.owner);
					this.AddSizeCells();
					
					// set battlespot
					if (this.owner.Object.BattleSpot != this.gridCell.gameObject)
					{
						this.owner.Object.SetBattleSpotPosition(this.gridCell.transform.position);
					}
					
					// set position if formation grid is overwritten by grid cells
					if (this.owner.Group.InGridFormation)
					{
						this.owner.Group.GridFormation.CombatantCellChanged(this.owner);
					}
				}
				else
				{
					cell.SetCombatant(this.owner, false);
				}
			}
		}
		
		/// <summary>
		/// Gets a value indicating whether this combatant <see cref="MivoDor.Combatants.CombatantGrid"/> can move.
		/// </summary>
		/// <value><c>true</c> if can move; otherwise, <c>false</c>.</value>
		public bool CanMove
		{
			get
			{
				// All conditions must hold; a combatant off the grid, with no move range, with its
				// actions or movement blocked, or with movement not available cannot move.
				return (this.gridCell != null &&
				        this.owner.Battle.GridMoveRange > 0.0f &&
				        this.owner.Status.Effects.BlockAllActions == false &&
				        this.owner.Status.Effects.StopMovement == false &&
				        this.owner.Battle.GridMoveState == GridMoveState.Available);
			}
		}
		
		
		/// <summary>
		/// Adds the size cells, if cell size is used.
		/// </summary>
		public void AddSizeCells()
		{
			if (this.owner.Setting.useGridCellSize && this.gridCell != null)
			{
				if (this.sizeGridCells == null)
				{
					this.sizeGridCells = new List<BattleGridCellComponent>();
				}
				
				// The -1 direction is passed to GetCells for the current placement, and its result
				// list includes the base cell, which is removed so sizeGridCells never holds
				// gridCell.
				this.owner.Setting.gridCellSize.GetCells(this.owner, this.gridCell, -1, null, true, ref this.sizeGridCells);
				this.sizeGridCells.Remove(this.gridCell);
				
				for (int i = 0; i < this.sizeGridCells.Count; i++)
				{
					// Free cells and cells already held by this owner are claimed with the size
					// flag; cells held by someone else only take the owner as a guest.
					if (this.sizeGridCells[i].Combatant == null ||
					    this.sizeGridCells[i].Combatant == this.owner)
					{
						this.sizeGridCells[i].SetCombatant(this.owner, true);
					}
					else
					{
						this.sizeGridCells[i].AddGuest(this.owner);
					}
				}
			}
		}
		
		/// <summary>
		/// Removes the size cells.
		/// </summary>
		public void RemoveSizeCells()
		{
			// Nothing is done when cell size is off, even if the list still holds cells.
			if (this.owner.Setting.useGridCellSize &&
			    this.sizeGridCells != null)
			{
				for (int i = 0; i < this.sizeGridCells.Count; i++)
				{
					// Each cell is undone the way it was joined in AddSizeCells: claimed cells are
					// freed and shared cells drop the guest.
					if (this.sizeGridCells[i].Combatant == this.owner)
					{
						this.sizeGridCells[i].SetCombatant(null, true);
					}
					else
					{
						this.sizeGridCells[i].RemoveGuest(this.owner);
					}
				}
				
				this.sizeGridCells.Clear();
			}
		}

		/// <summary>
		/// Updates the Size cells, if in local space.
		/// Used to update cells when combatant rotated.
		/// </summary>
		public void UpdateSizeCells()
		{
			// Re-setting the same combatant on the current cell makes the cell rebuild the size
			// cells for the new facing; size cells that do not depend on rotation need no update.
			if (this.InLocalSpace && this.gridCell != null)
			{
				BattleGridCellComponent cell = this.gridCell;
				// The cell is cleared first, since setting the same combatant again may do
				// nothing.
				cell.SetCombatant(null, false);
				cell.SetCombatant(this.owner, false);
			}
		}
		
		
		/// <summary>
		/// Gets a value indicating whether this <see cref="CombatantGrid"/> has guest cells.
		/// </summary>
		/// <value><c>true</c> if has guest cells; otherwise, <c>false</c>.</value>
		public bool HasGuestCells
		{
			get { return this.guestGridCells != null && this.guestGridCells.Count > 0; }
		}
		
		/// <summary>
		/// Adds the guest cell, called by other cell.
		/// Saved, so the other cell can remove this combatant without calling another method.
		/// </summary>
		/// <param name="cell">Cell.</param>
		public void AddGuestCell(BattleGridCellComponent cell)
		{
			if (this.guestGridCells == null)
			{
				this.guestGridCells = new List<BattleGridCellComponent>();
			}
			
			// Duplicates are ignored, so adding the same cell twice registers the guest only once.
			if (!this.guestGridCells.Contains(cell))
			{
				this.guestGridCells.Add(cell);
				cell.AddGuest(this.owner);
			}
		}
		
		/// <summary>
		/// Removes the guest cell, called by other cell.
		/// Removed, so the other cell can remove this combatant without calling another method.
		/// </summary>
		/// <param name="cell">Cell.</param>
		public void RemoveGuestCell(BattleGridCellComponent cell)
		{
			// Only a cell added by AddGuestCell is removed, so calling this twice or for a cell
			// that was never added does nothing.
			if (this.guestGridCells != null &&
			    this.guestGridCells.Contains(cell))
			{
				this.guestGridCells.Remove(cell);
				cell.RemoveGuest(this.owner);
			}
		}
		
		
		/// <summary>
		/// Highlights the cells the combatant is standing on.
		/// </summary>
		/// <param name="type">Type.</param>
		public void HighlightCells(GridHighlightType type)
		{
			if (this.gridCell != null)
			{
				BattleGridHelper.Highlight(this.gridCell, type);
			}
			
			if (this.sizeGridCells != null && this.sizeGridCells.Count > 0)
			{
				BattleGridHelper.Highlight(this.sizeGridCells, type);
			}
		}
		
		/// <summary>
		/// Stops highlight the cells the combatant is standing on.
		/// </summary>
		/// <param name="type">Type.</param>
		public void StopHighlightCells(GridHighlightType type)
		{
			if (this.gridCell != null)
			{
				BattleGridHelper.StopHighlight(this.gridCell, type);
			}
			
			if (this.sizeGridCells != null && this.sizeGridCells.Count > 0)
			{
				BattleGridHelper.StopHighlight(this.sizeGridCells, type);
			}
		}
		
		/// <summary>
		/// Highlights cells other combatant standing on this combatant, respecting its size.
		/// </summary>
		/// <param name="cell">Cell.</param>
		/// <param name="direction">Direction.</param>
		/// <param name="type">Type.</param>
		public void HighlightCells(BattleGridCellComponent cell, int direction, GridHighlightType type)
		{
			if (cell != null)
			{
				if (this.owner.Setting.useGridCellSize)
				{
					List<BattleGridCellComponent> sList = new List<BattleGridCellComponent>();
					// A new list is built on each call, so sizeGridCells keeps describing the
					// cells really held while a preview is shown for another cell and direction.
					this.owner.Setting.gridCellSize.GetCells(this.owner, cell, direction, null, true, ref sList);
					// GetCells may leave out the base cell, so it is added here to make sure the
					// hovered cell is highlighted too.
					if (!sList.Contains(cell))
					{
						sList.Add(cell);
					}
					
					BattleGridHelper.Highlight(sList, type);
				}
				else
				{
					BattleGridHelper.Highlight(cell, type);
				}
			}
		}
		
		/// <summary>
		/// Stops highlight cells other combatant standing on this combatant, respecting its size.
		/// </summary>
		/// <param name="cell">Cell.</param>
		/// <param name="direction">Direction.</param>
		/// <param name="type">Type.</param>
		public void StopHighlightCells(BattleGridCellComponent cell, int direction, GridHighlightType type)
		{
			if (cell != null)
			{
				if (this.owner.Setting.useGridCellSize)
				{
					List<BattleGridCellComponent> sList = new List<BattleGridCellComponent>();
					this.owner.Setting.gridCellSize.GetCells(this.owner, cell, direction, null, true, ref sList);
					if (!sList.Contains(cell))
					{
						sList.Add(cell);
					}
					
					BattleGridHelper.StopHighlight(sList, type);
				}
				else
				{
					BattleGridHelper.StopHighlight(cell, type);
				}
			}
		}
		
		
		/// <summary>
		/// Checks the distance between another combatant.
		/// </summary>
		/// <returns><c>true</c>, if distance was checked, <c>false</c> otherwise.</returns>
		/// <param name="combatant">Combatant.</param>
		/// <param name="blockDiagonalDistance1">Block diagonal distance: 1?</param>
		/// <param name="checkFor">Value distance-check.</param>
		/// <param name="checkFor2">Value distance-check 2.</param>
		/// <param name="valueCheck">Type of equation.</param>
		/// <param name="check">Additional cell check.</param>
		public bool CheckDistance(Combatant combatant, bool blockDiagonalDistance1, int checkFor, int checkFor2, ValueCheckType valueCheck, GridCellOriginCheck check = null)
		{
			// This is true if any cell of this combatant passes the check against the other's base
			// cell or any of its size cells.
			if (this.gridCell != null && combatant != null && combatant.Grid.Cell != null)
			{
				if (this.CheckDistance(combatant.Grid.Cell, blockDiagonalDistance1, checkFor, checkFor2, valueCheck, check) == true)
				{
					return true;
				}
				if (combatant.Grid.sizeGridCells != null)
				{
					for (int i = 0; i < combatant.Grid.sizeGridCells.Count; i++)
					{
						if (this.CheckDistance(combatant.Grid.sizeGridCells[i], blockDiagonalDistance1, checkFor, checkFor2, valueCheck, check) == true)
						{
							return true;
						}
					}
				}
			}
			
			return false;
		}
		
		/// <summary>
		/// Checks the distance between a cell.
		/// </summary>
		/// <returns><c>true</c>, if distance was checked, <c>false</c> otherwise.</returns>
		/// <param name="cell">Cell.</param>
		/// <param name="blockDiagonalDistance1">Block diagonal distance: 1?</param>
		/// <param name="checkFor">Value distance-check.</param>
		/// <param name="checkFor2">Value distance-check 2.</param>
		/// <param name="valueCheck">Type of equation.</param>
		/// <param name="check">Additional cell check.</param>
		public bool CheckDistance(BattleGridCellComponent cell, bool blockDiagonalDistance1, int checkFor, int checkFor2, ValueCheckType valueCheck, GridCellOriginCheck check = null)
		{
			if (this.gridCell != null && cell != null)
			{
				// The check runs on the cube distance, for example a distance of 3 against
				// checkFor 2 with a greater-than check passes; the extra origin check only runs
				// once the distance passes.
				if (ValueHelper.CheckValue(this.gridCell.CubeCoord.Distance(cell.CubeCoord, blockDiagonalDistance1), checkFor, checkFor2, valueCheck))
				{
					if (check == null || check(this.owner, this.gridCell, cell))
					{
						return true;
					}
				}
				if (this.sizeGridCells != null)
				{
					for (int i = 0; i < this.sizeGridCells.Count; i++)
					{
						if (ValueHelper.CheckValue(this.sizeGridCells[i].CubeCoord.Distance(cell.CubeCoord, blockDiagonalDistance1), checkFor, checkFor2, valueCheck))
						{
							if (check == null || check(this.owner, this.sizeGridCells[i], cell))
							{
								return true;
							}
						}
					}
				}
			}
			
			return false;
		}
		

		/// <summary>
		/// Gets whether another combatant is in range, handles only one cell.
		/// </summary>
		/// <param name="combatant">Combatant.</param>
		/// <param name="blockDiagonalDistance1"></param>
		/// <param name="minDistance">Minimum distance.</param>
		/// <param name="maxDistance">Maximum distance.</param>
		/// <param name="check">Additional check.</param>
		public bool InRangeNoCellSize(Combatant combatant, bool blockDiagonalDistance1, int minDistance, int maxDistance, GridCellOriginCheck check)
		{
			// Size cells on both sides are ignored and only the two base cells are compared.
			if (this.gridCell != null && combatant != null && combatant.Grid.Cell != null)
			{
				int distance = this.gridCell.CubeCoord.Distance(combatant.Grid.Cell.CubeCoord, blockDiagonalDistance1);
				if (distance >= minDistance && distance <= maxDistance && (check == null || check(this.owner, this.gridCell, combatant.Grid.Cell)))
				{
					return true;
				}
			}
			
			return false;
		}
		
		
		/// <summary>
		/// Gets a value indicating whether another combatant <see cref="MivoDor.Combatants.CombatantGrid"/> is in range.
		/// </summary>
		/// <param name="combatant">Combatant.</param>
		/// <param name="blockDiagonalDistance1"></param>
		/// <param name="minDistance">Minimum distance.</param>
		/// <param name="maxDistance">Maximum distance.</param>
		/// <param name="check">Additional check.</param>
		public bool InRange(Combatant combatant, bool blockDiagonalDistance1, int minDistance, int maxDistance, GridCellOriginCheck check)
		{
			if (this.gridCell != null && combatant != null && combatant.Grid.Cell != null)
			{
				if (InRange(combatant.Grid.Cell, blockDiagonalDistance1, minDistance, maxDistance, check) == true)
				{
					return true;
				}
				
				if (combatant.Grid.sizeGridCells != null)
				{
					for (int i = 0; i < combatant.Grid.sizeGridCells.Count; i++)
					{
						if (InRange(combatant.Grid.sizeGridCells[i], blockDiagonalDistance1, minDistance, maxDistance, check) == true)
						{
							return true;
						}
					}
				}
			}
			
			return false;
		}
		
		/// <summary>
		/// Gets a value indicating whether a cell is in range.
		/// </summary>
		/// <param name="cell">Cell.</param>
		/// <param name="blockDiagonalDistance1"></param>
		/// <param name="minDistance">Minimum distance.</param>
		/// <param name="maxDistance">Maximum distance.</param>
		/// <param name="check">Additional check.</param>
		public bool InRange(BattleGridCellComponent cell, bool blockDiagonalDistance1, int minDistance, int maxDistance, GridCellOriginCheck check)
		{
			if (this.gridCell != null && cell != null)
			{
				// min distance
				if (minDistance > 0)
				{
					if (this.gridCell.CubeCoord.Distance(cell.CubeCoord, blockDiagonalDistance1) < minDistance)
					{
						return false;
					}
					
					if (this.sizeGridCells != null)
					{
						for (int i = 0; i < this.sizeGridCells.Count; i++)
						{
                            if (this.sizeGridCells[i].CubeCoord.Distance(cell.CubeCoord, blockDiagonalDistance1) < minDistance)
							{
								return false;
							}
						}
					}
				}
				
				// max distance
				if (this.gridCell.CubeCoord.Distance(cell.CubeCoord, blockDiagonalDistance1) <= maxDistance)
				{
					if (check == null || check(this.owner, this.gridCell, cell))
					{
						return true;
					}
				}
				
				if (this.sizeGridCells != null)
				{
					for (int i = 0; i < this.sizeGridCells.Count; i++)
					{
                        if (this.sizeGridCells[i].CubeCoord.Distance(cell.CubeCoord, blockDiagonalDistance1) <= maxDistance)
						{
							if (check == null || check(this.owner, this.sizeGridCells[i], cell))
							{
								return true;
							}
						}
					}
				}
			}
			
			return false;
		}
		
		
		/// <summary>
		/// Gets to lowest distance between a combatant and this combatant.
		/// </summary>
		/// <returns>The lowest distance.</returns>
		/// <param name="combatant">Combatant.</param>
        /// <param name="blockDiagonalDistance1">Block diagonal distance.</param>
        public int GetLowestDistance(Combatant combatant, bool blockDiagonalDistance1)
		{
			// int.MaxValue comes back when either side has no cell, so callers looking for the
			// closest combatant skip it.
			int distance = int.MaxValue;
			if (this.gridCell != null && combatant != null && combatant.Grid.Cell != null)
			{
				distance = this.GetLowestDistance(combatant.Grid.Cell, blockDiagonalDistance1);
				if (combatant.Grid.sizeGridCells != null)
				{
					for (int i = 0; i < combatant.Grid.sizeGridCells.Count; i++)
					{
						int localDistance = this.GetLowestDistance(combatant.Grid.sizeGridCells[i], blockDiagonalDistance1);
						if (localDistance < distance)
						{
							distance = localDistance;
						}
					}
				}
			}
			
			return distance;
		}
		
		/// <summary>
		/// Gets the lowest distance between a cell and this combatant.
		/// </summary>
		/// <returns>The lowest distance.</returns>
		/// <param name="cell">Cell.</param>
        /// <param name="blockDiagonalDistance1">Block diagonal distance.</param>
        public int GetLowestDistance(BattleGridCellComponent cell, bool blockDiagonalDistance1)
		{
			int distance = int.MaxValue;
			if (this.gridCell != null && cell != null)
			{
                distance = this.gridCell.CubeCoord.Distance(cell.CubeCoord, blockDiagonalDistance1);
				if (this.sizeGridCells != null)
				{
					for (int i = 0; i < this.sizeGridCells.Count; i++)
					{
                        int localDistance = this.sizeGridCells[i].CubeCoord.Distance(cell.CubeCoord, blockDiagonalDistance1);
						if (localDistance < distance)
						{
							distance = localDistance;
						}
					}
				}
			}
			
			return distance;
		}
		
		/// <summary>
		/// Gets to farthest distance between a combatant and this combatant.
		/// </summary>
		/// <returns>The farthest distance.</returns>
		/// <param name="combatant">Combatant.</param>
        /// <param name="blockDiagonalDistance1">Block diagonal distance.</param>
        public int GetFarthestDistance(Combatant combatant, bool blockDiagonalDistance1)
		{
			// int.MaxValue is also the result when no cell exists, so a missing cell reads as
			// farthest.
			int distance = int.MaxValue;
			if (this.gridCell != null && combatant != null && combatant.Grid.Cell != null)
			{
				distance = this.GetFarthestDistance(combatant.Grid.Cell, blockDiagonalDistance1);
				if (combatant.Grid.sizeGridCells != null)
				{
					for (int i = 0; i < combatant.Grid.sizeGridCells.Count; i++)
					{
						int localDistance = this.GetFarthestDistance(combatant.Grid.sizeGridCells[i], blockDiagonalDistance1);
						if (distance < localDistance)
						{
							distance = localDistance;
						}
					}
				}
			}
			
			return distance;
		}
		
		/// <summary>
		/// Gets the farthest distance between a cell and this combatant.
		/// </summary>
		/// <returns>The farthest distance.</returns>
		/// <param name="cell">Cell.</param>
        /// <param name="blockDiagonalDistance1">Block diagonal distance.</param>
        public int GetFarthestDistance(BattleGridCellComponent cell, bool blockDiagonalDistance1)
		{
			int distance = int.MaxValue;
			if (this.gridCell != null && cell != null)
			{
                distance = this.gridCell.CubeCoord.Distance(cell.CubeCoord, blockDiagonalDistance1);
				if (this.sizeGridCells != null)
				{
					for (int i = 0; i < this.sizeGridCells.Count; i++)
					{
                        int localDistance = this.sizeGridCells[i].CubeCoord.Distance(cell.CubeCoord, blockDiagonalDistance1);
						if (distance < localDistance)
						{
							distance = localDistance;
						}
					}
				}
			}
			
			return distance;
		}

		/// <summary>
		/// Gets to average distance between a combatant and this combatant.
		/// </summary>
		/// <returns>The average distance.</returns>
		/// <param name="combatant">Combatant.</param>
        /// <param name="blockDiagonalDistance1">Block diagonal distance.</param>
        public int GetAverageDistance(Combatant combatant, bool blockDiagonalDistance1)
		{
			// 0 comes back when either side has no cell.
			int distance = 0;
			if (this.gridCell != null && combatant != null && combatant.Grid.Cell != null)
			{
				distance = this.GetAverageDistance(combatant.Grid.Cell, blockDiagonalDistance1);
				if (combatant.Grid.sizeGridCells != null && combatant.Grid.sizeGridCells.Count > 0)
				{
					for (int i = 0; i < combatant.Grid.sizeGridCells.Count; i++)
					{
                        distance += this.GetAverageDistance(combatant.Grid.sizeGridCells[i], blockDiagonalDistance1);
					}
					// The sums already are averages over this combatant's cells, and they are
					// averaged again over the other combatant's cells plus its base; with integer
					// division, averages 2, 3 and 3 give 8 / 3 = 2.
					distance /= combatant.Grid.sizeGridCells.Count + 1;
				}
			}
			
			return distance;
		}
		
		/// <summary>
		/// Gets the average distance between a cell and this combatant.
		/// </summary>
		/// <returns>The average distance.</returns>
		/// <param name="cell">Cell.</param>
        /// <param name="blockDiagonalDistance1">Block diagonal distance.</param>
        public int GetAverageDistance(BattleGridCellComponent cell, bool blockDiagonalDistance1)
		{
			int distance = 0;
			if (this.gridCell != null && cell != null)
			{
                distance = this.gridCell.CubeCoord.Distance(cell.CubeCoord, blockDiagonalDistance1);
				if (this.sizeGridCells != null && this.sizeGridCells.Count > 0)
				{
					for (int i = 0; i < this.sizeGridCells.Count; i++)
					{
                        distance += this.sizeGridCells[i].CubeCoord.Distance(cell.CubeCoord, blockDiagonalDistance1);
					}
					// The base cell counts along with the size cells; distances 1, 2 and 2 over
					// three cells give 5 / 3 = 1 through integer division.
					distance /= this.sizeGridCells.Count + 1;
				}
			}
			
			return distance;
		}
		
		
		/// <summary>
		/// Checks the diagonal between another combatant.
		/// </summary>
		/// <returns><c>true</c>, if diagonal was checked, <c>false</c> otherwise.</returns>
		/// <param name="combatant">Combatant.</param>
		public bool CheckDiagonal(Combatant combatant)
		{
			if (this.gridCell != null && combatant != null && combatant.Grid.Cell != null)
			{
				if (this.CheckDiagonal(combatant.Grid.Cell) == true)
				{
					return true;
				}
				if (combatant.Grid.sizeGridCells != null)
				{
					for (int i = 0; i < combatant.Grid.sizeGridCells.Count; i++)
					{
						if (this.CheckDiagonal(combatant.Grid.sizeGridCells[i]) == true)
						{
							return true;
						}
					}
				}
			}
			
			return false;
		}
		
		/// <summary>
		/// Checks the diagonal of a cell.
		/// </summary>
		/// <returns><c>true</c>, if diagonal was checked, <c>false</c> otherwise.</returns>
		/// <param name="cell">Cell.</param>
		public bool CheckDiagonal(BattleGridCellComponent cell)
		{
			if (this.gridCell != null && cell != null)
			{
                // Any pair of cells in square diagonal position is enough to return true.
                if (CubeCoord.IsSquareDiagonal(this.gridCell.CubeCoord, cell.CubeCoord))
				{
					return true;
				}
				if (this.sizeGridCells != null)
				{
					for (int i = 0; i < this.sizeGridCells.Count; i++)
					{
                        if (CubeCoord.IsSquareDiagonal(this.sizeGridCells[i].CubeCoord, cell.CubeCoord))
						{
							return true;
						}
					}
				}
			}
			
			return false;
		}
		
		/// <summary>
		/// Gets a value indicating whether this combatant <see cref="MivoDor.Combatants.CombatantGrid"/> in local space.
		/// </summary>
		/// <value><c>true</c> if in local space; otherwise, <c>false</c>.</value>
		public bool InLocalSpace
		{
			get
			{
				return this.owner.Setting.useGridCellSize && this.owner.Setting.gridCellSize.InLocalSpace;
			}
		}
		
		/// <summary>
		/// Gets the cell count.
		/// </summary>
		/// <value>The cell count.</value>
		public int CellCount
		{
			get
			{
				if (this.gridCell != null)
				{
					// The base cell is counted as well, so indexes 0 to CellCount - 1 are valid
					// for GetCell.
					return (this.sizeGridCells != null ? this.sizeGridCells.Count + 1 : 1);
				}
				
				return 0;
			}
		}
		
		/// <summary>
		/// Gets the cell at a certain index.
		/// </summary>
		/// <returns>The cell.</returns>
		/// <param name="index">Index.</param>
		public BattleGridCellComponent GetCell(int index)
		{
			// Index 0 and negative indexes give the base cell; index n gives size cell n - 1, and
			// out-of-range indexes give null.
			if (index <= 0)
			{
				return this.gridCell;
			}
			
			if (this.sizeGridCells != null)
			{
				index--;
				if (index < this.sizeGridCells.Count)
				{
					return this.sizeGridCells[index];
				}
			}
			
			return null;
		}
		
		
		/// <summary>
		/// Checks whether a cell can be placed on.
		/// </summary>
		/// <returns><c>true</c>, if on checked, <c>false</c> otherwise.</returns>
		/// <param name="cell">Cell.</param>
		public bool PlaceOnCheck(BattleGridCellComponent cell)
		{
			// A blocked cell is never allowed; an occupied cell is allowed only when moving onto
			// own cells is enabled and this owner holds it.
			return (cell.IsBlocked == false &&
			        (cell.IsEmpty == true ||
			         (ORK.Battle.SystemSettings.gridSettings.moveCommand.moveToOwnCells == true &&
			          cell.Combatant == this.owner)));
        }
		
		
		/// <summary>
		/// Checks whether a combatant and all cell size cells can be placed on cells.
		/// </summary>
		/// <returns><c>true</c>, if on is allowed, <c>false</c> otherwise.</returns>
		public bool CanPlaceOn(BattleGridCellComponent cell, int direction)
		{
			if (this.PlaceOnCheck(cell) == true)
			{
				// The base cell is checked first, then every size cell for the given direction is
				// checked with the same rule.
				return (!this.owner.Setting.useGridCellSize ||
                    this.owner.Setting.gridCellSize.CheckSizeCells(this.owner, cell, direction, this.PlaceOnCheck));
			}
			
			return false;
		}

		/// <summary>
		/// Checks whether an combatant can rotate to a certain direction.
		/// </summary>
		/// <returns><c>true</c>, if rotate to was caned, <c>false</c> otherwise.</returns>
		/// <param name="direction">Direction.</param>
		public bool CanRotateTo(int direction)
		{
			// Rotation can only be refused when the size cells depend on facing; it checks the
			// cells at the current cell for the new direction.
			return (!this.InLocalSpace ||
			        this.owner.Setting.gridCellSize.CheckSizeCells(this.owner, this.gridCell, direction, this.PlaceOnCheck));
		}
		
		
		/// <summary>
		/// Checks whether a combatant and cell size cells can move to another cell.
		/// </summary>
		/// <returns><c>true</c>, if to was caned, <c>false</c> otherwise.</returns>
		/// <param name="cell">Cell.</param>
		/// <param name="checkSize">Check size.</param>
		public bool CanMoveTo(BattleGridCellComponent cell, bool checkSize, int direction)
		{
			// Moving onto the current cell is never allowed; with checkSize false, only the target
			// cell is checked.
			if (this.gridCell != cell && (cell.IsEmpty == true ||
			    (ORK.Battle.SystemSettings.gridSettings.moveCommand.moveToOwnCells == true &&
                cell.Combatant == this.owner)))
			{
				return (!checkSize || this.CanPlaceOn(cell, direction));
			}
			
			return false;
		}
		
		
		/// <summary>
		/// Checks if this combatant is on a certain cell.
		/// </summary>
		/// <returns><c>true</c>, if on cell was ised, <c>false</c> otherwise.</returns>
		/// <param name="cell">Cell.</param>
		public bool IsOnCell(BattleGridCellComponent cell)
		{
			return cell != null && (this.gridCell == cell ||
			                        (this.sizeGridCells != null && this.sizeGridCells.Contains(cell)));
		}
		
		/// <summary>
		/// Checks a cell and if cell size is used all other occupied cells.
		/// </summary>
		/// <returns><c>true</c>, if cells was checked, <c>false</c> otherwise.</returns>
		/// <param name="cell">Cell.</param>
		/// <param name="direction">Direction.</param>
		/// <param name="check">Check.</param>
		public bool CheckCells(BattleGridCellComponent cell, int direction, GridCellCheck check)
		{
			// The check runs on the base cell first and the size cells are checked only after it
			// passes.
			if (check(cell) == true)
			{
				return (!this.owner.Setting.useGridCellSize ||
				        this.owner.Setting.gridCellSize.CheckSizeCells(this.owner, cell, direction, check));
			}
			
			return false;
		}
		
		/// <summary>
		/// Checks cells, if combatant size is used, uses all occupied cells as base.
		/// </summary>
		/// <returns><c>true</c>, if cells was checked, <c>false</c> otherwise.</returns>
		/// <param name="check">Check.</param>
		/// <param name="cell">Cell.</param>
		public bool CheckCells(GridCellOriginCheck check, BattleGridCellComponent cell)
		{
			// This returns true if the check passes for any cell of this combatant, and false when
			// it has no cell.
			if (this.gridCell != null)
			{
				if (check(this.owner, this.gridCell, cell) == true)
				{
					return true;
				}
				if (this.sizeGridCells != null)
				{
					for (int i = 0; i < this.sizeGridCells.Count; i++)
					{
						if (check(this.owner, this.sizeGridCells[i], cell) == true)
						{
							return true;
						}
					}
				}
			}
			
			return false;
		}
		
		
		/// <summary>
		/// Is on a cell, using any of the provided ids.
		/// </summary>
		/// <returns><c>true</c>, if on cell type was ised, <c>false</c> otherwise.</returns>
		/// <param name="cellTypes">Cell types.</param>
		public bool IsOnCellType(int[] cellTypes)
		{
			if (this.gridCell != null)
			{
				if (BattleGridHelper.IsCellType(this.gridCell, cellTypes) == true)
				{
					return true;
				}
				
				if (this.sizeGridCells != null)
				{
					for (int i = 0; i < this.sizeGridCells.Count; i++)
					{
						if (BattleGridHelper.IsCellType(this.sizeGridCells[i], cellTypes) == true)
						{
							return true;
						}
					}
				}
			}
			
			return false;
		}
		
		
		/// <summary>
		/// Gets whether stored a cell exists.
		/// </summary>
		/// <value><c>true</c> if has stored cell; otherwise, <c>false</c>.</value>
		public bool HasStoredCell
		{
			get
			{
				return this.storedCell != null;
			}
		}
		
		/// <summary>
		/// Gets the stored of the combatant.
		/// </summary>
		/// <value>The stored.</value>
		public StoredCell Stored
		{
			get
			{
				// Reading Stored always creates the stored cell, so HasStoredCell is true from
				// then on.
				if (this.storedCell == null)
				{
					this.storedCell = new StoredCell();
				}
				
				return this.storedCell;
			}
		}
	}
}
