using System.Collections.Generic;
using MivoDor.Behaviours;

namespace MivoDor
{
	/// <summary>
	/// Runs the cell events of grid cells one after another.
	/// </summary>
	public class GridCellEventHandler
	{
		private List<GridCellEvent> events = new List<GridCellEvent>();

		private int index = 0;

		private List<Combatant> combatants;

		private int combatantIndex = 0;

		private Notify finished;

		/// <summary>
		/// Collects the cell events of cells for a start type.
		/// </summary>
		/// <param name="cells">The cells.</param>
		/// <param name="startType">The start type, <c>None</c> collects all.</param>
		public GridCellEventHandler(List<BattleGridCellComponent> cells, GridCellEventStartType startType)
		{
			for(int i = 0; i < cells.Count; i++)
			{
				if(cells[i] != null)
				{
					GridCellEvent[] cellEvents = cells[i].CellType.cellEvent;
					for(int j = 0; j < cellEvents.Length; j++)
					{
						if(cellEvents[j].IsStart(startType))
						{
							this.events.Add(cellEvents[j]);
						}
					}
					List<TemporaryGridCellEvent> temporary = cells[i].TemporaryCellEvents;
					for(int j = 0; j < temporary.Count; j++)
					{
						if(temporary[j].cellEvent != null && temporary[j].cellEvent.IsStart(startType))
						{
							this.events.Add(temporary[j].cellEvent);
						}
					}
				}
			}
		}

		/// <summary>
		/// Gets if cell events were found.
		/// </summary>
		public bool HasEvents
		{
			get { return this.events.Count > 0; }
		}

		/// <summary>
		/// Starts the events for combatants: each combatant runs all events, one after another.
		/// </summary>
		/// <param name="combatants">The combatants.</param>
		/// <param name="finished">Called when all events finished, or <c>null</c>.</param>
		public void Start(List<Combatant> combatants, Notify finished)
		{
			this.combatants = combatants;
			this.finished = finished;
			this.index = 0;
			this.combatantIndex = 0;
			this.StartNext();
		}

		private void StartNext()
		{
			if(this.index >= this.events.Count)
			{
				this.index = 0;
				this.combatantIndex++;
			}
			if(this.events.Count > 0 && this.combatantIndex < this.combatants.Count)
			{
				GridCellEvent cellEvent = this.events[this.index++];
				Combatant combatant = this.combatants[this.combatantIndex];
				ORK.GameEventTicker.StartEvent(cellEvent.gameEvent, combatant, combatant,
					null, null, true, this.StartNext);
			}
			else if(this.finished != null)
			{
				Notify tmp = this.finished;
				this.finished = null;
				tmp();
			}
		}
	}
}
