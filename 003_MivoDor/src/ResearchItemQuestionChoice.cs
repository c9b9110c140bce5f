/*
 * Asks a yes/no question about researching a ResearchItem for a combatant and reports the answer
 * to a QuestionClosed callback. The title and message placeholders are filled from the item's
 * name, type, progress, research count and costs. Show(item, parent, combatant) stores those three
 * values, then Show() builds the buttons and text and opens a paused box while GUI focus is
 * blocked. ChoiceSelected or Canceled record the index (or -1) and start closing the box. Closed
 * then unblocks focus, clears the box and invokes the callback with true only for index 0.
 */
namespace MivoDor
{
	using System;
	using UnityEngine;

	/// <summary>
	/// Research item question choice.
	/// </summary>
	public class ResearchItemQuestionChoice : BaseData, IChoice, IChoiceSimple
	{
		/// <summary>
		/// Title of the question dialogue.
		/// </summary>
		[ORKEditorHelp("Title", "The title of the box.", "")]
		[ORKEditorInfo(expandWidth = true,
			label = new string[] {
				"%n = research item name, %sn = research item short name, %d = research item description, %i = research item icon",
				"%tn = type name, %tsn = type short name, %td = type description, %ti = type icon",
				"%p = progress (0), %p1 = progress (0.0), %p2 = progress (0.00)",
				"%pm = max progress (0), %pm1 = max progress (0.0), %pm2 = max progress (0.00)",
				"%c = research count, %cm = max research count (limit)",
				"% = costs"}
		)]
		[ORKEditorArray(ORKDataType.TextLanguage)]
		[ORKEditorLayout("useTitle", true, endCheckGroup = true, autoInit = true, autoLangSize = true)]
		public string[] title;

		/// <summary>
		/// The current box.
		/// </summary>
		private GUIBox box;

		/// <summary>
		/// The current yes no button.
		/// </summary>
		private ChoiceContent[] choice;
		
		/// <summary>
		/// The research item.
		/// </summary>
		private ResearchItem item;
		/// <summary>
		/// The callback.
		/// </summary>
		private QuestionClosed parent;
		/// <summary>
		/// The combatant.
		/// </summary>
		private Combatant combatant;

		/// <summary>
		/// GUI box ID.
		/// </summary>
		[ORKEditorHelp("GUI Box", "The GUI box used to display the question.", "")]
		[ORKEditorInfo(dataType = ORKDataType.GUIBox)]
		public int guiBoxID = 0;
		

		/// <summary>
		/// Use a name plate for the box.
		/// </summary>
		[ORKEditorHelp("Show Title", "Display a title in the name box of the used GUI box.", "")]
		[ORKEditorInfo(separator = true, labelText = "Title Settings")]
		public bool useTitle = false;

		/// <summary>
		/// The message displayed on the screen.
		/// </summary>
		[ORKEditorHelp("Question Text", "The text displayed in the question.", "")]
		[ORKEditorInfo(separator = true, isTextArea = true, labelText = "Question Text",
			label = new string[] {
				"%n = research item name, %sn = research item short name, %d = research item description, %i = research item icon",
				"%tn = type name, %tsn = type short name, %td = type description, %ti = type icon",
				"%p = progress (0), %p1 = progress (0.0), %p2 = progress (0.00)",
				"%pm = max progress (0), %pm1 = max progress (0.0), %pm2 = max progress (0.00)",
				"%c = research count, %cm = max research count (limit)",
				"% = costs"}
		)]
		[ORKEditorArray(ORKDataType.TextLanguage)]
		public string[] message = ArrayHelper.CreateArray(ORK.Languages.Count, "");

		/// <summary>
		/// The yes no choice buttons.
		/// </summary>
		[ORKEditorInfo(separator = true)]
		public YesNoChoiceButtons choiceSettings = new YesNoChoiceButtons();

		/// <summary>
		/// The current selected button.
		/// </summary>
		private int current = -1;
		

