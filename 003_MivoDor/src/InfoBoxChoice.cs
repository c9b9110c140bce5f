namespace MivoDor
{
	using System;
	using UnityEngine;

	/// <summary>
	/// Info box without any choices.
	/// </summary>
	public class InfoBoxChoice : BaseData, IChoice, IChoiceSimple
	{
		/// <summary>
		/// Title of the info box.
		/// </summary>
		[ORKEditorHelp("Title", "The title of the box.", "")]
		[ORKEditorInfo(expandWidth = true)]
		[ORKEditorArray(ORKDataType.TextLanguage)]
		[ORKEditorLayout("useTitle", true, endCheckGroup = true, autoInit = true, autoLangSize = true)]
		public string[] title;

		/// <summary>
		/// The box used to display this content.
		/// </summary>
		private GUIBox box;

		/// <summary>
		/// Temporary title.
		/// </summary>
		private string tmpTitle;
		/// <summary>
		/// Temporary text.
		/// </summary>
		private string tmpText;
		/// <summary>
		/// Callback when the info box is closed.
		/// </summary>
		private Notify callback;

		/// <summary>
		/// GUI box ID.
		/// </summary>
		[ORKEditorHelp("GUI Box", "The GUI box used to display the information.", "")]
		[ORKEditorInfo(dataType = ORKDataType.GUIBox)]
		public int guiBoxID = 0;
		/// <summary>
		/// UI hides box.
		/// </summary>
		[ORKEditorHelp("UI Hides Box", "This info box will be hidden while the cursor is over a GUI box" +
			" (e.g. a HUD or menu).", "")]
		public bool uiHidesBox = false;

		/// <summary>
		/// Use a name plate for the box.
		/// </summary>
		[ORKEditorHelp("Show Title", "Display a title in the name box of the used GUI box.", "")]
		[ORKEditorInfo(separator = true, labelText = "Title Settings")]
		public bool useTitle = false;

		/// <summary>
		/// The info text displayed on the screen.
		/// </summary>
		[ORKEditorHelp("Info Text", "The information text that will be displayed.", "")]
		[ORKEditorInfo(separator = true, isTextArea = true)]
		[ORKEditorArray(ORKDataType.TextLanguage,
			foldout = true, languageFoldout = true)]
		public string[] infoText = ArrayHelper.CreateArray(ORK.Languages.Count, "");
		

		#region IChoice
		/// <inheritdoc/>
		public bool Tick(GUIBox origin)
		{
			return this.CheckTick(origin);
		}

		/// <inheritdoc/>
		public bool UnfocusedTick(GUIBox origin)
		{
			return this.CheckTick(origin);
		}

		/// <inheritdoc/>
		public bool NotControlableTick(GUIBox origin)
		{
			return this.CheckTick(origin);
		}

		/// <summary>
		/// Checks the tick, hides the box while the cursor is over a GUI box.
		/// </summary>
		/// <returns>Always false.</returns>
		/// <param name="origin">Origin.</param>
		public bool CheckTick(GUIBox origin)
		{
			if (this.uiHidesBox == true
				&& this.box == origin)
			{
				// Only the box this object created is affected, which guards against ticks coming
				// from other boxes that use this content.
				this.box.Hidden = ORK.GUI.IsCursorOver;
			}

			// Returning false means the tick never consumes input.
			return false;
		}
		#endregion


		#region IChoiceSimple
		/// <inheritdoc/>
		public bool ShowOKButton(GUIBox origin)
		{
			return false;
		}

		/// <inheritdoc/>
		public bool ShowCancelButton(GUIBox origin)
		{
			return false;
		}

		/// <inheritdoc/>
		public bool IsOKButtonActive(GUIBox origin)
		{
			return false;
		}

		/// <inheritdoc/>
		public bool IsCancelButtonActive(GUIBox origin)
		{
			return false;
		}
		#endregion


		/// <summary>
		/// Show the specified title and text.
		/// </summary>
		/// <param name="title">Title.</param>
		/// <param name="text">Text.</param>
		/// <param name="callback">Callback.</param>
		public void Show(string title, string text, Notify callback)
		{
			// The strings are stored so that a later parameterless Show can rebuild or refresh the
			// same content.
			this.tmpTitle = title;
			this.tmpText = text;
			this.callback = callback;
			this.Show();
		}

		/// <summary>
		/// Show this info box.
		/// </summary>
		public void Show()
		{
			// show box
			if (this.box != null
				&& this.box.IsClosing == false
				&& this.box.IsClosed == false)
			{
				// update content
				((DialogueContent)this.box.Content).Update(this.tmpText, this.tmpTitle, null, 0, null, true);
			}
			else
			{
				// create new box
				this.box = ORK.GUIBoxes.Create(this.guiBoxID);
				// A non-controlable box leaves input and focus with whatever is running beneath
				// it.
				this.box.controlable = false;

				// set content
				this.box.Content = new DialogueContent(tmpText, tmpTitle, null, this);
				this.box.InitIn();
			}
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

		/// <summary>
		/// Close this info box.
		/// </summary>
		public void Close()
		{
			// close
			if (this.box != null
				&& this.box.IsClosing == false
				&& this.box.IsClosed == false)
			{
				this.box.InitOut();
			}
		}

		/// <inheritdoc/>
		public void Closed(GUIBox origin)
		{
			if (this.callback != null)
			{
				// The callback is cleared after it runs, so a second Closed notification cannot
				// fire it twice.
				this.callback();
				this.callback = null;
			}
		}

		/// <inheritdoc/>
		public void ChoiceSelected(int index, GUIBox origin)
		{

		}

		/// <inheritdoc/>
		public void SelectionChanged(int index, GUIBox origin)
		{

		}

		/// <inheritdoc/>
		public void Canceled(GUIBox origin)
		{

		}
	}
}
