using System.Collections.Generic;

namespace MivoDor
{
	/// <summary>
	/// The console text of durability changes of equipment.
	/// </summary>
	public class ConsoleTextDurability : BaseData
	{
		[ORKEditorHelp("Enabled", "Display this console text.", "")]
		public bool enabled = true;

		[ORKEditorHelp("Console Type", "Select the console type this text will be displayed in.", "")]
		[ORKEditorInfo(ORKDataType.ConsoleType)]
		[ORKEditorLayout("enabled", true)]
		public int typeID = 0;

		[ORKEditorHelp("Text", "The text used to display a durability change.", "")]
		[ORKEditorInfo(isTextArea = true, separator = true, label = new string[] {"%un = user name, %usn = user short name, %ud = user description, %ui = user icon", "%n = name, %sn = short name, %d = description, %i = icon, % = durability change"})]
		[ORKEditorArray(ORKDataType.TextAreaField, foldout = true, languageFoldout = true)]
		[ORKEditorLayout(endCheckGroup = true)]
		public string[] text = ArrayHelper.CreateArray<string>(ORK.Languages.Count, "");

		/// <summary>
		/// Initializes a new instance of the <see cref="MivoDor.ConsoleTextDurability"/> class.
		/// </summary>
		public ConsoleTextDurability()
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="MivoDor.ConsoleTextDurability"/> class.
		/// </summary>
		/// <param name="text">The text in every language.</param>
		public ConsoleTextDurability(string text)
		{
			this.text = ArrayHelper.CreateArray<string>(ORK.Languages.Count, text);
		}

		/// <summary>
		/// Prints the text for a combatant's equipment.
		/// </summary>
		/// <param name="user">The combatant.</param>
		/// <param name="equipment">The equipment.</param>
		/// <param name="change">The durability change.</param>
		public void Print(Combatant user, EquipShortcut equipment, float change)
		{
			if(ConsoleTextHelper.IsActive(this.enabled))
			{
				ConsoleTextHelper.AddLine(ConsoleTextHelper.Replace(this.text[ORK.Game.Language], user, equipment).Replace("%",
					ORK.TextDisplaySettings.numberFormatting.FormatFloat(change)),
					this.typeID, new List<Combatant>() { user });
			}
		}
	}
}
