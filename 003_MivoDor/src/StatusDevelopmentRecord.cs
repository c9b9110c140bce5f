namespace MivoDor
{
	/// <summary>
	/// The class that holds status distribution development data.
	/// </summary>
	public class StatusDevelopmentRecord : ISaveData
	{
		public int[] statusValue;
		public int percentPoints = -1;

		
		public StatusDevelopmentRecord(int percentPoints, int[] statusValue)
		{
			this.percentPoints = percentPoints;
			this.statusValue = statusValue;
		}

		public StatusDevelopmentRecord(DataObject data)
		{
			this.LoadGame(data);
		}


		/// <summary>
		/// A status ID of -1 reads the percent points; IDs outside the array return false and leave
		/// the value as it was.
		/// </summary>
		public bool GetValue(int statusID, ref int value)
		{
			if (statusID == -1)
			{
				value = this.percentPoints;
				return true;
			}
			else if (statusID >= 0 && statusID < this.statusValue.Length)
			{
				value = this.statusValue[statusID];
				return true;
			}
			return false;
		}
		
		
		/// <summary>
		/// Saves the game.
		/// </summary>
		/// <returns>The save data.</returns>
		public DataObject SaveGame()
		{
			DataObject data = new DataObject();
			
			data.Set("percentPoints", this.percentPoints);
			data.Set("statusValue", this.statusValue);
			
			return data;
		}
		
		/// <summary>
		/// Loads the game.
		/// </summary>
		/// <param name="data">Data.</param>
		public void LoadGame(DataObject data)
		{
			// With null data the fields keep their defaults, and the status values stay unset.
			if (data != null)
			{
				data.Get("percentPoints", ref this.percentPoints);
				data.Get("statusValue", out this.statusValue);
			}
		}
	}
}
