namespace MivoDor
{
	/// <summary>
	/// Data whose concrete class is selected in the editor: the data stores the class name (below
	/// the MivoDor namespace) so it is created again as that class.
	/// </summary>
	public abstract class BaseTypeData : BaseData
	{
		/// <summary>
		/// The namespace below MivoDor the classes live in, e.g. "UI.".
		/// </summary>
		protected virtual string GetTypeNamespace()
		{
			return "";
		}

		/// <summary>
		/// True if the type name (full class name) is the class of this data.
		/// </summary>
		public virtual bool IsType(string type)
		{
			return this.GetType().ToString() == type;
		}

		/// <summary>
		/// Returns the data of the fields and the class name.
		/// </summary>
		public override DataObject GetData()
		{
			DataObject data = base.GetData();
			data.Set(DataSerializer.TYPE, this.GetTypeNamespace() + this.GetType().Name);
			return data;
		}
	}
}
