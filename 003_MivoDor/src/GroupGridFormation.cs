using System.Collections.Generic;
using UnityEngine;
using MivoDor.Behaviours;

namespace MivoDor
{
	/// <summary>
	/// The grid formation of a group in grid battles: the formation used, its leader, the cells of
	/// the formation positions around the leader's cell and the members assigned to them.
	/// </summary>
	public class GroupGridFormation
	{
		private Group owner;

		private int formationID = -1;

		private Combatant leader;

		private BattleGridCellComponent[] positionCell = new BattleGridCellComponent[0];

		private Combatant[] positionCombatant = new Combatant[0];

		private List<BattleGridCellComponent> highlighted = new List<BattleGridCellComponent>();

		/// <summary>
		/// Creates the grid formation of the group.
		/// </summary>
		/// <param name="owner">The group.</param>
		public GroupGridFormation(Group owner)
		{
			this.owner = owner;
		}

		/// <summary>
		/// True if the group uses a grid formation.
		/// </summary>
		public bool InFormation
		{
			get { return this.formationID >= 0; }
		}

		/// <summary>
		/// True if the group uses the grid formation.
		/// </summary>
		/// <param name="formationID">The grid formation ID.</param>
		public bool IsFormation(int formationID)
		{
			return this.formationID >= 0 && this.formationID == formationID;
		}

		/// <summary>
		/// The leader of the formation.
		/// </summary>
		public Combatant Leader
		{
			get { return this.leader; }
		}

		/// <summary>
		/// Starts a grid formation with a leader: the position cells are set around the leader's
		/// cell and the group's battle members are assigned to the positions.
		/// </summary>
		/// <param name="formationID">The grid formation ID.</param>
		/// <param name="leader">The leader.</param>
		public void InitFormation(int formationID, Combatant leader)
		{
			this.formationID = formationID;
			this.leader = leader;
			int count = ORK.BattleGridFormations.Get(formationID).position.Length;
			this.positionCell = new BattleGridCellComponent[count];
			this.positionCombatant = new Combatant[count];
			this.UpdatePositionCoords();
			this.FindPositionCombatants();
			this.UpdateHighlight();
		}

		/// <summary>
		/// Ends the grid formation (-1 for any formation).
		/// </summary>
		/// <param name="formationID">The grid formation ID, -1 for any.</param>
		public void EndFormation(int formationID)
		{
			if(formationID < 0 || formationID == this.formationID)
			{
				this.StopHighlight();
				this.formationID = -1;
				this.leader = null;
				this.positionCell = new BattleGridCellComponent[0];
				this.positionCombatant = new Combatant[0];
			}
		}

		/// <summary>
		/// Called when a member changed its grid cell: the position cells follow the leader's cell,
		/// a dead leader ends the formation.
		/// </summary>
		/// <param name="combatant">The combatant.</param>
		public void CombatantCellChanged(Combatant combatant)
		{
			if(combatant == this.leader)
			{
				if(combatant.Status.IsDead)
				{
					this.EndFormation(-1);
				}
				else
				{
					this.UpdatePositionCoords();
				}
			}
			this.UpdateHighlight();
		}

		/// <summary>
		/// Called when a member left the formation (died, left the group or the battle group):
		/// the formation ends if it was the leader, otherwise its position is filled again.
		/// </summary>
		/// <param name="combatant">The combatant.</param>
		public void RemoveCombatant(Combatant combatant)
		{
			if(combatant == this.leader)
			{
				this.EndFormation(-1);
			}
			else if(this.IsInFormation(combatant))
			{
				this.positionCombatant[System.Array.IndexOf(this.positionCombatant, combatant)] = null;
				this.FindPositionCombatants();
				this.UpdateHighlight();
			}
		}

		#region Positions
		/// <summary>
		/// Sets the cells of the formation positions around the leader's current cell.
		/// </summary>
		public void UpdatePositionCoords()
		{
			if(this.leader != null)
			{
				BattleGridFormation formation = ORK.BattleGridFormations.Get(this.formationID);
				for(int i = 0; i < this.positionCell.Length; i++)
				{
					this.positionCell[i] = formation.GetPositionCell(this.leader.Grid.Cell, i);
				}
			}
		}

		/// <summary>
		/// Assigns living battle members of the group to the empty positions; a member standing
		/// on a position's cell is taken first. Dead members and members that left the battle
		/// group are removed from their positions.
		/// </summary>
		public void FindPositionCombatants()
		{
			List<Combatant> members = this.owner.GetBattle();
			for(int i = 0; i < this.positionCombatant.Length; i++)
			{
				if(this.positionCombatant[i] != null &&
					(!members.Contains(this.positionCombatant[i]) || this.positionCombatant[i].Status.IsDead))
				{
					this.positionCombatant[i] = null;
				}
			}
			for(int i = 0; i < this.positionCombatant.Length; i++)
			{
				if(this.positionCombatant[i] == null && this.positionCell[i] != null &&
					this.IsFree(this.positionCell[i].Combatant, members))
				{
					this.positionCombatant[i] = this.positionCell[i].Combatant;
				}
			}
			for(int i = 0; i < this.positionCombatant.Length; i++)
			{
				for(int j = 0; this.positionCombatant[i] == null && j < members.Count; j++)
				{
					if(this.IsFree(members[j], members))
					{
						this.positionCombatant[i] = members[j];
					}
				}
			}
		}

