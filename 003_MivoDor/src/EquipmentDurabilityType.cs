namespace MivoDor
{
	/// <summary>
	/// What happens when an equipment's durability reaches 0.
	/// </summary>
	public enum EquipmentDurabilityType { NoBonuses, Unequip, Destroy, None }
}
