namespace MivoDor.Events
{
	/// <summary>
	/// How an event collects the battle gains: shown in the loot dialogue or handed out at once.
	/// </summary>
	public class CollectBattleGainsSettings : BaseData
	{
		/// <summary>
		/// The gains are shown in the loot dialogue.
		/// </summary>
		[ORKEditorHelp("Display", "The gains are shown in the loot dialogue.", "")]
		public bool display = true;

		/// <summary>
		/// The dialogue closes after a time.
		/// </summary>
		[ORKEditorHelp("Auto Close", "The dialogue closes after a time.", "")]
		[ORKEditorLayout("display", true)]
		public bool autoClose = false;

		/// <summary>
		/// The time until the dialogue closes.
		/// </summary>
		[ORKEditorHelp("Close Time", "The time in seconds until the dialogue closes.", "")]
		[ORKEditorLayout("autoClose", true, endCheckGroup = true)]
		public float closeTime = 3;

		/// <summary>
		/// The dialogue can't be accepted (only closes by time).
		/// </summary>
		[ORKEditorHelp("Block Accept", "The dialogue can't be accepted and only closes by time.", "")]
		[ORKEditorLayout(endCheckGroup = true)]
		public bool blockAccept = false;

		/// <summary>
		/// Creates the settings.
		/// </summary>
		public CollectBattleGainsSettings()
		{
		}

		/// <summary>
		/// Hands out the battle gains.
		/// </summary>
		/// <param name="baseEvent">The event waiting for the dialogue, or <c>null</c>.</param>
		/// <param name="next">The next step of the event.</param>
		/// <param name="immediateCollection">The gains are collected during the battle.</param>
		public void CollectGains(BaseEvent baseEvent, int next, bool immediateCollection)
		{
			ORK.BattleEnd.CollectGains(immediateCollection, this.display,
				this.autoClose ? this.closeTime : 0, this.blockAccept, baseEvent, next);
		}
	}
}
