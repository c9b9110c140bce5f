namespace MivoDor
{
	/// <summary>
	/// Data that is an entry of a settings list: it knows its index in the list (its real ID).
	/// </summary>
	public abstract class BaseIndexData : BaseData
	{
		/// <summary>
		/// The index in the settings list.
		/// </summary>
		protected int realID = 0;

		/// <summary>
		/// Gets or sets the index in the settings list.
		/// </summary>
		public virtual int RealID
		{
			get { return this.realID; }
			set { this.realID = value; }
		}

		/// <summary>
		/// The ID (index in the settings list).
		/// </summary>
		public int ID
		{
			get { return this.realID; }
		}

		/// <summary>
		/// Returns the name of the entry: the value of its name field.
		/// </summary>
		public virtual string GetName()
		{
			object name;
			ReflectionTypeHandler.GetFieldValue(out name, this, "name");
			return name as string != null ? (string)name : "";
		}
	}
}
