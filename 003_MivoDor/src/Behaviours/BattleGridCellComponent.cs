using System.Collections.Generic;
using UnityEngine;

namespace MivoDor.Behaviours
{
	/// <summary>
	/// A cell of a battle grid: its coordinate, cell type, the combatant standing on it and
	/// its highlights and temporary cell events.
	/// </summary>
	public class BattleGridCellComponent : MonoBehaviour
	{
		/// <summary>
		/// The cell type of the cell.
		/// </summary>
		public int cellTypeID = 0;

		/// <summary>
		/// Which side is placed on the cell at the start of a battle.
		/// </summary>
		public GridDeploymentType deployment = GridDeploymentType.None;

		/// <summary>
		/// The combatant the cell is marked for (e.g. a move target).
		/// </summary>
		public Combatant MarkedForCombatant;

		/// <summary>
		/// The combatant whose AI marked the cell as its move target.
		/// </summary>
		public Combatant MarkedForAI;

		private BattleGridComponent grid;

		private CubeCoord cubeCoord;

		private Combatant combatant;

		private List<Combatant> guests = new List<Combatant>();

		private List<GridHighlightType> highlights = new List<GridHighlightType>();

		private List<TemporaryGridCellEvent> temporaryEvents = new List<TemporaryGridCellEvent>();

		/// <summary>
		/// Sets the grid and coordinate of the cell.
		/// </summary>
		/// <param name="grid">The grid.</param>
		/// <param name="coord">The coordinate.</param>
		public void Init(BattleGridComponent grid, CubeCoord coord)
		{
			this.grid = grid;
			this.cubeCoord = coord;
		}

		/// <summary>
		/// Gets the grid of the cell.
		/// </summary>
		public BattleGridComponent Grid
		{
			get { return this.grid; }
		}

		/// <summary>
		/// Gets the coordinate of the cell.
		/// </summary>
		public CubeCoord CubeCoord
		{
			get { return this.cubeCoord; }
		}

		/// <summary>
		/// Gets the cell type.
		/// </summary>
		public BattleGridCellType CellType
		{
			get { return ORK.BattleGridCellTypes.Get(this.cellTypeID); }
		}

		/// <summary>
		/// Gets the cell type settings.
		/// </summary>
		public BattleGridCellType Settings
		{
			get { return this.CellType; }
		}

		/// <summary>
		/// Gets the combatant standing on the cell.
		/// </summary>
		public Combatant Combatant
		{
			get { return this.combatant; }
		}

		/// <summary>
		/// Gets if no combatant stands on the cell.
		/// </summary>
		public bool IsEmpty
		{
			get { return this.combatant == null; }
		}

		/// <summary>
		/// Gets if the cell type blocks the cell.
		/// </summary>
		public bool IsBlocked
		{
			get { return this.CellType.blocked; }
		}

		/// <summary>
		/// Gets if the cell has guests (combatants passing it).
		/// </summary>
		public bool HasGuests
		{
			get { return this.guests.Count > 0; }
		}

		/// <summary>
		/// Places a combatant on the cell (or removes it with <c>null</c>).
		/// </summary>
		/// <param name="newCombatant">The combatant.</param>
		/// <param name="moveObject">The combatant's game object is moved to the cell.</param>
		public void SetCombatant(Combatant newCombatant, bool moveObject)
		{
			if(this.combatant != newCombatant)
			{
				Combatant old = this.combatant;
				this.combatant = newCombatant;
				if(old != null && old.Grid.Cell == this)
				{
					old.Grid.Cell = null;
				}
				if(newCombatant != null)
				{
					if(newCombatant.Grid.Cell != this)
					{
						newCombatant.Grid.Cell = this;
					}
					if(moveObject && newCombatant.GameObject != null)
					{
						newCombatant.GameObject.transform.position = this.transform.position;
					}
				}
			}
		}

		/// <summary>
		/// Removes a combatant from the cell, if it stands on it.
		/// </summary>
		/// <param name="oldCombatant">The combatant.</param>
		public void RemoveCombatant(Combatant oldCombatant)
		{
			if(this.combatant == oldCombatant)
			{
				this.SetCombatant(null, false);
			}
		}

		/// <summary>
		/// Swaps the combatants of this and another cell.
		/// </summary>
		/// <param name="other">The other cell.</param>
		/// <param name="placeAtCell">The combatants' game objects are moved to their new cells.</param>
		public void SwapCombatants(BattleGridCellComponent other, bool placeAtCell)
		{
			if(other != null && other != this && !other.IsBlocked)
			{
				Combatant first = this.combatant;
				Combatant second = other.combatant;
				this.combatant = null;
				other.combatant = null;
				if(first != null)
				{
					first.Grid.Cell = null;
				}
				if(second != null)
				{
					second.Grid.Cell = null;
				}
				other.SetCombatant(first, placeAtCell);
				this.SetCombatant(second, placeAtCell);
			}
		}

