/// <summary>
/// The asset of a battle end event.
/// </summary>
public class ORKBattleEndEvent : ORKEventAsset
{
}
