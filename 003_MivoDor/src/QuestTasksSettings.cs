using System.Collections.Generic;
using UnityEngine;

namespace MivoDor
{
	/// <summary>
	/// Game quest task list.
	/// </summary>
	public class QuestTasksSettings : BaseLanguageSettings<QuestTaskSetting>
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="MivoDor.QuestTasksSettings"/> class.
		/// </summary>
		/// <param name="project">Project.</param>
		public QuestTasksSettings(ORKProjectAsset project)
		{
			// The data must be loaded before SetRealIDs runs on it.
			LoadProject(project);
			
			this.SetRealIDs (this.data);
		}
	
		/// <summary>
		/// Gets the filename.
		/// </summary>
		/// <value>The filename.</value>
		public override string FILENAME 
		{
			get {
				return "questTasks";
			}
		}
	
		/// <summary>
		/// Gets the type of the data.
		/// </summary>
		/// <value>The type of the data.</value>
		public override ORKDataType DataType
		{
			get
			{
				return ORKDataType.QuestTask;
			}
		}
	
		#region Editor Functions
	
		/// <summary>
		/// Gets the quest task names with additional quest type infromation.
		/// </summary>
		/// <returns>The type quest names.</returns>
		/// <param name="addIndex">If set to <c>true</c> add index.</param>
		public string[] GetTypedNames(bool addIndex)
		{
			string[] list = new string[this.data.Length];

			for(int i=0; i<list.Length; i++)
			{
				if(addIndex)
				{
					// With addIndex, a task name is prefixed by its quest's type name, its quest
					// name and its own index; each task's questID must be a valid quest.
					list[i] = ORK.QuestTypes.GetName(ORK.Quests.Get(this.data[i].questID).questTypeID) + "/" + ORK.Quests.GetName (this.data[i].questID) + "/" + i + ": " + this.GetName (i);
				}
				else
				{
					list[i] = this.GetName (i);
				}
			}
			
			return list;
		}

		/// <summary>
		/// Gets the quest task IDs for the specified quest ID.
		/// </summary>
		/// <returns>Quest task IDs.</returns>
		/// <param name="questID">Quest ID.</param>
		public List<int> GetQuestTasks(int questID)
		{
			List<int> questIDs = new List<int> ();
			
			// Task IDs are array indexes; returns every task whose questID matches, empty if none
			// do.
			for(int i=0; i<this.data.Length; i++)
			{
				//add quest tasks
				if(this.data[i].questID == questID)
				{
					questIDs.Add (i);
				}
			}
			
			return questIDs;
		}

		#endregion
	}
}
