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
		[ORKEditorInfo(ORKDataType.ConsoleType)]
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
		/// Prints the text for the owner of an inventory.
		/// </summary>
		/// <param name="user">The owner.</param>
		/// <param name="content">The content.</param>
		/// <param name="quantity">The formatted quantity.</param>
		public void Print(Combatant user, IContent content, string quantity)
		{
			if(ConsoleTextHelper.IsActive(this.enabled))
			{
				ConsoleTextHelper.AddLine(ConsoleTextHelper.Replace(this.text[ORK.Game.Language], user, content).Replace("%", quantity),
					this.typeID, new List<Combatant>() { user });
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
			if(ConsoleTextHelper.IsActive(this.enabled))
			{
				ConsoleTextHelper.AddLine(ConsoleTextHelper.Replace(this.text[ORK.Game.Language]
						.Replace("%un", ORK.TextDisplaySettings.combatantNameList.GetNames(group)), null, content)
					.Replace("%", quantity), this.typeID, group);
			}
		}
	}
}
