using MivoDor.Behaviours;

namespace MivoDor
{
	/// <summary>
	/// A grid cell stored for a combatant, to place it back there later.
	/// </summary>
	public class StoredCell
	{
		private BattleGridCellComponent cell;

		/// <summary>
		/// Creates an empty stored cell.
		/// </summary>
		public StoredCell()
		{
		}

		/// <summary>
		/// Stores the cell a combatant stands on.
		/// </summary>
		/// <param name="combatant">The combatant.</param>
		public void Store(Combatant combatant)
		{
			this.cell = combatant != null ? combatant.Grid.Cell : null;
		}

		/// <summary>
		/// Places a combatant back on the stored cell, if it's free.
		/// </summary>
		/// <param name="combatant">The combatant.</param>
		public void Restore(Combatant combatant)
		{
			if(combatant != null && this.cell != null &&
				(this.cell.IsEmpty || this.cell.Combatant == combatant))
			{
				combatant.Grid.Cell = this.cell;
				if(combatant.GameObject != null)
				{
					combatant.GameObject.transform.position = this.cell.transform.position;
				}
			}
		}

		/// <summary>
		/// Forgets the stored cell.
		/// </summary>
		public void Clear()
		{
			this.cell = null;
		}
	}
}
