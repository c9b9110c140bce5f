/*
 * Declares five UI option enums; each one defaults to its first member, such as Gains or Custom.
 */
namespace MivoDor.UI
{
	public enum BattleGainsTextType { Gains, Combatant, LevelUp }

	public enum GameOptionType { Custom, MusicVolume, SoundVolume, TextSpeed, RandomBattleChance, GlobalVolume, Accept, Cancel }

	public enum InteractionHUDPlacement { GUIBox, GUILayout, Interaction, Player }

	public enum InteractionHUDSource { InteractionController, Cursor, InteractionControllerFirst, CursorFirst }

	public enum NumberInputType { Slider, HorizontalButtons }
}
