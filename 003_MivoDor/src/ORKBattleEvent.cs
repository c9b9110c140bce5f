/// <summary>
/// The asset of a battle event.
/// </summary>
public class ORKBattleEvent : ORKEventAsset
{
}
