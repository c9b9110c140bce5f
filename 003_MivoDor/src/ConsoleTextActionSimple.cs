namespace MivoDor
{
	/// <summary>
	/// Simple console text action.
	/// </summary>
	public class ConsoleTextActionSimple : BaseData
	{
		/// <summary>
		/// Gets a value indicating whether this <see cref="MivoDor.ConsoleTextActionSimple"/> is enabled.
		/// </summary>
		[ORKEditorHelp("Enabled", "Display this console text.", "")]
		public bool enabled = true;
		
		/// <summary>
		/// Gets the type of the console.
		/// </summary>
		/// <value>The type of the console.</value>
		[ORKEditorHelp("Console Type", "Select the console type this text will be displayed in.", "")]
		[ORKEditorInfo(dataType = ORKDataType.ConsoleType)]
		[ORKEditorLayout("enabled", true)]
		public int typeID = 0;
		
		/// <summary>
		/// The text.
		/// </summary>
		[ORKEditorHelp("Text", "The text used to display the actions.", "")]
		[ORKEditorInfo(isTextArea = true, separator = true, label = new string[] {
			"%un = user name, %ud = user description, %ui = user icon"})]
		[ORKEditorArray(ORKDataType.String, foldout=true, languageFoldout=true)]
		[ORKEditorLayout(endCheckGroup=true)]
		public string[] text = ArrayHelper.CreateArray<string>(ORK.Languages.Count, "");
		
		//
		// Constructors
		//
		public ConsoleTextActionSimple() : base()
		{
		}
		
		public ConsoleTextActionSimple(bool enabled)
		{
			this.enabled = enabled;
		}
		
		public ConsoleTextActionSimple(string text)
		{
			this.text = ArrayHelper.CreateArray<string>(ORK.Languages.Count, text);
		}
		
		/// <summary>
		/// Prints the console message.
		/// </summary>
		/// <param name="user">User.</param>
		public void Print(Combatant user)
		{
			// The line is only built when some console will receive it and the user passes the
			// action range check.
			if (this.enabled && (ORK.ConsoleSettings.useCombatantConsoles || ORK.Game.Console.Enabled) &&
				ORK.ConsoleSettings.actionRange.InRange(user))
			{
			// "%un" is replaced first, so a user name containing "%ud" or "%ui" would be replaced
			// again.
			string txt = this.text[ORK.Game.Language]
					.Replace("%un", user.GetName())
					.Replace("%ud", user.GetDescription())
					.Replace("%ui", user.GetIconTextCode());
				if (ORK.Game.Console.Enabled)
				{
					ORK.Game.Console.AddLine(txt, this.typeID);
				}
				if (ORK.ConsoleSettings.useCombatantConsoles)
				{
					user.Console.AddLine(txt, this.typeID);
				}
			}
		}
	}
}
