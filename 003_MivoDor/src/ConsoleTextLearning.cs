using System.Collections.Generic;

namespace MivoDor
{
	/// <summary>
	/// The console text of learning or forgetting, e.g. a log, a quest or an ability.
	/// </summary>
	public class ConsoleTextLearning : BaseData
	{
		[ORKEditorHelp("Enabled", "Display this console text.", "")]
		public bool enabled = true;

		[ORKEditorHelp("Console Type", "Select the console type this text will be displayed in.", "")]
		[ORKEditorInfo(ORKDataType.ConsoleType)]
		[ORKEditorLayout("enabled", true)]
		public int typeID = 0;

		[ORKEditorHelp("Text", "The text used to display learning or forgetting.", "")]
		[ORKEditorInfo(isTextArea = true, separator = true, label = new string[] {"%un = user name, %usn = user short name, %ud = user description, %ui = user icon", "%n = name, %sn = short name, %d = description, %i = icon"})]
		[ORKEditorArray(ORKDataType.TextAreaField, foldout = true, languageFoldout = true)]
		[ORKEditorLayout(endCheckGroup = true)]
		public string[] text = ArrayHelper.CreateArray<string>(ORK.Languages.Count, "");

		/// <summary>
		/// Initializes a new instance of the <see cref="MivoDor.ConsoleTextLearning"/> class.
		/// </summary>
		public ConsoleTextLearning()
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="MivoDor.ConsoleTextLearning"/> class.
		/// </summary>
		/// <param name="text">The text in every language.</param>
		public ConsoleTextLearning(string text)
		{
			this.text = ArrayHelper.CreateArray<string>(ORK.Languages.Count, text);
		}

		/// <summary>
		/// Prints the text for a combatant and a content, without range check.
		/// </summary>
		/// <param name="user">The combatant.</param>
		/// <param name="content">The content.</param>
		public void PrintNoRange(Combatant user, IContent content)
		{
			if(ConsoleTextHelper.IsActive(this.enabled))
			{
				ConsoleTextHelper.AddLine(ConsoleTextHelper.Replace(this.text[ORK.Game.Language], user, content),
					this.typeID, new List<Combatant>() { user });
			}
		}

		/// <summary>
		/// Prints the text if the combatant is in the learning range.
		/// </summary>
		/// <param name="user">The combatant.</param>
		/// <param name="content">The content.</param>
		public void PrintLearnRange(Combatant user, IContent content)
		{
			if(ORK.ConsoleSettings.learningRange.InRange(user))
			{
				this.PrintNoRange(user, content);
			}
		}

		/// <summary>
		/// Prints the text if the combatant is in the forgetting range.
		/// </summary>
		/// <param name="user">The combatant.</param>
		/// <param name="content">The content.</param>
		public void PrintForgetRange(Combatant user, IContent content)
		{
			if(ORK.ConsoleSettings.forgettingRange.InRange(user))
			{
				this.PrintNoRange(user, content);
			}
		}
	}
}