		/// <summary>
		/// Sets the data.
		/// </summary>
		/// <param name="data">Data.</param>
		public override void SetData(DataObject data)
		{
			// The base call loads the serialized fields first, so the button settings below can
			// override them.
			base.SetData(data);

			// overwrite
			if (data.Contains<bool>("useChoice"))
			{
				// The button settings are rebuilt from the same data object only when a
				// "useChoice" flag is present.
				this.choiceSettings = new YesNoChoiceButtons();
				this.choiceSettings.SetData(data);

				if (this.choiceSettings.useChoice == true
					&& data.ContainsArray<DataObject>("yesButton") == true)
				{
					// Both buttons are replaced only when choices are used and a "yesButton" array
					// exists. The "noButton" array is read under that same check.
					this.choiceSettings.yesButton = new ContentButton();

					var yesButtons = data.GetFileArray("yesButton");
					if (yesButtons != null)
					{
						for (int i = 0; i < yesButtons.Length; ++i)
						{
							// Stored entries past the new button's array length are skipped.
							if (i < this.choiceSettings.yesButton.button.Length)
							{
								this.choiceSettings.yesButton.button[i]
									.SetData(yesButtons[i]);
							}
						}
					}

					this.choiceSettings.noButton = new ContentButton();

					var noButtons = data.GetFileArray("noButton");
					if (noButtons != null)
					{
						for (int i = 0; i < noButtons.Length; ++i)
						{
							if (i < this.choiceSettings.noButton.button.Length)
							{
								this.choiceSettings.noButton.button[i]
									.SetData(noButtons[i]);
							}
						}
					}
				}
			}
		}
		

		#region IChoice
		/// <inheritdoc/>
		public bool Tick(GUIBox origin)
		{
			// All tick variants return false, and nothing is done per frame.
			return false;
		}

		/// <inheritdoc/>
		public bool UnfocusedTick(GUIBox origin)
		{
			return false;
		}

		/// <inheritdoc/>
		public bool NotControlableTick(GUIBox origin)
		{
			return false;
		}
		#endregion


		#region IChoiceSimple
		/// <inheritdoc/>
		public bool ShowOKButton(GUIBox origin)
		{
			// The OK and Cancel buttons are always shown and always active here.
			return true;
		}

		/// <inheritdoc/>
		public bool ShowCancelButton(GUIBox origin)
		{
			return true;
		}

		/// <inheritdoc/>
		public bool IsOKButtonActive(GUIBox origin)
		{
			return true;
		}

		/// <inheritdoc/>
		public bool IsCancelButtonActive(GUIBox origin)
		{
			return true;
		}
		#endregion


		/// <summary>
		/// Replaces the text.
		/// </summary>
		/// <returns>The replaced string.</returns>
		/// <param name="text">Text.</param>
		private string GetText(string text)
		{
			// Type placeholders are handled first, and they become empty when the item has no type
			// content.
			var typeContent = this.item.GetTypeContent();
			if (typeContent != null)
			{
				text = text.Replace("%tn", typeContent.GetName())
					.Replace("%tsn", typeContent.GetShortName())
					.Replace("%td", typeContent.GetDescription())
					.Replace("%ti", typeContent.GetIconTextCode());
			}
			else
			{
				text = text.Replace("%tn", "")
					.Replace("%tsn", "")
					.Replace("%td", "")
					.Replace("%ti", "");
			}
			// Each shorter token is a prefix of longer ones, so "%pm2", "%pm1" and "%pm" come
			// before "%p2", "%p1" and "%p", and "%cm" comes before "%c". For example, progress 2.4
			// of 10 gives %p2 "2.40", %p1 "2.4", %p "2" and %pm2 "10.00". %cm is empty unless
			// research time is limited. The final "%" replacement turns every percent sign still
			// left into the cost string for the stored combatant, so it must stay last.
			return text.Replace("%n", this.item.GetName())
				.Replace("%sn", this.item.GetShortName())
				.Replace("%d", this.item.GetDescription())
				.Replace("%i", this.item.GetIconTextCode())
				.Replace("%pm2", this.item.DurationValue.ToString("0.00"))
				.Replace("%pm1", this.item.DurationValue.ToString("0.0"))
				.Replace("%pm", this.item.DurationValue.ToString("0"))
				.Replace("%p2", this.item.ProgressValue.ToString("0.00"))
				.Replace("%p1", this.item.ProgressValue.ToString("0.0"))
				.Replace("%p", this.item.ProgressValue.ToString("0"))
				.Replace("%cm", this.item.Setting.IsResearchTimeLimited == true
					? ORK.TextDisplaySettings.numberFormatting.FormatInt(this.item.Setting.ResearchTimes)
					: "")
				.Replace("%c", ORK.TextDisplaySettings.numberFormatting.FormatInt(this.item.ResearchCount))
				.Replace("%", this.item.Setting.GetCostString(this.combatant));
		}


