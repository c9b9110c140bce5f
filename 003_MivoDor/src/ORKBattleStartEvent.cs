/// <summary>
/// The asset of a battle start event.
/// </summary>
public class ORKBattleStartEvent : ORKEventAsset
{
}
