using System.Collections.Generic;

namespace MivoDor
{
	/// <summary>
	/// Log settings.
	/// </summary>
	public class LogsSettings : BaseLanguageSettings<Log>
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="MivoDor.LogsSettings"/> class.
		/// </summary>
		/// <param name="project">Project.</param>
		public LogsSettings(ORKProjectAsset project) : base()
		{
			this.LoadProject(project);
			this.SetRealIDs(this.data);
		}

		/// <summary>
		/// Gets the filename.
		/// </summary>
		public override string FILENAME
		{
			get
			{
				return "logs";
			}
		}

		/// <summary>
		/// Gets the type of the data.
		/// </summary>
		public override ORKDataType DataType
		{
			get
			{
				return ORKDataType.Logs;
			}
		}

		/// <summary>
		/// Gets the logs of a log type.
		/// </summary>
		/// <returns>The log IDs.</returns>
		/// <param name="typeID">The log type.</param>
		public List<int> GetLogs(int typeID)
		{
			List<int> list = new List<int>();
			for(int i = 0; i < this.data.Length; i++)
			{
				if(this.data[i].logTypeID == typeID)
				{
					list.Add(i);
				}
			}
			return list;
		}

		/// <summary>
		/// Gets the names with their log type names in front.
		/// </summary>
		/// <returns>The typed names.</returns>
		/// <param name="addIndex">If set to <c>true</c> the index is added.</param>
		public string[] GetTypedNames(bool addIndex)
		{
			return this.GetTypedNames(addIndex, entry => ORK.LogTypes.GetName(entry.logTypeID));
		}
	}
}
