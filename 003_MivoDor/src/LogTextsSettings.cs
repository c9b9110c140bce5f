using System.Collections.Generic;

namespace MivoDor
{
	/// <summary>
	/// Log text settings.
	/// </summary>
	public class LogTextsSettings : BaseLanguageSettings<LogText>
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="MivoDor.LogTextsSettings"/> class.
		/// </summary>
		/// <param name="project">Project.</param>
		public LogTextsSettings(ORKProjectAsset project) : base()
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
				return "logTexts";
			}
		}

		/// <summary>
		/// Gets the type of the data.
		/// </summary>
		public override ORKDataType DataType
		{
			get
			{
				return ORKDataType.LogTexts;
			}
		}

		/// <summary>
		/// Gets the log texts of a log.
		/// </summary>
		/// <returns>The log text IDs.</returns>
		/// <param name="logID">The log.</param>
		public List<int> GetLogTexts(int logID)
		{
			List<int> list = new List<int>();
			for(int i = 0; i < this.data.Length; i++)
			{
				if(this.data[i].logID == logID)
				{
					list.Add(i);
				}
			}
			return list;
		}

		/// <summary>
		/// Gets the names with their log names in front.
		/// </summary>
		/// <returns>The typed names.</returns>
		/// <param name="addIndex">If set to <c>true</c> the index is added.</param>
		public string[] GetTypedNames(bool addIndex)
		{
			return this.GetTypedNames(addIndex, entry => ORK.Logs.GetName(entry.logID));
		}
	}
}
