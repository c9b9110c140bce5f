namespace MivoDor
{
	/// <summary>
	/// The battle info text shown when an action is used.
	/// </summary>
	public class BattleInfo : BaseData
	{
		/// <summary>
		/// The info text is shown.
		/// </summary>
		[ORKEditorHelp("Show Info", "The battle info text is shown.", "")]
		public bool show = true;

		/// <summary>
		/// The GUI box showing the text.
		/// </summary>
		[ORKEditorHelp("GUI Box", "Select the GUI box used to show the info text.", "")]
		[ORKEditorInfo(ORKDataType.GUIBox)]
		[ORKEditorLayout("show", true)]
		public int guiBoxID = 0;

		/// <summary>
		/// The text, <c>%n</c> is replaced by the action's name, <c>%</c> by the user's name.
		/// </summary>
		[ORKEditorInfo(isTextArea = true)]
		[ORKEditorLayout(endCheckGroup = true)]
		public string[] text = ArrayHelper.CreateArray(ORK.Languages.Count, "%: %n");

		/// <summary>
		/// Creates the settings.
		/// </summary>
		public BattleInfo()
		{
		}

		/// <summary>
		/// Creates the settings with a text.
		/// </summary>
		/// <param name="text">The text.</param>
		public BattleInfo(string text)
		{
			this.text = ArrayHelper.CreateArray(ORK.Languages.Count, text);
		}

		/// <summary>
		/// Gets the text for a user and an action name.
		/// </summary>
		/// <returns>The text.</returns>
		/// <param name="user">The user.</param>
		/// <param name="name">The action name.</param>
		public string GetText(Combatant user, string name)
		{
			string value = this.text[ORK.Game.Language];
			return value.Replace("%n", name).Replace("%", user != null ? user.GetName() : "");
		}

		/// <summary>
		/// Shows the info text of an action in the user's battle info box.
		/// </summary>
		/// <param name="user">The user.</param>
		/// <param name="name">The action name.</param>
		/// <param name="content">The used content (ability, item), or <c>null</c>; its name is in the text.</param>
		public void Show(Combatant user, string name, IContent content)
		{
			if(this.show && user != null)
			{
				GUIBox box = ORK.GUIBoxes.Create(this.guiBoxID);
				box.inPause = true;
				box.controlable = false;
				box.focusable = false;
				box.Content = new DialogueContent(this.GetText(user, name), "", null, null);
				user.UI.BattleInfo = box;
			}
		}
	}
}
