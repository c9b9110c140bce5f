namespace MivoDor
{
	/// <summary>
	/// The base of all settings classes: settings are stored in the project under their file name
	/// and list their entries by name.
	/// </summary>
	public abstract class CoreSettings : BaseData
	{
		/// <summary>
		/// The file name the settings are stored under in the project.
		/// </summary>
		public abstract string FILENAME
		{
			get;
		}

		/// <summary>
		/// Returns the names of all entries.
		/// </summary>
		/// <returns>The names.</returns>
		/// <param name="addIndex">Adds the index in front of each name.</param>
		public abstract string[] GetNames(bool addIndex);
	}
}
