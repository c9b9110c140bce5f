using System.Collections.Generic;

namespace MivoDor
{
	/// <summary>
	/// The console text of a group learning or forgetting, e.g. an ability learned by all members.
	/// </summary>
	public class ConsoleTextGroupLearning : BaseData
	{
		[ORKEditorHelp("Enabled", "Display this console text.", "")]
		public bool enabled = true;

		[ORKEditorHelp("Console Type", "Select the console type this text will be displayed in.", "")]
		[ORKEditorInfo(ORKDataType.ConsoleType)]
		[ORKEditorLayout("enabled", true)]
		public int typeID = 0;

		[ORKEditorHelp("Text", "The text used to display a group learning or forgetting.", "")]
		[ORKEditorInfo(isTextArea = true, separator = true, label = new string[] {"%un = names of the group members", "%n = name, %sn = short name, %d = description, %i = icon"})]
		[ORKEditorArray(ORKDataType.TextAreaField, foldout = true, languageFoldout = true)]
		[ORKEditorLayout(endCheckGroup = true)]
		public string[] text = ArrayHelper.CreateArray<string>(ORK.Languages.Count, "");

		/// <summary>
		/// Initializes a new instance of the <see cref="MivoDor.ConsoleTextGroupLearning"/> class.
		/// </summary>
		public ConsoleTextGroupLearning()
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="MivoDor.ConsoleTextGroupLearning"/> class.
		/// </summary>
		/// <param name="text">The text in every language.</param>
		public ConsoleTextGroupLearning(string text)
		{
			this.text = ArrayHelper.CreateArray<string>(ORK.Languages.Count, text);
		}

		/// <summary>
		/// Prints the text if a member of the group is in the learning range.
		/// </summary>
		/// <param name="group">The group members.</param>
		/// <param name="content">The content.</param>
		public void PrintLearnRange(List<Combatant> group, IContent content)
		{
			this.Print(group, content, ORK.ConsoleSettings.learningRange);
		}

		/// <summary>
		/// Prints the text if a member of the group is in the forgetting range.
		/// </summary>
		/// <param name="group">The group members.</param>
		/// <param name="content">The content.</param>
		public void PrintForgetRange(List<Combatant> group, IContent content)
		{
			this.Print(group, content, ORK.ConsoleSettings.forgettingRange);
		}

		private void Print(List<Combatant> group, IContent content, ConsoleRange range)
		{
			if(ConsoleTextHelper.IsActive(this.enabled))
			{
				for(int i = 0; i < group.Count; i++)
				{
					if(range.InRange(group[i]))
					{
						ConsoleTextHelper.AddLine(ConsoleTextHelper.Replace(this.text[ORK.Game.Language], null, content)
							.Replace("%un", ORK.TextDisplaySettings.combatantNameList.GetNames(group)), this.typeID, group);
						return;
					}
				}
			}
		}
	}
}
