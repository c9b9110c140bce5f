using System.Collections.Generic;

namespace MivoDor
{
	/// <summary>
	/// The console text of status effect changes: applied, missed or removed.
	/// </summary>
	public class ConsoleTextStatusEffect : BaseData
	{
		[ORKEditorHelp("Enabled", "Display this console text.", "")]
		public bool enabled = true;

		[ORKEditorHelp("Console Type", "Select the console type this text will be displayed in.", "")]
		[ORKEditorInfo(ORKDataType.ConsoleType)]
		[ORKEditorLayout("enabled", true)]
		public int typeID = 0;

		[ORKEditorHelp("Text", "The text used to display a status effect change.", "")]
		[ORKEditorInfo(isTextArea = true, separator = true, label = new string[] {"%un = user name, %usn = user short name, %ud = user description, %ui = user icon", "%n = name, %sn = short name, %d = description, %i = icon"})]
		[ORKEditorArray(ORKDataType.TextAreaField, foldout = true, languageFoldout = true)]
		[ORKEditorLayout(endCheckGroup = true)]
		public string[] text = ArrayHelper.CreateArray<string>(ORK.Languages.Count, "");

		/// <summary>
		/// Initializes a new instance of the <see cref="MivoDor.ConsoleTextStatusEffect"/> class.
		/// </summary>
		public ConsoleTextStatusEffect()
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="MivoDor.ConsoleTextStatusEffect"/> class.
		/// </summary>
		/// <param name="text">The text in every language.</param>
		public ConsoleTextStatusEffect(string text)
		{
			this.text = ArrayHelper.CreateArray<string>(ORK.Languages.Count, text);
		}

		/// <summary>
		/// Prints the text for a combatant's status effect, if the combatant is in the status range.
		/// </summary>
		/// <param name="user">The combatant.</param>
		/// <param name="effect">The status effect.</param>
		public void Print(Combatant user, StatusEffect effect)
		{
			if(ConsoleTextHelper.IsActive(this.enabled) && ORK.ConsoleSettings.statusRange.InRange(user))
			{
				ConsoleTextHelper.AddLine(ConsoleTextHelper.Replace(this.text[ORK.Game.Language], user, effect),
					this.typeID, new List<Combatant>() { user });
			}
		}
	}
}
