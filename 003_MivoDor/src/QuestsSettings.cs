using System.Collections.Generic;
using UnityEngine;

namespace MivoDor
{
	/// <summary>
	/// Game quests settings.
	/// </summary>
	public class QuestsSettings : BaseLanguageSettings<QuestSetting>
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="MivoDor.QuestsSettings"/> class.
		/// </summary>
		/// <param name="project">Project.</param>
		public QuestsSettings(ORKProjectAsset project)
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
				return "quests";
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
				return ORKDataType.Quest;
			}
		}

		#region Editor Functions

		/// <summary>
		/// Gets the quest names with addedtional type information.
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
					// Example with addIndex: a quest at index 4 shows as its type name, then "/4:
					// ", then the quest name.
					list[i] = ORK.QuestTypes.GetName (this.data[i].questTypeID) + "/" + i + ": " + this.GetName (i);
				}
				else
				{
					list[i] = this.GetName (i);
				}
			}
			
			return list;
		}
		
		#endregion

		/// <summary>
		/// Gets the quest text.
		/// </summary>
		/// <returns>The quest text.</returns>
		/// <param name="index">Quest ID.</param>
		public string GetText(int index)
		{
			// Out-of-range indexes return a placeholder text instead of throwing; valid ones use
			// the current game language.
			if(index >= 0 && index < this.data.Length)
			{
				return this.data[index].text[ORK.Game.Language];
			}
			else
			{
				return "Quest " + index + " not found";
			}
		}

		/// <summary>
		/// Gets the quests of the specified quest type ID.
		/// </summary>
		/// <returns>List of quest IDs.</returns>
		/// <param name="questTypeID">Quest type ID.</param>
		public List<int> GetQuests(int questTypeID)
		{
			List<int> questIDs = new List<int> ();
			
			// Quest IDs are array indexes, so the loop index is the quest ID returned.
			for(int i=0; i<this.data.Length; i++)
			{
				//add quests
				if(this.data[i].questTypeID == questTypeID)
				{
					questIDs.Add (i);
				}
			}
			
			return questIDs;
		}
	}
}
