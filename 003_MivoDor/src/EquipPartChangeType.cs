namespace MivoDor
{
	/// <summary>
	/// Which equipment part list a change affects.
	/// </summary>
	public enum EquipPartChangeType { AdditionalPart, BlockedPart, BlockedViewer }
}