		private bool IsFree(Combatant combatant, List<Combatant> members)
		{
			return combatant != null && combatant != this.leader && !combatant.Status.IsDead &&
				members.Contains(combatant) && !this.IsInFormation(combatant);
		}

		/// <summary>
		/// True if the formation fits around the leader's cell.
		/// </summary>
		public bool IsFormationPossible()
		{
			return this.formationID >= 0 &&
				ORK.BattleGridFormations.Get(this.formationID).IsFormationPossible(this.leader);
		}

		/// <summary>
		/// True if the combatant is the leader or assigned to a position.
		/// </summary>
		/// <param name="combatant">The combatant.</param>
		public bool IsInFormation(Combatant combatant)
		{
			return combatant != null &&
				(combatant == this.leader || System.Array.IndexOf(this.positionCombatant, combatant) >= 0);
		}

		/// <summary>
		/// True if the combatant is the leader or stands on the cell of its position.
		/// </summary>
		/// <param name="combatant">The combatant.</param>
		public bool IsInPosition(Combatant combatant)
		{
			if(combatant != null && combatant == this.leader)
			{
				return true;
			}
			int index = System.Array.IndexOf(this.positionCombatant, combatant);
			return index >= 0 && this.positionCell[index] != null &&
				combatant.Grid.Cell == this.positionCell[index];
		}

		/// <summary>
		/// Checks if the assigned combatants stand on their position cells.
		/// </summary>
		/// <returns><c>true</c> if the positions are filled.</returns>
		/// <param name="onlyFilled">Only positions with an assigned combatant are checked, otherwise an empty position fails.</param>
		/// <param name="checkRotation">The combatants must also use the position's rotation (the leader's).</param>
		/// <param name="gridDistance">Positions whose combatant is farther away (in cells) are ignored, -1 to check all.</param>
		public bool PositionsFilled(bool onlyFilled, bool checkRotation, int gridDistance)
		{
			for(int i = 0; i < this.positionCombatant.Length; i++)
			{
				Combatant combatant = this.positionCombatant[i];
				if(combatant == null)
				{
					if(!onlyFilled)
					{
						return false;
					}
				}
				else if(this.positionCell[i] == null || combatant.Grid.Cell == null)
				{
					return false;
				}
				else if(gridDistance < 0 ||
					combatant.Grid.Cell.CubeCoord.Distance(this.positionCell[i].CubeCoord, false) <= gridDistance)
				{
					if(combatant.Grid.Cell != this.positionCell[i] ||
						(checkRotation && !this.HasPositionRotation(combatant)))
					{
						return false;
					}
				}
			}
			return true;
		}
		#endregion

		#region Rotations
		private bool HasPositionRotation(Combatant combatant)
		{
			return combatant.GameObject != null && this.leader.GameObject != null &&
				Mathf.Abs(Mathf.DeltaAngle(combatant.GameObject.transform.eulerAngles.y,
					this.leader.GameObject.transform.eulerAngles.y)) < 1;
		}

		/// <summary>
		/// All combatants standing on their position cells use the position's rotation (the leader's).
		/// </summary>
		public void UsePositionRotations()
		{
			for(int i = 0; i < this.positionCombatant.Length; i++)
			{
				this.UsePositionRotations(this.positionCombatant[i]);
			}
		}

		/// <summary>
		/// The combatant uses its position's rotation (the leader's) if it stands on its position cell.
		/// </summary>
		/// <param name="combatant">The combatant.</param>
		public void UsePositionRotations(Combatant combatant)
		{
			if(combatant != null && combatant != this.leader && this.IsInPosition(combatant) &&
				combatant.GameObject != null && this.leader.GameObject != null)
			{
				Vector3 rotation = combatant.GameObject.transform.eulerAngles;
				rotation.y = this.leader.GameObject.transform.eulerAngles.y;
				combatant.GameObject.transform.eulerAngles = rotation;
			}
		}
		#endregion

		#region Highlight
		/// <summary>
		/// Highlights the current position cells (the previous highlight is removed).
		/// </summary>
		public void UpdateHighlight()
		{
			this.StopHighlight();
			for(int i = 0; i < this.positionCell.Length; i++)
			{
				if(this.positionCell[i] != null)
				{
					this.positionCell[i].Highlight(GridHighlightType.FormationPosition);
					this.highlighted.Add(this.positionCell[i]);
				}
			}
		}

		private void StopHighlight()
		{
			for(int i = 0; i < this.highlighted.Count; i++)
			{
				this.highlighted[i].StopHighlight(GridHighlightType.FormationPosition);
			}
			this.highlighted.Clear();
		}
		#endregion
	}
}
