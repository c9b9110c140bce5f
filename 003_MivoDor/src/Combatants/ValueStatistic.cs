
namespace MivoDor.Combatants
{
	/// <summary>
	/// The value statistic class.
	/// </summary>
	public class ValueStatistic : ISaveData
	{
		/// <summary>
		/// The decrease received value.
		/// </summary>
		private int decreaseReceived = 0;
		/// <summary>
		/// The decrease given value.
		/// </summary>
		private int decreaseGiven = 0;
		/// <summary>
		/// The increase received value.
		/// </summary>
		private int increaseReceived = 0;
		/// <summary>
		/// The increase given value.
		/// </summary>
		private int increaseGiven = 0;
		
		
		public ValueStatistic()
		{
		}
		
		
		/// <summary>
		/// Clears all values.
		/// </summary>
		public void Clear()
		{
			this.decreaseReceived = 0;
			this.decreaseGiven = 0;
			this.increaseReceived = 0;
			this.increaseGiven = 0;
		}
		
		
		public enum Source : int
		{
			DecreaseReceived = 0,
			DecreaseGiven = 1,
			IncreaseReceived = 2,
			IncreaseGiven = 3,
		}
		
		
		/// <summary>
		/// Any Source value outside the four defined ones returns 0.
		/// </summary>
		public int GetValue(Source source)
		{
			if (source == Source.DecreaseReceived)
			{
				return this.DecreaseReceived;
			}
			else if (Source.DecreaseGiven == source)
			{
				return this.DecreaseGiven;
			}
			else if (Source.IncreaseReceived == source)
			{
				return this.IncreaseReceived;
			}
			else if (Source.IncreaseGiven == source)
			{
				return this.IncreaseGiven;
			}
			return 0;
		}
		
		
		/// <summary>
		/// Any Source value outside the four defined ones is ignored. Values set through this
		/// method are clamped at zero by the property setters.
		/// </summary>
		public void SetValue(Source source, int value)
		{
			if (source == Source.DecreaseReceived)
			{
				this.DecreaseReceived = value;
			}
			else if (Source.DecreaseGiven == source)
			{
				this.DecreaseGiven = value;
			}
			else if (Source.IncreaseReceived == source)
			{
				this.IncreaseReceived = value;
			}
			else if (Source.IncreaseGiven == source)
			{
				this.IncreaseGiven = value;
			}
		}
		
		
		/// <summary>
		/// Gets or sets the decrease received value.
		/// </summary>
		/// <value>The value.</value>
		public int DecreaseReceived
		{
			get
			{
				return this.decreaseReceived;
			}
			// Negative values are clamped to 0, so a counter never goes below zero.
			set
			{
				this.decreaseReceived = value;
				if (this.decreaseReceived < 0)
				{
					this.decreaseReceived = 0;
				}
			}
		}
		
		
		/// <summary>
		/// Gets or sets the decrease given value.
		/// </summary>
		/// <value>The value.</value>
		public int DecreaseGiven
		{
			get
			{
				return this.decreaseGiven;
			}
			// Negative values are clamped to 0.
			set
			{
				this.decreaseGiven = value;
				if (this.decreaseGiven < 0)
				{
					this.decreaseGiven = 0;
				}
			}
		}
		
		
		/// <summary>
		/// Gets or sets the increase received value.
		/// </summary>
		/// <value>The value.</value>
		public int IncreaseReceived
		{
			get
			{
				return this.increaseReceived;
			}
			// Negative values are clamped to 0.
			set
			{
				this.increaseReceived = value;
				if (this.increaseReceived < 0)
				{
					this.increaseReceived = 0;
				}
			}
		}
		
		
		/// <summary>
		/// Gets or sets the increase given value.
		/// </summary>
		/// <value>The value.</value>
		public int IncreaseGiven
		{
			get
			{
				return this.increaseGiven;
			}
			// Negative values are clamped to 0.
			set
			{
				this.increaseGiven = value;
				if (this.increaseGiven < 0)
				{
					this.increaseGiven = 0;
				}
			}
		}
		
		#region SaveGame
		
		
		/// <summary>
		/// Saves the value statistic data.
		/// </summary>
		/// <returns>The data object.</returns>
		public DataObject SaveGame()
		{
			DataObject data = new DataObject();
			
			data.Set("decreaseReceived", this.decreaseReceived);
			data.Set("decreaseGiven", this.decreaseGiven);
			data.Set("increaseReceived", this.increaseReceived);
			data.Set("increaseGiven", this.increaseGiven);
			
			return data;
		}
		
		
		/// <summary>
		/// Loads the value statistic data.
		/// </summary>
		/// <param name="data">Data object.</param>
		public void LoadGame(DataObject data)
		{
			if (data != null)
			{
				data.Get("decreaseReceived", ref this.decreaseReceived); 
				data.Get("decreaseGiven", ref this.decreaseGiven); 
				data.Get("increaseReceived", ref this.increaseReceived); 
				data.Get("increaseGiven", ref this.increaseGiven); 
			}
		}
		
		#endregion
	}
}
