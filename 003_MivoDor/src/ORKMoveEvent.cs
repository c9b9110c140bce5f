/// <summary>
/// The asset of a move event.
/// </summary>
public class ORKMoveEvent : ORKEventAsset
{
}
