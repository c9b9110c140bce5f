namespace MivoDor
{
	/// <summary>
	/// Base of the settings classes: loading from the project, and the entry list functions that
	/// list settings override (settings without a list have no entries).
	/// </summary>
	public abstract class BaseSettings : CoreSettings
	{
		/// <summary>
		/// The data type of the entries.
		/// </summary>
		public virtual ORKDataType DataType
		{
			get { return ORKDataType.None; }
		}

		/// <summary>
		/// Reads the settings from the project's data file of FILENAME (if the project has one).
		/// </summary>
		public void LoadProject(ORKProjectAsset project)
		{
			if(project != null)
			{
				ORKDataFile file = project.GetData(this.FILENAME);
				if(file != null)
				{
					this.SetData(file.ToDataObject());
				}
			}
		}

		/// <summary>
		/// The number of entries.
		/// </summary>
		public virtual int Count
		{
			get { return this.GetNames(false).Length; }
		}

		/// <summary>
		/// Returns the names of all entries.
		/// </summary>
		public override string[] GetNames(bool addIndex)
		{
			return new string[0];
		}

		/// <summary>
		/// Returns the name of the entry at the index.
		/// </summary>
		public virtual string GetName(int index)
		{
			string[] names = this.GetNames(false);
			return index >= 0 && index < names.Length ? names[index] : "";
		}

		/// <summary>
		/// Adds an entry and returns its index (-1 if the settings have no entries).
		/// </summary>
		public virtual int Add()
		{
			return -1;
		}

		/// <summary>
		/// Adds a copy of the entry and returns its index (-1 if the settings have no entries).
		/// </summary>
		public virtual int Copy(int index)
		{
			return -1;
		}

		/// <summary>
		/// Removes the entry at the index (settings without entries have nothing to remove).
		/// </summary>
		public virtual void Remove(int index)
		{
		}

		/// <summary>
		/// Moves the entry at the index down or up (settings without entries have nothing to move).
		/// </summary>
		public virtual void Move(int index, bool down)
		{
		}

		/// <summary>
		/// Sets the real IDs of the entries (settings without entries have none).
		/// </summary>
		public virtual void SetRealIDs()
		{
		}

		/// <summary>
		/// Sets each entry's real ID to its index.
		/// </summary>
		public void SetRealIDs(BaseIndexData[] data)
		{
			for(int i = 0; i < data.Length; i++)
			{
				if(data[i] != null)
				{
					data[i].RealID = i;
				}
			}
		}

		/// <summary>
		/// Adds an entry to the list and returns its index.
		/// </summary>
		/// <param name="data">The list.</param>
		/// <param name="entry">The entry.</param>
		protected int AddEntry<T>(ref T[] data, T entry) where T : BaseIndexData
		{
			ArrayHelper.Add(ref data, entry);
			this.SetRealIDs();
			DataHelper.Added(this.DataType);
			return data.Length - 1;
		}

		/// <summary>
		/// Adds a copy of the entry at the index to the list (a new entry if the index is out of
		/// range) and returns the copy's index.
		/// </summary>
		/// <param name="data">The list.</param>
		/// <param name="index">The index of the copied entry.</param>
		protected int CopyEntry<T>(ref T[] data, int index) where T : BaseIndexData, new()
		{
			T entry = new T();
			if(index >= 0 && index < data.Length)
			{
				entry.SetData(data[index].GetData());
			}
			return this.AddEntry(ref data, entry);
		}

		/// <summary>
		/// Removes the entry at the index from the list.
		/// </summary>
		/// <param name="data">The list.</param>
		/// <param name="index">The index.</param>
		protected void RemoveEntry<T>(ref T[] data, int index) where T : BaseIndexData
		{
			ArrayHelper.RemoveAt(ref data, index);
			this.SetRealIDs();
			DataHelper.Removed(this.DataType, index);
		}

		/// <summary>
		/// Moves the entry at the index down or up by one in the list.
		/// </summary>
		/// <param name="data">The list.</param>
		/// <param name="index">The index.</param>
		/// <param name="down">Move down (or up).</param>
		protected void MoveEntry<T>(ref T[] data, int index, bool down) where T : BaseIndexData
		{
			if(down)
			{
				ArrayHelper.MoveDown(ref data, index);
			}
			else
			{
				ArrayHelper.MoveUp(ref data, index);
			}
			this.SetRealIDs();
			DataHelper.Moved(this.DataType, down, index);
		}
	}
}
