namespace MivoDor
{
	/// <summary>
	/// An input key that toggles something (e.g. a HUD) on and off.
	/// </summary>
	public class ToggleKeySetting : BaseData
	{
		/// <summary>
		/// A toggle key is used.
		/// </summary>
		[ORKEditorHelp("Use Toggle Key", "An input key toggles the state on and off.", "")]
		public bool useKey = false;

		/// <summary>
		/// The input key.
		/// </summary>
		[ORKEditorHelp("Toggle Key", "Select the input key that toggles the state.", "")]
		[ORKEditorInfo(ORKDataType.InputKey)]
		[ORKEditorLayout("useKey", true, endCheckGroup = true)]
		public int keyID = 0;

		/// <summary>
		/// The state at the start.
		/// </summary>
		[ORKEditorHelp("Start State", "The state at the start (on or off).", "")]
		public bool toggleStartState = true;

		/// <summary>
		/// Creates the settings.
		/// </summary>
		public ToggleKeySetting()
		{
		}

		/// <summary>
		/// Toggles a state when the toggle key was pressed.
		/// </summary>
		/// <param name="state">The state.</param>
		public void GetToggleState(ref bool state)
		{
			if(this.useKey && ORK.InputKeys.Get(this.keyID).GetButton())
			{
				state = !state;
			}
		}
	}
}
