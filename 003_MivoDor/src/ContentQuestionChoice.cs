using UnityEngine;

namespace MivoDor
{
	/// <summary>
	/// A yes/no question about a content (e.g. learning an ability or using a teleport).
	/// </summary>
	public class ContentQuestionChoice : BaseData, IChoice, IChoiceSimple
	{
		[ORKEditorHelp("GUI Box", "The GUI box used to display the question.", "")]
		[ORKEditorInfo(dataType = ORKDataType.GUIBox)]
		public int guiBoxID = 0;

		[ORKEditorHelp("Show Title", "Display a title in the name box of the used GUI box.", "")]
		[ORKEditorInfo(separator = true, labelText = "Title Settings")]
		public bool useTitle = false;

		[ORKEditorHelp("Title", "The title of the box.", "")]
		[ORKEditorInfo(expandWidth = true, label = new string[] {
			"%n = name, %sn = short name, %d = description, %i = icon",
			"%un = user name, %usn = user short name, %ud = user description, %ui = user icon"})]
		[ORKEditorArray(ORKDataType.TextLanguage)]
		[ORKEditorLayout("useTitle", true, endCheckGroup = true, autoInit = true, autoLangSize = true)]
		public string[] title;

		[ORKEditorHelp("Question Text", "The text displayed in the question.", "")]
		[ORKEditorInfo(separator = true, isTextArea = true, labelText = "Question Text", label = new string[] {
			"%n = name, %sn = short name, %d = description, %i = icon",
			"%un = user name, %usn = user short name, %ud = user description, %ui = user icon"})]
		[ORKEditorArray(ORKDataType.TextLanguage)]
		public string[] message = ArrayHelper.CreateArray(ORK.Languages.Count, "");

		[ORKEditorInfo(separator = true)]
		public YesNoChoiceButtons choiceSettings = new YesNoChoiceButtons();

		private GUIBox box;

		private IContentSimple content;

		private QuestionClosed parent;

		private Combatant combatant;

		private int current = -1;

		/// <summary>
		/// Initializes a new instance of the <see cref="ContentQuestionChoice"/> class.
		/// </summary>
		public ContentQuestionChoice() : base()
		{
		}

		private string GetText(string text)
		{
			if(this.combatant != null)
			{
				text = text.Replace("%un", this.combatant.GetName())
					.Replace("%usn", this.combatant.GetShortName())
					.Replace("%ud", this.combatant.GetDescription())
					.Replace("%ui", this.combatant.GetIconTextCode());
			}
			return text.Replace("%n", this.content.GetName())
				.Replace("%sn", this.content.GetShortName())
				.Replace("%d", this.content.GetDescription())
				.Replace("%i", this.content.GetIconTextCode());
		}

		/// <summary>
		/// Shows the question about a content; the callback receives <c>true</c> if 'yes' was chosen.
		/// </summary>
		/// <param name="content">The content.</param>
		/// <param name="parent">The callback called when the question closed.</param>
		/// <param name="combatant">The user combatant.</param>
		public void Show(IContentSimple content, QuestionClosed parent, Combatant combatant)
		{
			this.content = content;
			this.parent = parent;
			this.combatant = combatant;
			this.current = -1;

			string title = this.useTitle ? this.GetText(this.title[ORK.Game.Language]) : "";
			string text = this.GetText(this.message[ORK.Game.Language]);

			this.box = ORK.GUIBoxes.Create(this.guiBoxID);
			this.box.inPause = true;
			this.box.Content = new DialogueContent(text, title, this.choiceSettings.GetButtons(), this);
			this.box.InitIn();
			ORK.GUI.FocusBlocked = true;
		}

		#region IChoice

		/// <summary>
		/// Ticks the box, nothing is handled by the question.
		/// </summary>
		public bool Tick(GUIBox origin)
		{
			return false;
		}

		/// <summary>
		/// Ticks the unfocused box, nothing is handled by the question.
		/// </summary>
		public bool UnfocusedTick(GUIBox origin)
		{
			return false;
		}

		/// <summary>
		/// Ticks the not controlable box, nothing is handled by the question.
		/// </summary>
		public bool NotControlableTick(GUIBox origin)
		{
			return false;
		}

		/// <summary>
		/// The OK button is shown.
		/// </summary>
		public bool ShowOKButton(GUIBox origin)
		{
			return true;
		}

		/// <summary>
		/// The cancel button is shown.
		/// </summary>
		public bool ShowCancelButton(GUIBox origin)
		{
			return true;
		}

		/// <summary>
		/// The OK button is active.
		/// </summary>
		public bool IsOKButtonActive(GUIBox origin)
		{
			return true;
		}

		/// <summary>
		/// The cancel button is active.
		/// </summary>
		public bool IsCancelButtonActive(GUIBox origin)
		{
			return true;
		}

		/// <summary>
		/// Called when the box gained focus.
		/// </summary>
		public void FocusGained(GUIBox origin)
		{
		}

		/// <summary>
		/// Called when the box lost focus.
		/// </summary>
		public void FocusLost(GUIBox origin)
		{
		}

		/// <summary>
		/// Called when clicked outside of the box.
		/// </summary>
		public void OutOfBoxClick(GUIBox origin)
		{
		}

		/// <summary>
		/// Called when the box closed, the callback receives whether 'yes' (the first choice) was chosen.
		/// </summary>
		public void Closed(GUIBox origin)
		{
			ORK.GUI.FocusBlocked = false;
			this.box = null;
			QuestionClosed callback = this.parent;
			this.parent = null;
			if(callback != null)
			{
				callback(this.current == 0);
			}
		}

		/// <summary>
		/// Called when a choice was accepted, closes the box.
		/// </summary>
		public void ChoiceSelected(int index, GUIBox origin)
		{
			this.current = index;
			this.box.InitOut();
		}

		/// <summary>
		/// Called when the selection changed.
		/// </summary>
		public void SelectionChanged(int index, GUIBox origin)
		{
		}

		/// <summary>
		/// Called when the box was canceled, counts as 'no'.
		/// </summary>
		public void Canceled(GUIBox origin)
		{
			origin.Audio.PlayCancel();
			this.current = -1;
			this.box.InitOut();
		}

		#endregion
	}
}
