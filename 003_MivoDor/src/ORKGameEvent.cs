/// <summary>
/// The asset of a game event.
/// </summary>
public class ORKGameEvent : ORKEventAsset
{
}