		/// <summary>
		/// Adds the combatant standing on the cell and the combatants passing it to a list.
		/// </summary>
		/// <param name="list">The list.</param>
		public void GetCombatants(ref List<Combatant> list)
		{
			if(this.combatant != null && !list.Contains(this.combatant))
			{
				list.Add(this.combatant);
			}
			for(int i = 0; i < this.guests.Count; i++)
			{
				if(!list.Contains(this.guests[i]))
				{
					list.Add(this.guests[i]);
				}
			}
		}

		/// <summary>
		/// Adds a combatant passing the cell.
		/// </summary>
		/// <param name="guest">The combatant.</param>
		public void AddGuest(Combatant guest)
		{
			if(!this.guests.Contains(guest))
			{
				this.guests.Add(guest);
			}
		}

		/// <summary>
		/// Removes a combatant passing the cell.
		/// </summary>
		/// <param name="guest">The combatant.</param>
		public void RemoveGuest(Combatant guest)
		{
			this.guests.Remove(guest);
		}

		/// <summary>
		/// Checks if a combatant passes the cell.
		/// </summary>
		/// <returns><c>true</c> if the combatant is a guest.</returns>
		/// <param name="guest">The combatant.</param>
		public bool IsGuest(Combatant guest)
		{
			return this.guests.Contains(guest);
		}


		/************************************************************************************************
		============================================ Highlights ==========================================
		************************************************************************************************/

		/// <summary>
		/// Gets the highlight shown on the cell (the latest one).
		/// </summary>
		public GridHighlightType CurrentHighlight
		{
			get { return this.highlights.Count > 0 ? this.highlights[this.highlights.Count - 1] : GridHighlightType.None; }
		}

		/// <summary>
		/// Adds a highlight to the cell.
		/// </summary>
		/// <param name="type">The highlight.</param>
		public void Highlight(GridHighlightType type)
		{
			if(GridHighlightType.None != type)
			{
				this.highlights.Remove(type);
				this.highlights.Add(type);
			}
		}

		/// <summary>
		/// Removes a highlight from the cell.
		/// </summary>
		/// <param name="type">The highlight.</param>
		public void StopHighlight(GridHighlightType type)
		{
			this.highlights.Remove(type);
		}


		/************************************************************************************************
		============================================ Cell events =========================================
		************************************************************************************************/

		/// <summary>
		/// Gets the temporary cell events.
		/// </summary>
		public List<TemporaryGridCellEvent> TemporaryCellEvents
		{
			get { return this.temporaryEvents; }
		}

		/// <summary>
		/// Adds a temporary cell event.
		/// </summary>
		/// <param name="cellEvent">The event.</param>
		public void AddTemporaryCellEvent(TemporaryGridCellEvent cellEvent)
		{
			if(cellEvent != null)
			{
				this.temporaryEvents.Add(cellEvent);
			}
		}

		/// <summary>
		/// Removes the temporary cell events with a key.
		/// </summary>
		/// <param name="key">The key.</param>
		public void RemoveTemporaryCellEvent(string key)
		{
			this.temporaryEvents.RemoveAll(e => e.key == key);
		}

		/// <summary>
		/// Checks if a temporary cell event with a key exists.
		/// </summary>
		/// <returns><c>true</c> if it exists.</returns>
		/// <param name="key">The key.</param>
		public bool HasTemporaryCellEvent(string key)
		{
			return this.temporaryEvents.Exists(e => e.key == key);
		}

		/// <summary>
		/// Checks if any temporary cell event exists.
		/// </summary>
		/// <returns><c>true</c> if one exists.</returns>
		public bool HasAnyTemporaryCellEvents()
		{
			return this.temporaryEvents.Count > 0;
		}

		/// <summary>
		/// Counts down the remove time or turns of the temporary cell events, the expired ones are removed.
		/// </summary>
		/// <param name="type">The passed kind (time or turn).</param>
		/// <param name="value">The passed time or turns.</param>
		public void TickTemporaryCellEvents(EndAfter type, float value)
		{
			this.temporaryEvents.RemoveAll(e => e.Tick(type, value));
		}

		/// <summary>
		/// Removes all temporary cell events.
		/// </summary>
		public void ClearTemporaryCellEvents()
		{
			this.temporaryEvents.Clear();
		}
	}
}
