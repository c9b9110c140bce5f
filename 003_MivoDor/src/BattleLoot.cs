using System.Collections.Generic;

namespace MivoDor
{
	/// <summary>
	/// The gains collected in battle: loot, experience and normal status values, handed out when
	/// the gains are collected.
	/// </summary>
	public class BattleLoot
	{
		/// <summary>
		/// The collected loot (items, equipment, money, ...).
		/// </summary>
		public List<IShortcut> Loot = new List<IShortcut>();

		/// <summary>
		/// The collected experience of each experience status value.
		/// </summary>
		public Dictionary<int, List<ExperienceLoot>> Experience = new Dictionary<int, List<ExperienceLoot>>();

		/// <summary>
		/// The collected changes of each normal status value.
		/// </summary>
		public Dictionary<int, int> NormalStatusValue = new Dictionary<int, int>();

		private List<Combatant> collectedFrom = new List<Combatant>();

		/// <summary>
		/// Creates the battle gains.
		/// </summary>
		public BattleLoot()
		{
		}

		/// <summary>
		/// Gets if any gains are collected.
		/// </summary>
		public bool Has
		{
			get { return this.Loot.Count > 0 || this.Experience.Count > 0 || this.NormalStatusValue.Count > 0; }
		}

		/// <summary>
		/// Adds loot.
		/// </summary>
		/// <param name="shortcut">The loot.</param>
		public void AddLoot(IShortcut shortcut)
		{
			if(shortcut != null)
			{
				this.Loot.Add(shortcut);
			}
		}

		/// <summary>
		/// Adds experience of an experience status value.
		/// </summary>
		/// <param name="statusID">The status value.</param>
		/// <param name="experience">The experience.</param>
		public void AddExperience(int statusID, ExperienceLoot experience)
		{
			List<ExperienceLoot> list;
			if(!this.Experience.TryGetValue(statusID, out list))
			{
				list = new List<ExperienceLoot>();
				this.Experience.Add(statusID, list);
			}
			list.Add(experience);
		}

		/// <summary>
		/// Adds a change of a normal status value.
		/// </summary>
		/// <param name="statusID">The status value.</param>
		/// <param name="value">The change.</param>
		public void AddNormalStatusValue(int statusID, int value)
		{
			int current = 0;
			this.NormalStatusValue.TryGetValue(statusID, out current);
			this.NormalStatusValue[statusID] = current + value;
		}

		/// <summary>
		/// Collects the gains of a defeated combatant once: the loot of its group and its loot
		/// tables, and the experience it gives.
		/// </summary>
		/// <param name="combatant">The combatant.</param>
		public void GetGainsFrom(Combatant combatant)
		{
			if(combatant == null || this.collectedFrom.Contains(combatant))
			{
				return;
			}
			this.collectedFrom.Add(combatant);
			if(combatant.Group != null && combatant.Group.Loot.Count > 0)
			{
				this.Loot.AddRange(combatant.Group.Loot);
				combatant.Group.Loot.Clear();
			}
			combatant.GetLoot(ORK.Game.ActiveGroup.Leader, ref this.Loot, true);
			for(int i = 0; i < combatant.Setting.experienceReward.Length; i++)
			{
				CombatantExperienceReward reward = combatant.Setting.experienceReward[i];
				if(!reward.useChance || ORK.GameSettings.CheckRandom(reward.chance.GetValue(combatant)))
				{
					this.AddExperience(reward.statusID, new ExperienceLoot((int)reward.rewardValue.GetValue(combatant),
						combatant.Status.Level, combatant.Class.Level, reward.forKiller ? combatant.Battle.KilledBy : null));
				}
			}
			for(int i = 0; i < ORK.StatusValues.Count; i++)
			{
				if(StatusValueType.Experience == ORK.StatusValues.Get(i).type)
				{
					int value = combatant.Status[i].GetValue();
					if(value > 0)
					{
						this.AddExperience(i, new ExperienceLoot(value,
							combatant.Status.Level, combatant.Class.Level, null));
					}
				}
			}
		}

		/// <summary>
		/// Clears all gains.
		/// </summary>
		public void Clear()
		{
			this.Clear(true, true, true);
		}

		/// <summary>
		/// Clears gains.
		/// </summary>
		/// <param name="loot">Clear the loot.</param>
		/// <param name="experience">Clear the experience.</param>
		/// <param name="normalStatusValues">Clear the normal status values.</param>
		public void Clear(bool loot, bool experience, bool normalStatusValues)
		{
			if(loot)
			{
				this.Loot.Clear();
			}
			if(experience)
			{
				this.Experience.Clear();
			}
			if(normalStatusValues)
			{
				this.NormalStatusValue.Clear();
			}
			if(loot && experience && normalStatusValues)
			{
				this.collectedFrom.Clear();
			}
		}
	}
}
