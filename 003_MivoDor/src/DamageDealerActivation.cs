using System.Collections.Generic;
using MivoDor.Behaviours;

namespace MivoDor
{
	/// <summary>
	/// Keeps track of the damage dealers an ability or item activated for its users.
	/// </summary>
	public class DamageDealerActivation : BaseData
	{
		// in-game
		private Dictionary<Combatant, List<DamageDealer>> active = new Dictionary<Combatant, List<DamageDealer>>();

		/// <summary>
		/// Creates the activation.
		/// </summary>
		public DamageDealerActivation()
		{
		}

		/// <summary>
		/// Records a damage dealer of a user that was activated or deactivated.
		/// </summary>
		/// <param name="dealer">The damage dealer.</param>
		/// <param name="user">The user.</param>
		public void Add(DamageDealer dealer, Combatant user)
		{
			List<DamageDealer> list;
			if(!this.active.TryGetValue(user, out list))
			{
				list = new List<DamageDealer>();
				this.active.Add(user, list);
			}
			if(dealer.DamageActive)
			{
				if(!list.Contains(dealer))
				{
					list.Add(dealer);
				}
			}
			else
			{
				list.Remove(dealer);
			}
		}
	}
}
