namespace MivoDor
{
	/// <summary>
	/// Key faction event setting.
	/// </summary>
	public class KeyFactionEventSetting : FactionEventSetting
	{
		/// <summary>
		/// The event key.
		/// </summary>
		[ORKEditorHelp("Event Key", "Define the key that identifies these events.\n" +
			"The events will be used by 'Custom Combatant Event' nodes using a matching key.", "")]
		[ORKEditorInfo(expandWidth = true)]
		public string eventKey = "";
		
		/// <summary>
		/// Initializes a new instance of the <see cref="MivoDor.KeyFactionEventSetting"/> class.
		/// </summary>
		public KeyFactionEventSetting()
		{
		}
	}
}
