/// <summary>
/// The asset of a phase change event.
/// </summary>
public class ORKPhaseChangeEvent : ORKEventAsset
{
}
