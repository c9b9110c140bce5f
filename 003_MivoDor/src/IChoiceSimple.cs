namespace MivoDor
{
	/// <summary>
	/// Receives the selection, cancel and close of a choice box.
	/// </summary>
	public interface IChoiceSimple
	{
		/// <summary>
		/// Whether the box shows the OK button.
		/// </summary>
		bool ShowOKButton(GUIBox origin);

		/// <summary>
		/// Whether the box shows the cancel button.
		/// </summary>
		bool ShowCancelButton(GUIBox origin);

		/// <summary>
		/// Whether the OK button is active.
		/// </summary>
		bool IsOKButtonActive(GUIBox origin);

		/// <summary>
		/// Whether the cancel button is active.
		/// </summary>
		bool IsCancelButtonActive(GUIBox origin);

		/// <summary>
		/// Called when a choice is accepted.
		/// </summary>
		void ChoiceSelected(int index, GUIBox origin);

		/// <summary>
		/// Called when the selected choice changes.
		/// </summary>
		void SelectionChanged(int index, GUIBox origin);

		/// <summary>
		/// Called when the box is canceled.
		/// </summary>
		void Canceled(GUIBox origin);

		/// <summary>
		/// Called when the box is closed.
		/// </summary>
		void Closed(GUIBox origin);

		/// <summary>
		/// Called when the box gains focus.
		/// </summary>
		void FocusGained(GUIBox origin);

		/// <summary>
		/// Called when the box loses focus.
		/// </summary>
		void FocusLost(GUIBox origin);

		/// <summary>
		/// Called when clicked outside the box.
		/// </summary>
		void OutOfBoxClick(GUIBox origin);
	}
}
