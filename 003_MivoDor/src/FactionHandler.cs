namespace MivoDor
{
	using UnityEngine;
	
	
	/// <summary>
	/// Handles factions.
	/// </summary>
	public class FactionHandler : ISaveData
	{
		#region Singleton
		/*
		 * Singleton
		 */
		/// <summary>
		/// Singleton instance
		/// </summary>
		private static FactionHandler instance;
		/// <summary>
		/// Private Constructor for the singleton.
		/// </summary>
		private FactionHandler()
		{
			// Only the first instance registers itself. A second construction logs an error and
			// leaves the existing instance and its data as they are.
			if (instance != null)
			{
				Debug.LogError("You can't create two instances of FactionHandler!");
				return;
			}
			
			instance = this;
			// Init runs inside the constructor, so the first Instance access builds the sympathy
			// table from the faction settings loaded at that moment.
			this.Init();
		}
		/// <summary>
		/// Gets the singleton instance.
		/// </summary>
		/// <value>The instance.</value>
		public static FactionHandler Instance
		{
			get
			{
				if (instance == null)
				{
					// The constructor assigns instance itself, so the new object does not need to
					// be kept here.
					new FactionHandler();
				}
				
				return instance;
			}
		}
		#endregion
		
		
		#region Members
		/// <summary>
		/// Array with factions.
		/// </summary>
		private FactionSympathy[] faction;
		#endregion
		
		
		#region Functions
		/// <summary>
		/// Initializes the handler.
		/// </summary>
		public void Init()
		{
			// One FactionSympathy per faction, indexed by faction ID. Row i is seeded from the
			// configured start data i, so that data needs at least as many entries as there are
			// factions.
			this.faction = new FactionSympathy[ORK.Factions.Count];
			
			for (var i = 0; i < this.faction.Length; i++)
			{
				this.faction[i] = new FactionSympathy(
					ORK.FactionSympathy.data[i].sympathy);
			}
		}
		
		
		/// <summary>
		/// Checks, if the factions are enemies.
		/// </summary>
		/// <returns><c>true</c>, if the faction is an enemy, <c>false</c> otherwise.</returns>
		/// <param name="factionID">A faction ID.</param>
		/// <param name="factionID2">Another faction ID.</param>
		public bool IsEnemy (int factionID, int factionID2)
		{
			// A faction is never its own enemy. Any negative sympathy counts as hostile, and zero
			// does not. No range check is done here, so both IDs must be valid.
			return factionID != factionID2 && 
				this.faction[factionID].sympathy[factionID2] < 0.0f;
		}
		/// <summary>
		/// Gets the sympathy.
		/// </summary>
		/// <returns>The sympathy.</returns>
		/// <param name="factionID">A faction ID.</param>
		/// <param name="factionID2">Another faction ID.</param>
		public float GetSympathy (int factionID, int factionID2)
		{
			// The same faction or an out-of-range ID yields a neutral 0 instead of throwing.
			if (factionID != factionID2 &&
			    factionID >= 0 && factionID < this.faction.Length &&
			    factionID2 >= 0 && factionID2 < this.faction[factionID].sympathy.Length)
			{
				return this.faction[factionID].sympathy[factionID2];
			}
			
			return 0.0f;
		}
		
		
		/// <summary>
		/// When a member of a faction was killed.
		/// </summary>
		/// <param name="factionID">A faction ID.</param>
		/// <param name="factionID2">Another faction Id, which killed a member of faction A.</param>
		/// <param name="change">A additional value.</param>
		public void MemberKilled (int factionID, int factionID2, float change)
		{
			// The faction's configured kill change is added on top of the caller's extra value.
			// For example, a change of 2 with changeKill -10 adds -8.
			this.ChangeSympathy(
				factionID, factionID2,
				change + ORK.Factions.Get(factionID).changeKill,
				SimpleOperator.Add);
		}
		/// <summary>
		/// Items were taken from a member of another faction.
		/// </summary>
		/// <param name="factionID">A faction ID.</param>
		/// <param name="factionID2">Another faction Id, which took items from a member of faction A.</param>
		/// <param name="change">A additional value.</param>
		public void ItemTaken (int factionID, int factionID2, float change)
		{
			this.ChangeSympathy(
				factionID, factionID2,
				change + ORK.Factions.Get(factionID).changeItem,
				SimpleOperator.Add);
		}
		/// <summary>
		/// Money was taken from a member of another faction.
		/// </summary>
		/// <param name="factionID">A faction id.</param>
		/// <param name="factionID2">Another faction Id, which took money from a member of faction A.</param>
		public void MoneyTaken (int factionID, int factionID2)
		{
			// Money has no extra caller value; only the configured changeMoney is applied.
			this.ChangeSympathy(
				factionID, factionID2,
				ORK.Factions.Get(factionID).changeMoney,
				SimpleOperator.Add);
		}
		/// <summary>
		/// Changes the sympathy for factions.
		/// </summary>
		/// <param name="factionID">A faction ID.</param>
		/// <param name="factionID2">Another faction ID.</param>
		/// <param name="change">A additional value.</param>
		/// <param name="op">Operator.</param>
		public void ChangeSympathy (int factionID, int factionID2,
		                            float change, SimpleOperator op)
		{
			// The reverse index is only checked against the length of row factionID, so all rows
			// are assumed to be the same size.
			if (factionID != factionID2 &&
			    factionID >= 0 && factionID < this.faction.Length &&
			    factionID2 >= 0 && factionID2 < this.faction[factionID].sympathy.Length)
			{
				// Both directions are changed with the same value and operator. This keeps
				// sympathy symmetric as long as only this method writes it.
				ValueHelper.UseSimpleOperator(
					ref this.faction[factionID].sympathy[factionID2],
					change, op);
				ValueHelper.UseSimpleOperator(
					ref this.faction[factionID2].sympathy[factionID],
					change, op);
			}
		}
		
		
		/// <summary>
		/// Gets the current benefit number.
		/// </summary>
		/// <returns>The benefit.</returns>
		/// <param name="factionID">A faction id.</param>
		/// <param name="factionID2">Another faction ID.</param>
		public int GetCurrentBenefit (int factionID, int factionID2)
		{
			if (factionID != factionID2 && 
			    factionID >= 0 && factionID < this.faction.Length &&
			    factionID2 >= 0 && factionID2 < this.faction[factionID].sympathy.Length)
			{
				var factionSetting = ORK.Factions.Get(factionID);
				// Benefits are checked in index order, and the first enabled one whose range
				// contains the sympathy wins. Overlapping ranges therefore resolve to the lower
				// index.
				for (var i = 0; i < factionSetting.benefits.Length; i++)
				{
					if (factionSetting.benefits[i])
					{
						if (ORK.FactionBenefits.Get(i).InSympathyRange(
							this.faction[factionID].sympathy[factionID2]))
						{
							return i;
						}
					}
				}
			}
			
			// -1 means no benefit applies. This includes the same faction and invalid IDs.
			return -1;
		}
		
		/// <summary>
		/// Gets the prices modifiers.
		/// </summary>
		/// <param name="factionID">A faction ID.</param>
		/// <param name="factionID2">Another faction ID.</param>
		/// <param name="sell">Sell modifier.</param>
		/// <param name="buy">Buy modifier.</param>
		public void GetPriceModifiers (int factionID, int factionID2, 
		                               ref float sell, ref float buy)
		{
			// sell and buy are left unchanged when nothing matches, so callers must set defaults
			// before calling.
			if (factionID != factionID2 && 
			    factionID >= 0 && factionID < this.faction.Length &&
			    factionID2 >= 0 && factionID2 < this.faction[factionID].sympathy.Length)
			{
				//change prices based on sympathy
				var factionSetting = ORK.Factions.Get(factionID);
				for (var i = 0; i < factionSetting.benefits.Length; i++)
				{
					if (factionSetting.benefits[i])
					{
						var active = ORK.FactionBenefits.Get(i);
						if (active.InSympathyRange(
							this.faction[factionID].sympathy[factionID2]))
						{
							//apply
							sell = active.sellMod;
							buy = active.buyMod;
							// This uses the same first-match rule as GetCurrentBenefit, so the
							// modifiers always belong to the benefit that method reports.
							return;
						}
					}
				}
			}
		}
		#endregion

		#region GameData
		/// <summary>
		/// Saves all settings.
		/// </summary>
		/// <returns>The data.</returns>
		public DataObject SaveGame ()
		{
			var settingsData = new DataObject();
			
			//save factions.
			var factionData = new DataObject[this.faction.Length];
			for (var i = 0; i < factionData.Length; i++)
			{
				factionData[i] = this.faction[i].GetData();
			}
			// Factions are saved in index order, and LoadGame restores them by that position.
			settingsData.Set("faction", factionData);
			
			return settingsData;
		}
		/// <summary>
		/// Loads the settings.
		/// </summary>
		/// <param name="data">The data.</param>
		public void LoadGame(DataObject data)
		{
			if (data != null)
			{
				//load faction.
				var factionData = data.GetFileArray("faction");
				if (factionData != null)
				{
					// Saved entries beyond the current faction count are ignored. Factions missing
					// from the save keep their Init values.
					for (var i = 0; i < factionData.Length; i++)
					{
						if (i < this.faction.Length)
						{
							this.faction[i].SetData(factionData[i]);
						}
					}
				}
			}
		}
		#endregion
	}
}
