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
		[ORKEditorInfo(ORKDataType.ConsoleTypes)]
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
		/// Adds a text to the console and, with combatant consoles, to the consoles of combatants.
		/// </summary>
		/// <param name="text">The text.</param>
		/// <param name="combatants">The combatants.</param>
		private void AddLine(string text, List<Combatant> combatants)
		{
			if(ORK.Game.Console.Enabled)
			{
				ORK.Game.Console.AddLine(text, this.typeID);
			}
			if(ORK.ConsoleSettings.useCombatantConsoles)
			{
				for(int i = 0; i < combatants.Count; i++)
				{
					if(combatants[i] != null)
					{
						combatants[i].Console.AddLine(text, this.typeID);
					}
				}
			}
		}

		/// <summary>
		/// Replaces the user and content text codes of a text.
		/// </summary>
		/// <returns>The text.</returns>
		/// <param name="text">The text.</param>
		/// <param name="user">The user, or null.</param>
		/// <param name="content">The content, or null.</param>
		private string Replace(string text, IContentSimple user, IContentSimple content)
		{
			return text.Replace("%un", user != null ? user.GetName() : "")
				.Replace("%usn", user != null ? user.GetShortName() : "")
				.Replace("%ud", user != null ? user.GetDescription() : "")
				.Replace("%ui", user != null ? user.GetIconTextCode() : "")
				.Replace("%n", content != null ? content.GetName() : "")
				.Replace("%sn", content != null ? content.GetShortName() : "")
				.Replace("%d", content != null ? content.GetDescription() : "")
				.Replace("%i", content != null ? content.GetIconTextCode() : "");
		}

		/// <summary>
		/// Whether the text is printed to any console.
		/// </summary>
		private bool Active
		{
			get
			{
				return this.enabled && (ORK.Game.Console.Enabled || ORK.ConsoleSettings.useCombatantConsoles);
			}
		}

		/// <summary>
		/// Prints the text for a combatant's status effect, if the combatant is in the status range.
		/// </summary>
		/// <param name="user">The combatant.</param>
		/// <param name="effect">The status effect.</param>
		public void Print(Combatant user, StatusEffect effect)
		{
			if(this.Active && ORK.ConsoleSettings.statusRange.InRange(user))
			{
				this.AddLine(this.Replace(this.text[ORK.Game.Language], user, effect),
					new List<Combatant>() { user });
			}
		}
	}
}
