using System.Collections.Generic;
using MivoDor.Formulas;

namespace MivoDor.Combatants
{
	/// <summary>
	/// Battle statistic class.
	/// </summary>
	/// <remarks>
	/// Displays the combatant's tracked statistic regarding battle and status change values.<br/>
	/// Example:<br/>
	/// How much total damage was dealt or received, how much damage was dealt or received from a certain combatant.
	/// </remarks>
	public class BattleStatistic : ISaveData
	{
		/// <summary>
		/// The statistic values per key.
		/// </summary>
		/// <remarks>
		/// Essentially a dictionary containing a dictionary.
		/// </remarks>
		private Dictionary<string, Values> values = new Dictionary<string, Values>();
		
		
		public BattleStatistic()
		{ }
		
		
		/// <summary>
		/// Clears all statistic values.
		/// </summary>
		public void Clear()
		{
			this.values.Clear();
		}
		
		
		/// <summary>
		/// Clears the statistic values for the given statistic key.
		/// </summary>
		/// <param name="statisticKey">Statistic key.</param>
		public void Clear(string statisticKey)
		{
			Values valuesPerCombatant;
			if (this.values.TryGetValue(statisticKey, out valuesPerCombatant))
			{
				valuesPerCombatant.Clear();
			}
		}
		
		
		/// <summary>
		/// Gets the values object for the given statistic key.
		/// </summary>
		/// <value>The values object.</value>
		/// <param name="key">Key.</param>
		public Values this[string key]
		{
			get
			{
				Values perCombatant = null;
				if (!this.values.TryGetValue(key, out perCombatant))
				{
					perCombatant = new Values();
					this.values.Add(key, perCombatant);
				}
				return perCombatant;
			}
		}

		
		/// <summary>
		/// Saves the battle statistic data to a ORK data object.
		/// </summary>
		/// <returns>The data object.</returns>
		public DataObject SaveGame()
		{
			DataObject data = new DataObject();
			
			// When there are no keys, the "values" entry is left out and loading then produces an
			// empty statistic.
			if (this.values.Count > 0)
			{
				DataObject valuesData = new DataObject();
				
				foreach(var values in this.values)
				{
					valuesData.Set(values.Key, values.Value.SaveGame());
				}
				
				data.Set("values", valuesData);
			}
			
			return data;
		}
		
		
		/// <summary>
		/// Loads the battle statistic data from the given ORK data object.
		/// </summary>
		/// <param name="data">Data object.</param>
		public void LoadGame(DataObject data)
		{
			// Existing values are always discarded first, so loading null data leaves the
			// statistic empty.
			this.Clear();
			
			if (data != null)
			{
				DataObject valuesData = data.GetFile("values");
				
				if (valuesData != null)
				{
					Dictionary<string, DataObject> dictionary = valuesData.GetData<DataObject>(typeof(DataObject));
					if (dictionary != null)
					{
						foreach(var pair in dictionary)
						{
							Values values = new Values();
							values.LoadGame(pair.Value);
							this.values.Add(pair.Key, values);
						}
					}
				}
			}
		}
		
		
		/// <summary>
		/// The battle statistics value class.
		/// </summary>
		/// <remarks>
		/// Holds the total values and per combatant values.
		/// </remarks>
		public class Values : ISaveData
		{
			/// <summary>
			/// The battle statistic values per combatant.
			/// </summary>
			private Dictionary<Combatant, ValueStatistic> perCombatant;
			/// <summary>
			/// The total battle statistic values.
			/// </summary>
			private ValueStatistic total = new ValueStatistic();
			
			
			/// <summary>
			/// The per-combatant dictionary only exists when usePerCombatant was enabled at the
			/// time of construction; otherwise it stays null.
			/// </summary>
			public Values()
			{
				if(ORK.Battle.Settings.battleStatistics.usePerCombatant)
				{
					this.perCombatant = new Dictionary<Combatant, ValueStatistic>();
				}
			}
			
			
			/// <summary>
			/// Clears all values.
			/// </summary>
			public void Clear()
			{
				this.total.Clear();
				if (this.perCombatant != null)
				{
					this.perCombatant.Clear();
				}
			}
			
			
			/// <summary>
			/// Gets the total value.
			/// </summary>
			/// <value>The total.</value>
			public ValueStatistic Total
			{
				get
				{
					return this.total;
				}
			}
			
			
			/// <summary>
			/// Gets the per combatant value.
			/// </summary>
			/// <returns>The per combatant value.</returns>
			/// <param name="combatant">Combatant.</param>
			public ValueStatistic PerCombatant(Combatant combatant)
			{
				ValueStatistic stat = null;
				if (this.perCombatant != null
					&& !this.perCombatant.TryGetValue(combatant, out stat))
				{
					stat = new ValueStatistic();
					this.perCombatant.Add(combatant, stat);
				}
				return stat;
			}

			#region ISaveData
			
			
			/// <summary>
			/// Saves the battle statistic data.
			/// </summary>
			/// <returns>The data object.</returns>
			public DataObject SaveGame()
			{
				DataObject data = new DataObject();
				
				// Only the totals are saved; per-combatant values are not kept after a save and
				// load.
				data.Set("total", this.total.SaveGame());
				
				return data;
			}
			
			
			/// <summary>
			/// Loads the battle statistics data.
			/// </summary>
			/// <param name="data">Data object.</param>
			public void LoadGame(DataObject data)
			{
				if (data != null)
				{
					this.total.LoadGame(data.GetFile("total"));
				}
			}
			
			#endregion
		}
	}
}