		/// <summary>
		/// Show the specified item, parent and combatant.
		/// </summary>
		/// <param name="item">Item.</param>
		/// <param name="parent">Parent.</param>
		/// <param name="combatant">Combatant.</param>
		public void Show(ResearchItem item, QuestionClosed parent, Combatant combatant)
		{
			this.item = item;
			this.parent = parent;
			this.combatant = combatant;

			this.Show();
		}

		/// <summary>
		/// Show the yes no dialogue.
		/// </summary>
		public void Show()
		{
			// choice
			this.choice = this.choiceSettings.GetButtons();

			// title
			string title = "";
			// Without useTitle, the title stays empty.
			if (this.useTitle == true)
			{
				// A title with no "%" skips GetText and is used as written.
				if (this.title[ORK.Game.Language].Contains("%") == true)
				{
					title = this.GetText(this.title[ORK.Game.Language]);
				}
				else
				{
					title = this.title[ORK.Game.Language];
				}
			}
			// text
			string text = "";
			// A message with no "%" is used unchanged.
			if (this.message[ORK.Game.Language].Contains("%") == true)
			{
				text = this.GetText(this.message[ORK.Game.Language]);
			}
			else
			{
				text = this.message[ORK.Game.Language];
			}

			// create box
			this.box = ORK.GUIBoxes.Create(this.guiBoxID);
			// The box is created with inPause set, and the focus block set next is lifted only in
			// Closed.
			this.box.inPause = true;
			this.box.Content = new DialogueContent(text, title, this.choice, this);
			this.box.InitIn();

			// block focus
			ORK.GUI.FocusBlocked = true;
		}

		/// <inheritdoc/>
		public void FocusGained(GUIBox origin)
		{

		}

		/// <inheritdoc/>
		public void FocusLost(GUIBox origin)
		{

		}

		/// <inheritdoc/>
		public void OutOfBoxClick(GUIBox origin)
		{

		}

		/// <inheritdoc/>
		public void Closed(GUIBox origin)
		{
			// reset focus
			ORK.GUI.FocusBlocked = false;

			// clear box
			this.box = null;

			// invoke callback
			this.parent.Invoke(this.current == 0);
			// The callback is cleared after being invoked once, so each Show(item, parent,
			// combatant) supplies a fresh one.
			this.parent = null;
		}

		/// <inheritdoc/>
		public void ChoiceSelected(int index, GUIBox origin)
		{
			// The chosen index is kept for Closed, where only index 0 counts as yes.
			this.current = index;
			this.box.InitOut();
		}

		/// <inheritdoc/>
		public void SelectionChanged(int index, GUIBox origin)
		{

		}

		/// <inheritdoc/>
		public void Canceled(GUIBox origin)
		{
			// Cancelling plays the cancel sound and sets current to -1, so the callback receives
			// false.
			origin.Audio.PlayCancel();
			this.current = -1;
			this.box.InitOut();
		}
	}
}
