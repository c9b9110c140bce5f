namespace MivoDor
{
	/// <summary>
	/// The cast time of an action: the time before the action is used.
	/// </summary>
	public class CastTimeSettings : BaseData
	{
		/// <summary>
		/// The action has a cast time.
		/// </summary>
		[ORKEditorHelp("Use Cast Time", "The action is cast for a time before it's used.", "")]
		public bool useCastTime = false;

		/// <summary>
		/// The cast time in seconds.
		/// </summary>
		[ORKEditorLayout("useCastTime", true, autoInit = true)]
		public FloatValue castTimeValue = new FloatValue(1);

		/// <summary>
		/// The cast can be canceled (e.g. by damage).
		/// </summary>
		[ORKEditorHelp("Cancelable", "The cast can be canceled.", "")]
		public bool cancelable = false;

		/// <summary>
		/// The combatant can move while casting.
		/// </summary>
		[ORKEditorHelp("Cast Move", "The combatant can move while casting (real time battles).", "")]
		public bool castMove = false;

		/// <summary>
		/// A sound is played when casting starts.
		/// </summary>
		[ORKEditorHelp("Play Sound", "A sound is played when casting starts.", "")]
		public bool castPlaySound = false;

		/// <summary>
		/// The sound played when casting starts.
		/// </summary>
		[ORKEditorLayout("castPlaySound", true, endCheckGroup = true, endGroups = 2, autoInit = true)]
		public PlayAudioCombatant castAudioSettings;

		/// <summary>
		/// Creates the settings.
		/// </summary>
		public CastTimeSettings()
		{
		}
	}
}
