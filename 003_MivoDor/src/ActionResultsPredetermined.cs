using System.Collections.Generic;

namespace MivoDor
{
	/// <summary>
	/// The outcome of an action determined before it is calculated, for each target.
	/// </summary>
	public class ActionResultsPredetermined
	{
		/// <summary>
		/// The results are dropped after the action used them once.
		/// </summary>
		public bool useOnce = false;

		private Dictionary<Combatant, CombatantBattleActionResult> results = new Dictionary<Combatant, CombatantBattleActionResult>();

		/// <summary>
		/// Creates empty results.
		/// </summary>
		public ActionResultsPredetermined()
		{
		}

		/// <summary>
		/// Sets the result for a combatant.
		/// </summary>
		/// <param name="combatant">The combatant.</param>
		/// <param name="result">The result.</param>
		public void Add(Combatant combatant, CombatantBattleActionResult result)
		{
			if(combatant != null)
			{
				this.results[combatant] = result;
			}
		}

		/// <summary>
		/// Gets the result for a combatant.
		/// </summary>
		/// <returns>The result, <c>None</c> if nothing was determined for the combatant.</returns>
		/// <param name="combatant">The combatant.</param>
		public CombatantBattleActionResult GetResult(Combatant combatant)
		{
			CombatantBattleActionResult result = CombatantBattleActionResult.None;
			if(combatant != null)
			{
				this.results.TryGetValue(combatant, out result);
			}
			return result;
		}

		/// <summary>
		/// Gets one result for several combatants: the first determined result of them.
		/// </summary>
		/// <returns>The result, <c>None</c> if nothing was determined for them.</returns>
		/// <param name="combatants">The combatants.</param>
		public CombatantBattleActionResult GetResult(List<Combatant> combatants)
		{
			if(combatants != null)
			{
				for(int i = 0; i < combatants.Count; i++)
				{
					CombatantBattleActionResult result = this.GetResult(combatants[i]);
					if(CombatantBattleActionResult.None != result)
					{
						return result;
					}
				}
			}
			return CombatantBattleActionResult.None;
		}

		/// <summary>
		/// Gets the overall result: critical if any target gets a critical hit, hit if any is hit,
		/// block if any blocks, else miss.
		/// </summary>
		/// <returns>The overall result, <c>None</c> if nothing was determined.</returns>
		public BattleActionResult GetResult()
		{
			bool hit = false;
			bool block = false;
			bool miss = false;
			foreach(CombatantBattleActionResult result in this.results.Values)
			{
				if(CombatantBattleActionResult.Critical == result)
				{
					return BattleActionResult.Critical;
				}
				else if(CombatantBattleActionResult.Hit == result)
				{
					hit = true;
				}
				else if(CombatantBattleActionResult.Block == result)
				{
					block = true;
				}
				else if(CombatantBattleActionResult.Miss == result)
				{
					miss = true;
				}
			}
			if(hit)
			{
				return BattleActionResult.Hit;
			}
			else if(block)
			{
				return BattleActionResult.Block;
			}
			else if(miss)
			{
				return BattleActionResult.Miss;
			}
			return BattleActionResult.None;
		}
	}
}
