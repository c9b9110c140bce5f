namespace MivoDor
{
	/// <summary>
	/// The battle events a combatant uses instead of the ability's own battle animation.
	/// </summary>
	public class AbilityBattleAnimation : BattleAnimationSetting
	{
		/// <summary>
		/// The ability that is animated.
		/// </summary>
		[ORKEditorHelp("Ability", "Select the ability that uses these battle events.", "")]
		[ORKEditorInfo(dataType = ORKDataType.Ability)]
		public int abilityID = 0;

		/// <summary>
		/// Creates the settings.
		/// </summary>
		public AbilityBattleAnimation()
		{
		}
	}
}
