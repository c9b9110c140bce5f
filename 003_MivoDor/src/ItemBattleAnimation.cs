namespace MivoDor
{
	/// <summary>
	/// The battle events a combatant uses instead of the item's own battle animation.
	/// </summary>
	public class ItemBattleAnimation : BattleAnimationSetting
	{
		/// <summary>
		/// The item that is animated.
		/// </summary>
		[ORKEditorHelp("Item", "Select the item that uses these battle events.", "")]
		[ORKEditorInfo(dataType = ORKDataType.Item)]
		public int itemID = 0;

		/// <summary>
		/// Creates the settings.
		/// </summary>
		public ItemBattleAnimation()
		{
		}
	}
}
