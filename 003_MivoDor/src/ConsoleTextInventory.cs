using System.Collections.Generic;

namespace MivoDor
{
	/// <summary>
	/// The console text of inventory changes: adding or removing items, equipment or money.
	/// </summary>
	public class ConsoleTextInventory : BaseData
	{
		[ORKEditorHelp("Enabled", "Display this console text.", "")]
		public bool enabled = true;

		[ORKEditorHelp("Console Type", "Select the console type this text will be displayed in.", "")]
		[ORKEditorInfo(ORKDataType.ConsoleTypes)]
		[ORKEditorLayout("enabled", true)]
		public int typeID = 0;

		[ORKEditorHelp("Text", "The text used to display an inventory change.", "")]
		[ORKEditorInfo(isTextArea = true, separator = true, label = new string[] {"%un = user name, %usn = user short name, %ud = user description, %ui = user icon", "%n = name, %sn = short name, %d = description, %i = icon, % = quantity"})]
		[ORKEditorArray(ORKDataType.TextAreaField, foldout = true, languageFoldout = true)]
		[ORKEditorLayout(endCheckGroup = true)]
		public string[] text = ArrayHelper.CreateArray<string>(ORK.Languages.Count, "");

		/// <summary>
		/// Initializes a new instance of the <see cref="MivoDor.ConsoleTextInventory"/> class.
		/// </summary>
		public ConsoleTextInventory()
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="MivoDor.ConsoleTextInventory"/> class.
		/// </summary>
		/// <param name="text">The text in every language.</param>
		public ConsoleTextInventory(string text)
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
		/// Prints the text for the owner of an inventory.
		/// </summary>
		/// <param name="user">The owner.</param>
		/// <param name="content">The content.</param>
		/// <param name="quantity">The formatted quantity.</param>
		public void Print(Combatant user, IContent content, string quantity)
		{
			if(this.Active)
			{
				this.AddLine(this.Replace(this.text[ORK.Game.Language], user, content).Replace("%", quantity),
					new List<Combatant>() { user });
			}
		}

		/// <summary>
		/// Prints the text for a group sharing an inventory.
		/// </summary>
		/// <param name="group">The group members.</param>
		/// <param name="content">The content.</param>
		/// <param name="quantity">The formatted quantity.</param>
		public void Print(List<Combatant> group, IContent content, string quantity)
		{
			if(this.Active)
			{
				this.AddLine(this.Replace(this.text[ORK.Game.Language], null, content)
					.Replace("%un", ORK.TextDisplaySettings.combatantNameList.GetNames(group))
					.Replace("%", quantity), group);
			}
		}
	}
}
