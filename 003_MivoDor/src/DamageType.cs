namespace MivoDor
{
	/// <summary>
	/// A damage type: the animations played when damage is dealt, blocked or evaded.
	/// </summary>
	public class DamageType : BaseLanguageData
	{
		/// <summary>
		/// Play an animation when damage is dealt.
		/// </summary>
		[ORKEditorHelp("Use Damage Animation", "An animation is played when the combatant takes damage.", "")]
		[ORKEditorInfo("Animation Settings", "Define the animations used by this damage type.", "")]
		public bool useDamage = false;

		/// <summary>
		/// The damage animation type.
		/// </summary>
		[ORKEditorHelp("Damage Animation Type", "Select the animation type played on damage.", "")]
		[ORKEditorInfo(ORKDataType.AnimationTypes)]
		[ORKEditorLayout("useDamage", true, endCheckGroup = true)]
		public int damageAnimationTypeID = 0;

		/// <summary>
		/// Play an animation when damage is blocked.
		/// </summary>
		[ORKEditorHelp("Use Block Animation", "An animation is played when the combatant blocks.", "")]
		public bool useBlock = false;

		/// <summary>
		/// The block animation type.
		/// </summary>
		[ORKEditorHelp("Block Animation Type", "Select the animation type played on blocking.", "")]
		[ORKEditorInfo(ORKDataType.AnimationTypes)]
		[ORKEditorLayout("useBlock", true, endCheckGroup = true)]
		public int blockAnimationTypeID = 0;

		/// <summary>
		/// Play an animation when an attack is evaded.
		/// </summary>
		[ORKEditorHelp("Use Evade Animation", "An animation is played when the combatant evades.", "")]
		public bool useEvade = false;

		/// <summary>
		/// The evade animation type.
		/// </summary>
		[ORKEditorHelp("Evade Animation Type", "Select the animation type played on evading.", "")]
		[ORKEditorInfo(ORKDataType.AnimationTypes, endFoldout = true)]
		[ORKEditorLayout("useEvade", true, endCheckGroup = true)]
		public int evadeAnimationTypeID = 0;

		/// <summary>
		/// Creates a damage type.
		/// </summary>
		public DamageType()
		{
		}

		/// <summary>
		/// Creates a damage type with a name.
		/// </summary>
		/// <param name="name">The name.</param>
		public DamageType(string name) : base(name)
		{
		}
	}
}
