namespace MivoDor
{
	/// <summary>
	/// Type of sub inventory.
	/// </summary>
	public enum SubInventoryType
	{
		/// <summary>
		/// Normal item sub inventory.
		/// </summary>
		Item = 0,
		/// <summary>
		/// Weapon sub inventory.
		/// </summary>
		Weapon,
		/// <summary>
		/// Armor sub inventory.
		/// </summary>
		Armor
	}
}
