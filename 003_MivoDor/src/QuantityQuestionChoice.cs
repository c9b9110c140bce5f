/*
 * Shows a yes/no question about a quantity of something, fills its placeholders from the
 * QuantityData it is given, and reports the answer to a QuestionClosed callback. Show(data,
 * parent) stores the data and the callback, then Show() builds the buttons, resolves the title and
 * message through GetText, and opens a paused box while GUI focus is blocked. ChoiceSelected,
 * Canceled or Close record the chosen index (or -1) and start closing the box. Closed then
 * unblocks focus, clears the box and invokes the callback with true only when index 0 was chosen.
 * The data and parent fields must be set before Show() runs, because GetText, the preview and
 * Closed all read them.
 */
namespace MivoDor
{
	using System;
	using UnityEngine;
	using MivoDor.Menu;

	/// <summary>
	/// Quantity question choice.
	/// </summary>
	public class QuantityQuestionChoice : BaseData, IChoice, IChoiceSimple
	{
		/// <summary>
		/// Title of the question dialogue.
		/// </summary>
		[ORKEditorHelp("Title", "The title of the box.", "")]
		[ORKEditorInfo(expandWidth = true,
			label = new string[] {
				"%n = name, %sn = short name, %d = description, %i = icon",
				"%tn = type name, %tsn = type short name, %td = type description, %ti = type icon",
				"%cn = currency name, %csn = currency short name, %cd = currency description",
				"%ci = currency in inventory, %cis = currency in inventory - total, %cia = currency in inventory + total",
				"%qi = quantity in inventory, %qis = quantity in inventory - quantity, %qia = quantity in inventory + quantity",
				"%q = quantity, %qm = maximum quantity",
				"%p = price, %t = total price (quantity * price)"}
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
		/// The quantity data.
		/// </summary>
		private QuantityData data;
		/// <summary>
		/// The callback.
		/// </summary>
		private QuestionClosed parent;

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
				"%n = name, %sn = short name, %d = description, %i = icon",
				"%tn = type name, %tsn = type short name, %td = type description, %ti = type icon",
				"%cn = currency name, %csn = currency short name, %cd = currency description",
				"%ci = currency in inventory, %cis = currency in inventory - total, %cia = currency in inventory + total",
				"%qi = quantity in inventory, %qis = quantity in inventory - quantity, %qia = quantity in inventory + quantity",
				"%q = quantity, %qm = maximum quantity",
				"%p = price, %t = total price (quantity * price)"}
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
			// The base call runs first so the serialized fields are loaded; the button settings
			// may then be replaced below.
			base.SetData(data);

			// overwrite
			if (data.Contains<bool>("useChoice"))
			{
				// The button settings are rebuilt from this same data object only when it carries
				// a "useChoice" flag, and they replace whatever base.SetData assigned.
				this.choiceSettings = new YesNoChoiceButtons();
				this.choiceSettings.SetData(data);

				if (this.choiceSettings.useChoice == true
					&& data.ContainsArray<DataObject>("yesButton") == true)
				{
					// Both buttons get fresh ContentButton instances only when choices are used
					// and a "yesButton" array exists. The "noButton" array is read under that same
					// condition, although only "yesButton" was checked.
					this.choiceSettings.yesButton = new ContentButton();

					var yesButtons = data.GetFileArray("yesButton");
					if (yesButtons != null)
					{
						for (int i = 0; i < yesButtons.Length; ++i)
						{
							// Stored entries beyond the length of the new button's array are
							// ignored. With 3 stored entries and a button array of length 2, only
							// indices 0 and 1 receive data.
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
			// Every tick variant returns false, and no per-frame work is done here.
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
			// The OK and Cancel buttons are always shown and always active for this dialogue.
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
			// The total price feeds %t, %cis and %cia. For example, quantity 3 at price 10 gives
			// 30, and with 100 available currency %cis becomes 70 and %cia becomes 130.
			var price = this.data.quantity
				* this.data.price;

			// The currency is looked up by the ID in the data, and its name, description and
			// formatting fill the currency placeholders.
			var currency = ORK.Currencies.Get(this.data.currencyID);

			var typeContent = this.data.shortcut.GetTypeContent();
			// Type placeholders are replaced before the rest, so the final "%t" (total price)
			// cannot consume the start of "%tn", "%tsn", "%td" or "%ti". Without a type content,
			// these placeholders become empty.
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
			// Longer tokens are replaced before the shorter tokens that are their prefix: "%cis"
			// and "%cia" before "%ci", and "%qis", "%qia", "%qi" and "%qm" before "%q". Reversing
			// that order would leave stray letters after the shorter token's value.
			return text.Replace("%n", this.data.shortcut.GetName())
				.Replace("%sn", this.data.shortcut.GetShortName())
				.Replace("%d", this.data.shortcut.GetDescription())
				.Replace("%i", this.data.shortcut.GetIconTextCode())
				.Replace("%cn", currency.GetName())
				.Replace("%csn", currency.GetShortName())
				.Replace("%cd", currency.GetDescription())
				.Replace("%cis", currency.FormatQuantity(this.data.availableCurrency - price))
				.Replace("%cia", currency.FormatQuantity(this.data.availableCurrency + price))
				.Replace("%ci", currency.FormatQuantity(this.data.availableCurrency))
				.Replace("%ci", currency.GetIconTextCode())
				.Replace("%qis", this.data.shortcut.FormatQuantity(this.data.availableQuantity - this.data.quantity))
				.Replace("%qia", this.data.shortcut.FormatQuantity(this.data.availableQuantity + this.data.quantity))
				.Replace("%qi", this.data.shortcut.FormatQuantity(this.data.availableQuantity))
				.Replace("%qm", this.data.shortcut.FormatQuantity(this.data.maxQuantity))
				.Replace("%q", this.data.shortcut.FormatQuantity(this.data.quantity))
				.Replace("%p", currency.FormatQuantity(this.data.price))
				.Replace("%t", currency.FormatQuantity(price));
		}


		/// <summary>
		/// Show the specified quantity data and parent.
		/// </summary>
		/// <param name="data">Data.</param>
		/// <param name="parent">Parent.</param>
		public void Show(QuantityData data, QuestionClosed parent)
		{
			this.data = data;
			this.parent = parent;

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
				// A title with no "%" is used unchanged, and GetText is skipped.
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
			// A message with no "%" is used as it stands.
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
			// A new box is created with inPause set, and the focus block that follows stays on
			// until Closed resets it.
			this.box.inPause = true;
			this.box.Content = new DialogueContent(text, title, this.choice, this);
			this.box.InitIn();

			// block focus
			ORK.GUI.FocusBlocked = true;

			// preview
			ORK.GUI.Tooltip.Preview = new PreviewSelection(this.data.combatant,
				null, this.data.shortcut, false, this.box);
		}

		/// <inheritdoc/>
		public void FocusGained(GUIBox origin)
		{
			// preview
			ORK.GUI.Tooltip.Preview = new PreviewSelection(this.data.combatant,
				null, this.data.shortcut, false, this.box);
		}

		/// <inheritdoc/>
		public void FocusLost(GUIBox origin)
		{
			// no more preview
			ORK.GUI.Tooltip.Preview = null;
		}

		/// <inheritdoc/>
		public void OutOfBoxClick(GUIBox origin)
		{

		}

		/// <summary>
		/// Close this dialogue.
		/// </summary>
		public void Close()
		{
			// for deselection
			if (GUIBox.IsActive(box) == true)
			{
				// Closing from outside counts as no answer, because current -1 makes Closed pass
				// false to the callback.
				this.current = -1;
				this.box.InitOut();
			}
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
			// The callback is dropped after its single call, so the next Show(data, parent) has to
			// supply a new one.
			this.parent = null;
		}

		/// <inheritdoc/>
		public void ChoiceSelected(int index, GUIBox origin)
		{
			// The selected index is kept for Closed, and only index 0 (the first button) counts as
			// yes.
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
			// Cancelling plays the box's cancel sound and, like Close, leads Closed to report
			// false.
			origin.Audio.PlayCancel();
			this.current = -1;
			this.box.InitOut();
		}
	}
}
