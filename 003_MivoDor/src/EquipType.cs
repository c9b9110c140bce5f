namespace MivoDor
{
	/// <summary>
	/// Whether an equipment is equipped on one or on all of its selected equipment parts.
	/// </summary>
	public enum EquipType { Single, Multi }
}
