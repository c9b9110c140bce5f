namespace MivoDor
{
	/// <summary>
	/// The kind of equipment: none, a weapon or an armor.
	/// </summary>
	public enum EquipSet { None, Weapon, Armor }
}
