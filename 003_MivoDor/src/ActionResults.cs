using System.Collections.Generic;

namespace MivoDor
{
	/// <summary>
	/// The results of an action's calculation: blocks, misses and the combatants that counter.
	/// </summary>
	public class ActionResults
	{
		/// <summary>
		/// The number of targets that blocked the action.
		/// </summary>
		public int block = 0;

		/// <summary>
		/// The number of targets that the action missed.
		/// </summary>
		public int miss = 0;

		/// <summary>
		/// The combatants that counter the action.
		/// </summary>
		public List<Combatant> counter = new List<Combatant>();

		/// <summary>
		/// Creates empty results.
		/// </summary>
		public ActionResults()
		{
		}

		/// <summary>
		/// Adds a combatant that counters the action.
		/// </summary>
		/// <param name="combatant">The combatant.</param>
		public void AddCounter(Combatant combatant)
		{
			if(combatant != null && !this.counter.Contains(combatant))
			{
				this.counter.Add(combatant);
			}
		}

		/// <summary>
		/// Adds the countering combatants to a list.
		/// </summary>
		/// <param name="list">The list.</param>
		public void GetCounter(List<Combatant> list)
		{
			if(list != null)
			{
				for(int i = 0; i < this.counter.Count; i++)
				{
					if(!list.Contains(this.counter[i]))
					{
						list.Add(this.counter[i]);
					}
				}
			}
		}
	}
}
