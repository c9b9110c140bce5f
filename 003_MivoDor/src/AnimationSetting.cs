namespace MivoDor
{
	/// <summary>
	/// An animation setting of combatants: the legacy and custom animations and the sounds used for
	/// animation types and sound types.
	/// </summary>
	public class AnimationSetting : BaseLanguageData
	{
		/// <summary>
		/// The legacy animations.
		/// </summary>
		[ORKEditorInfo("Legacy Animations", "Animations played by the game object's animation component.", "", endFoldout = true)]
		public MivoDor.Animations.LegacyAnimation[] legacy = new MivoDor.Animations.LegacyAnimation[0];

		/// <summary>
		/// The custom animations.
		/// </summary>
		[ORKEditorInfo("Custom Animations", "Animations played by calling methods of a component.", "", endFoldout = true)]
		public MivoDor.Animations.CustomAnimation[] custom = new MivoDor.Animations.CustomAnimation[0];

		/// <summary>
		/// The sounds played for sound types.
		/// </summary>
		[ORKEditorInfo("Sounds", "Audio clips played for sound types.", "", endFoldout = true)]
		public MivoDor.Animations.Sound[] sound = new MivoDor.Animations.Sound[0];

		/// <summary>
		/// Creates an animation setting.
		/// </summary>
		public AnimationSetting()
		{
		}

		/// <summary>
		/// Creates an animation setting with a name.
		/// </summary>
		/// <param name="name">The name.</param>
		public AnimationSetting(string name) : base(name)
		{
		}
	}
}
